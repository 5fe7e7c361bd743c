/*
 * Reads and writes the country table __UPS_Kraje on SQL Server. DajKraje returns every row as a
 * DataTable through the shared Pomocne helper. ZwrocListeKrajow builds a code-and-name list of
 * active countries only. DodajKraj and AktualizujKraj insert or overwrite one row from the values
 * of a Kraj object. Each method opens its own connection from the string it is given and disposes
 * it before returning, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace i_KurierUPS
{
    public class DB_UPS_Kraje
    {
        /// <summary>
        /// One country row: id maps to id_kraju, sKod to Kod, sOpis to Opis, sNazwa to Nazwa and
        /// bAkt to Aktywny. DodajKraj never reads id, and AktualizujKraj uses it only to find the
        /// row to change.
        /// </summary>
        public class Kraj
        {
            public int id;
            public string sKod;
            public string sOpis;
            public string sNazwa;
            public bool bAkt;
        }

        /// <summary>
        /// Returns every row, active or not, under the raw column names. The query text is passed
        /// to the helper with null as its second argument.
        /// </summary>
        public DataTable DajKraje(string sConStr)
        {
            return Pomocne.Pomocne.Result("SELECT id_kraju, [Kod], [Opis], [Nazwa], [Aktywny] FROM [dbo].[__UPS_Kraje]", null, sConStr);
        }

        /// <summary>
        /// Connection and query errors reach the caller, as in the insert and update methods.
        /// </summary>
        public List<ListDef> ZwrocListeKrajow(string sConStr)
        {
            List<ListDef> listDef = new List<ListDef>();

            using (SqlConnection conn = new SqlConnection(sConStr))
            {
                // A connection created just above starts Closed, so this test always leads to Open
                // here.
                if (conn.State.ToString() == "Closed")
                {
                    conn.Open();
                }

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // The label is Kod, a spaced dash, then Nazwa, or Opis when Nazwa is NULL. For
                    // example, Kod 'DE' with Nazwa NULL and Opis 'Niemcy' gives 'DE - Niemcy'.
                    // Only rows with Aktywny=1 are returned, ordered by the first column,
                    // id_kraju.
                    cmd.CommandText = @"SELECT [id_kraju], [Kod]+' - '+IsNull([Nazwa],[Opis]) AS Opis FROM [dbo].[__UPS_Kraje]  AS K WHERE Aktywny=1 ORDER BY 1";

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Each row becomes a ListDef built from the id text and the label
                            // text, in that order. A NULL label, which a NULL Kod produces under
                            // default concatenation settings, becomes an empty string through
                            // DBNull's ToString.
                            listDef.Add(new ListDef(dr[0].ToString(), dr[1].ToString()));
                        }
                    }
                }
            }

            return listDef;
        }

        /// <summary>
        /// Any failure is thrown on to the caller.
        /// </summary>
        public void DodajKraj(string sConStr, Kraj kraj)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(sConStr))
                {
                    if (conn.State.ToString() == "Closed")
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        // id_kraju is not in the column list, and kraj.id is not read anywhere in
                        // this insert.
                        cmd.CommandText = @"INSERT INTO [__UPS_Kraje]([Kod], [Opis], [Nazwa], [Aktywny]) VALUES(@P1,@P2,@P3,@P4)";


                        // A Char parameter with no size set takes its length from the value it is
                        // given.
                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.Char); prm1.Direction = ParameterDirection.Input;
                        prm1.Value = kraj.sKod;
                        cmd.Parameters.Add(prm1);

                        SqlParameter prm2 = new SqlParameter("@P2", SqlDbType.NVarChar, 50); prm2.Direction = ParameterDirection.Input;
                        prm2.Value = kraj.sOpis;
                        cmd.Parameters.Add(prm2);
                        
                        SqlParameter prm3 = new SqlParameter("@P3", SqlDbType.NVarChar, 50); prm3.Direction = ParameterDirection.Input;
                        prm3.Value = kraj.sNazwa;
                        cmd.Parameters.Add(prm3);
                        
                        // The bool is sent as a bit, so true is stored as 1 and false as 0.
                        SqlParameter prm4 = new SqlParameter("@P4", SqlDbType.Bit); prm4.Direction = ParameterDirection.Input;
                        prm4.Value = kraj.bAkt;
                        cmd.Parameters.Add(prm4);


                        cmd.ExecuteNonQuery();

                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the row matching kraj.id; an id with no row changes nothing and raises no error.
        /// Failures are thrown on as in DodajKraj.
        /// </summary>
        public void AktualizujKraj(string sConStr, Kraj kraj)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(sConStr))
                {
                    if (conn.State.ToString() == "Closed")
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        // Parameters are bound by name, so the order in which they are added does
                        // not matter. The mapping is @P1 Kod, @P2 Opis, @P5 Nazwa, @P3 Aktywny,
                        // and @P4 the id used in the WHERE clause.
                        cmd.CommandText = @"UPDATE [__UPS_Kraje] SET [Kod]=@P1, [Opis]=@P2, [Nazwa]=@P5, [Aktywny]=@P3 WHERE id_kraju=@P4";


                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.Char); prm1.Direction = ParameterDirection.Input;
                        prm1.Value = kraj.sKod;
                        cmd.Parameters.Add(prm1);

                        SqlParameter prm2 = new SqlParameter("@P2", SqlDbType.NVarChar, 50); prm2.Direction = ParameterDirection.Input;
                        prm2.Value = kraj.sOpis;
                        cmd.Parameters.Add(prm2);
                        
                        SqlParameter prm5 = new SqlParameter("@P5", SqlDbType.NVarChar, 50); prm5.Direction = ParameterDirection.Input;
                        prm5.Value = kraj.sNazwa;
                        cmd.Parameters.Add(prm5);
                        
                        SqlParameter prm3 = new SqlParameter("@P3", SqlDbType.Bit); prm3.Direction = ParameterDirection.Input;
                        prm3.Value = kraj.bAkt;
                        cmd.Parameters.Add(prm3);

                        // Every column, Kod included, is overwritten with the object's values. A
                        // caller that changes one field must therefore pass the others with their
                        // current values.
                        SqlParameter prm4 = new SqlParameter("@P4", SqlDbType.Int); prm4.Direction = ParameterDirection.Input;
                        prm4.Value = kraj.id;
                        cmd.Parameters.Add(prm4);


                        cmd.ExecuteNonQuery();

                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
