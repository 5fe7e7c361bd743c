-- Stand-in for the host ERP's own objects that i_KurierUPS reads (T-SQL):
-- the system's users as vUzytkownik(id_usera, Nazwa).
CREATE TABLE [dbo].[Uzytkownik] (
	id_usera int NOT NULL PRIMARY KEY,
	Nazwa nvarchar(50) NOT NULL
);
GO
INSERT INTO [dbo].[Uzytkownik] (id_usera, Nazwa) VALUES
	(1, N'Administrator'),
	(2, N'Anna Kowalska'),
	(3, N'Jan Nowak');
GO
CREATE VIEW [dbo].[vUzytkownik] AS
	SELECT id_usera, Nazwa FROM [dbo].[Uzytkownik];
GO
