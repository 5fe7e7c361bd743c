-- i_KurierUPS: SQL Server objects of the module (T-SQL, batches separated by GO).
-- Run on the host ERP's database; the host supplies vUzytkownik(id_usera, Nazwa).

CREATE TABLE [dbo].[__UPS_Kraje] (
	id_kraju int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Kod char(2) NULL,
	Opis nvarchar(50) NULL,
	Nazwa nvarchar(50) NULL,
	Aktywny bit NOT NULL DEFAULT 1
);
GO
INSERT INTO [dbo].[__UPS_Kraje] (Kod, Opis, Nazwa, Aktywny) VALUES
	('PL', N'Poland', N'Polska', 1),
	('DE', N'Germany', N'Niemcy', 1),
	('CZ', N'Czech Republic', N'Czechy', 1),
	('SK', N'Slovakia', N'Słowacja', 1),
	('GB', N'United Kingdom', N'Wielka Brytania', 0);
GO
CREATE VIEW [dbo].[vKraje] AS
	SELECT Kod, Nazwa FROM [dbo].[__UPS_Kraje];
GO

CREATE TABLE [dbo].[__UPS_TypyOpakowania] (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Value] nvarchar(10) NOT NULL,
	[Description] nvarchar(50) NULL,
	Active bit NOT NULL DEFAULT 1
);
GO
INSERT INTO [dbo].[__UPS_TypyOpakowania] ([Value], [Description], Active) VALUES
	('01', N'Koperta UPS Letter', 1),
	('02', N'Moje opakowanie', 1),
	('03', N'Tuba', 1),
	('04', N'UPS PAK', 1),
	('21', N'UPS Express Box', 1),
	('24', N'UPS 25KG Box', 1),
	('25', N'UPS 10KG Box', 1),
	('30', N'Paleta', 1),
	('2a', N'Małe pudełko Express', 0);
GO

CREATE TABLE [dbo].[__UPS_Uslugi] (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Value] nvarchar(10) NOT NULL,
	[Description] nvarchar(50) NULL,
	Active bit NOT NULL DEFAULT 1
);
GO
INSERT INTO [dbo].[__UPS_Uslugi] ([Value], [Description], Active) VALUES
	('07', N'UPS Express', 1),
	('08', N'UPS Expedited', 1),
	('11', N'UPS Standard', 1),
	('54', N'UPS Express Plus', 1),
	('65', N'UPS Express Saver', 1),
	('13', N'UPS Saver (stara nazwa)', 0);
GO

CREATE TABLE [dbo].[__UPS_Identyfikacja] (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	id_user int NOT NULL,
	Username nvarchar(50) NULL,
	[Password] nvarchar(50) NULL,
	AccessLicenseNumber nvarchar(50) NULL,
	ShipperNumber nvarchar(50) NULL,
	ShipperName nvarchar(50) NULL,
	AttentionName nvarchar(50) NULL
);
GO

CREATE TABLE [dbo].[__UPS_Przesylki] (
	id_przesylki int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	id_wz int NULL,
	id_user int NULL,
	PrzesylkaDo nvarchar(500) NULL DEFAULT '',
	WysylkaZ nvarchar(500) NULL DEFAULT '',
	Sender xml NULL,
	Receiver xml NULL,
	TypUslugi nvarchar(50) NULL,
	TypOpakowania nvarchar(50) NULL,
	DeklarowanaWartosc money NULL,
	KwotaPobrania money NULL,
	NrPrzesylki nvarchar(50) NULL,
	NrReferencyjny1 nvarchar(50) NULL,
	NrReferencyjny2 nvarchar(50) NULL,
	IlePaczek int NULL,
	Waga decimal(18,2) NULL,
	CzyPowiadomienieEmail bit NULL,
	CzyPotwierdzenieDoreczenia bit NULL,
	CzyCOD bit NULL,
	CzyDostarczanieWSoboty bit NULL,
	CzyZwrotDokumentu bit NULL,
	Platnik nvarchar(50) NULL,
	DataUtworzenia datetime NOT NULL DEFAULT GETDATE()
);
GO

CREATE TABLE [dbo].[__UPS_Paczki] (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	id_przesylki int NOT NULL REFERENCES [dbo].[__UPS_Przesylki] (id_przesylki),
	Lp int NOT NULL,
	Etykieta image NULL,
	NrMonitorowania nvarchar(50) NULL
);
GO

CREATE TABLE [dbo].[__UPS_Przesylki_Powiazania] (
	id_przesylki int NOT NULL REFERENCES [dbo].[__UPS_Przesylki] (id_przesylki),
	id_kh int NOT NULL,
	id_dokumentu int NOT NULL,
	CONSTRAINT PK___UPS_Przesylki_Powiazania PRIMARY KEY (id_przesylki, id_kh, id_dokumentu)
);
GO

-- Recorded shipments, as read by UPS_Przesylka.Pobierz and __UPS_DajPrzesylki.
CREATE VIEW [dbo].[__UPS_Wyslane] AS
	SELECT id_przesylki, id_wz, id_user, PrzesylkaDo, WysylkaZ, TypUslugi, TypOpakowania,
		DeklarowanaWartosc, KwotaPobrania, NrPrzesylki, NrReferencyjny1, NrReferencyjny2,
		IlePaczek, Waga, CzyPowiadomienieEmail, CzyPotwierdzenieDoreczenia, CzyCOD,
		CzyDostarczanieWSoboty, CzyZwrotDokumentu, Platnik, DataUtworzenia
	FROM [dbo].[__UPS_Przesylki];
GO

CREATE PROCEDURE [dbo].[__UPS_DajPrzesylki] @DataOd datetime, @DataDo datetime
AS
	SET NOCOUNT ON;
	SELECT id_przesylki, NrPrzesylki, DataUtworzenia, PrzesylkaDo, WysylkaZ, TypUslugi,
		TypOpakowania, IlePaczek, Waga, DeklarowanaWartosc, KwotaPobrania, CzyCOD,
		NrReferencyjny1, NrReferencyjny2, Platnik
	FROM [dbo].[__UPS_Wyslane]
	WHERE DataUtworzenia BETWEEN @DataOd AND @DataDo
	ORDER BY DataUtworzenia, id_przesylki;
GO
