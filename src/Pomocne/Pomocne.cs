using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;

namespace Pomocne
{
	/// <summary>
	/// Wspólne operacje na bazie danych i serializacja obiektów do XML.
	/// </summary>
	public static class Pomocne
	{
		/// <summary>
		/// Wykonuje zapytanie z parametrami (null: bez parametrów) i zwraca wynik jako tabelę.
		/// </summary>
		public static DataTable Result(string sZapytanie, SqlParameter[] parametry, string sConStr)
		{
			using (SqlConnection conn = new SqlConnection(sConStr))
			{
				conn.Open();
				using (SqlCommand cmd = new SqlCommand(sZapytanie, conn))
				{
					if (parametry != null) cmd.Parameters.AddRange(parametry);
					return GetData(cmd);
				}
			}
		}

		/// <summary>
		/// Wypełnia tabelę wynikiem polecenia; połączenie polecenia musi być otwarte.
		/// </summary>
		public static DataTable GetData(SqlCommand cmd)
		{
			DataTable dt = new DataTable();
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				da.Fill(dt);
			}
			return dt;
		}

		public static string XmlSerializeToString(object obj)
		{
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (StringWriter sw = new StringWriter())
			{
				serializer.Serialize(sw, obj);
				return sw.ToString();
			}
		}
	}
}
