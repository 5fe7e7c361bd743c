/*
 * Reads and writes UPS identification records in the __UPS_Identyfikacja table through SQL Server,
 * with each record linked by id_user to a user in the vUzytkownik view. Reads return either a
 * joined DataTable or a list of id and name pairs, and OddajIdUz turns a name picked from that
 * list back into a numeric user id. Insert, update and delete each open their own connection from
 * the given connection string and run one parameterised command.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pomocne;

namespace i_KurierUPS
{
	class DB_UPS_Uzytkownicy
	{
		/// <summary>
		/// One identification record. id is the row key that update and delete match on, while
		/// iduser is the linked user written to the id_user column.
		/// </summary>
		public class Uzytkownik
		{
			public int id;
			public int iduser;
			public string Username;
			public string Password;
			public string AccessLicenseNumber;
			public string ShipperNumber;
			public string ShipperName;
			public string AttentionName;
		}

		/// <summary>
		/// The inner join leaves out identification rows whose id_user has no match in vUzytkownik,
		/// and each returned row gains that user's Nazwa column.
		/// </summary>
		public DataTable DajUzytkownikow(string sConStr)
		{
			return Pomocne.Pomocne.Result("SELECT I.*, U.Nazwa AS [Nazwa] FROM [dbo].[__UPS_Identyfikacja] AS I JOIN [dbo].[vUzytkownik] AS U ON  (I.id_user=U.id_usera)", null, sConStr);
		}

		/// <summary>
		/// Lists every user in vUzytkownik as an id and name pair, both held as strings, so the
		/// list can feed a picker and later go to OddajIdUz.
		/// </summary>
		public List<ListDef> ZasilListe(string sConStr)
		{
			List<ListDef> lista = new List<ListDef>();
			using (SqlConnection connection = new SqlConnection(sConStr))
			{
				// A newly created SqlConnection is always closed, so this opens it every time.
				if (connection.State.ToString() == "Closed") connection.Open();
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;

					cmd.CommandText = "SELECT id_usera AS id_uzytkownika, Nazwa FROM vUzytkownik";

					using (SqlDataReader sda = cmd.ExecuteReader())
					{
						while (sda.Read())
						{
							// Columns are read by position, so index 0 is the id and index 1 is
							// the name, in the order the SELECT lists them.
							lista.Add(new ListDef(sda[0].ToString(), sda[1].ToString()));	
						}
					}					
				}
			}
			return lista;
		}

		// dodanie użytkownika
		public void DodajUzytkownika(Uzytkownik uz, string sConStr)
		{
			using (SqlConnection connection = new SqlConnection(sConStr))
			{
				if (connection.State.ToString() == "Closed") connection.Open();
				using (SqlCommand command = connection.CreateCommand())
				{
					command.Connection = connection;
					command.CommandType = System.Data.CommandType.Text;
					// P1 to P7 follow the column list in order, so adding a column means adding a
					// parameter at the matching position.
					command.CommandText = "INSERT INTO [__UPS_Identyfikacja]([id_user], [Username], [Password], [AccessLicenseNumber],[ShipperNumber],[ShipperName],[AttentionName] ) VALUES(@P1,@P2,@P3,@P4,@P5,@P6,@P7)";
					SqlParameter param = new SqlParameter("@P1", System.Data.SqlDbType.Int);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.iduser;
					command.Parameters.Add(param);
					param = new SqlParameter("@P2", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.Username;
					command.Parameters.Add(param);
					param = new SqlParameter("@P3", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.Password;
					command.Parameters.Add(param);
					param = new SqlParameter("@P4", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.AccessLicenseNumber;
					command.Parameters.Add(param);
					param = new SqlParameter("@P5", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.ShipperNumber;
					command.Parameters.Add(param);
					param = new SqlParameter("@P6", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.ShipperName;
					command.Parameters.Add(param);
					param = new SqlParameter("@P7", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.AttentionName;
					command.Parameters.Add(param);				
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Overwrites all seven data columns of the row whose id equals uz.id. If no row matches,
		/// nothing changes and no error is raised, because the affected-row count is ignored.
		/// </summary>
		public void AktualizujUzytkownika(Uzytkownik uz, string sConStr)
		{ 
			using (SqlConnection connection = new SqlConnection(sConStr))
			{
				if (connection.State.ToString() == "Closed") connection.Open();
				using (SqlCommand command = connection.CreateCommand())
				{
					command.Connection = connection;
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = "UPDATE [__UPS_Identyfikacja] SET [id_user]=@P1, [Username]=@P2, [Password]=@P3, [AccessLicenseNumber]=@P4, [ShipperNumber]=@P5,[ShipperName]=@P6,[AttentionName]=@P7 WHERE id=@P8";
					SqlParameter param = new SqlParameter("@P1", System.Data.SqlDbType.Int);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.iduser;
					command.Parameters.Add(param);
					param = new SqlParameter("@P2", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.Username;
					command.Parameters.Add(param);
					param = new SqlParameter("@P3", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.Password;
					command.Parameters.Add(param);
					param = new SqlParameter("@P4", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.AccessLicenseNumber;
					command.Parameters.Add(param);
					param = new SqlParameter("@P5", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.ShipperNumber;
					command.Parameters.Add(param);
					param = new SqlParameter("@P6", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.ShipperName;
					command.Parameters.Add(param);
					param = new SqlParameter("@P7", System.Data.SqlDbType.NVarChar, 50);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.AttentionName;
					command.Parameters.Add(param);
					param = new SqlParameter("@P8", System.Data.SqlDbType.Int);
					param.Direction = ParameterDirection.Input;
					param.Value = uz.id;
					command.Parameters.Add(param);
					command.ExecuteNonQuery();									
				}
			}

		}

		/// <summary>
		/// Deletes by the table's row key id, not by the linked user id.
		/// </summary>
		public void UsunUzytkownika(int id, string sConStr)
		{ 
		using (SqlConnection connection = new SqlConnection(sConStr))
			{
				if (connection.State.ToString() == "Closed") connection.Open();
				using (SqlCommand command = connection.CreateCommand())
				{
					command.Connection = connection;
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = "DELETE FROM [__UPS_Identyfikacja]  WHERE id=@P1";
					SqlParameter param = new SqlParameter("@P1", System.Data.SqlDbType.Int);
					param.Direction = ParameterDirection.Input;
					param.Value = id;
					command.Parameters.Add(param);
					command.ExecuteNonQuery();					
				}
			}		
		}

		/// <summary>
		/// Scans the whole list and keeps the last match, so for pairs ("3","X") and ("7","X") the
		/// name "X" gives 7. No match gives 0, and a matched sId that is not an integer makes
		/// int.Parse throw.
		/// </summary>
		public int OddajIdUz(List<ListDef> ld, string s)
		{
			int _id = 0;
			for (int i = 0; i < ld.Count; i++)
			{
				if (ld[i].sNazwa == s) _id = int.Parse(ld[i].sId);
			}
			return _id;
		}
	}
}
