/*
 * Saves and reloads the packages of one shipment in __UPS_Paczki. Rows are keyed by the shipment
 * id given to the constructor and a per-package Lp number. Dodaj inserts one package with its
 * label bytes and tracking number. Pobierz loads one package into the private fields exposed by
 * LP, Etykieta and NrMonitorowania, and hands the label back as base64 text. Each call opens and
 * disposes its own connection. Dodaj reports failure through its return value and sSlad, while
 * Pobierz shows a message box and resets the fields.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace i_KurierUPS
{
    public class UPS_Paczka
    {
        /// <summary>
        /// Error text appended by Dodaj. It is never cleared, so it accumulates messages across
        /// calls on the same instance.
        /// </summary>
        public string sSlad = "";
        private string _Etykieta;
        private string _NrMonitorowania;
        /// <summary>
        /// Holds -1 after a Pobierz call that found no row or failed.
        /// </summary>
        private int _Lp;
        private int _iIDPrzesylki;

        /// <summary>
        /// The shipment id is fixed here and used by both Dodaj and Pobierz. This code does not
        /// check it against any shipment table.
        /// </summary>
        public UPS_Paczka(int id_przesylki)
        {
            _iIDPrzesylki = id_przesylki;
        }

        /// <summary>
        /// Returns true only when the insert ran without an exception. The fields behind LP,
        /// Etykieta and NrMonitorowania are not updated by this call.
        /// </summary>
        public bool Dodaj(string sConStr, int iLp, string sNrMonitorowania, byte[] etykieta)
        {
            bool rResult = false;
            try
            {
                using (SqlConnection conn = new SqlConnection(sConStr))
	            {
                    if (conn.State.ToString() == "Closed")
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;
                        cmd.CommandText = "INSERT INTO [__UPS_Paczki](id_przesylki, Lp, Etykieta, NrMonitorowania) VALUES(@P1, @P2, @P3, @P4)";

                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.Int); prm1.Direction = ParameterDirection.Input; 
                        prm1.Value = this._iIDPrzesylki;
                        cmd.Parameters.Add(prm1);

                        SqlParameter prm2 = new SqlParameter("@P2", SqlDbType.Int); prm2.Direction = ParameterDirection.Input;
                        prm2.Value = iLp;
                        cmd.Parameters.Add(prm2);

                        // The label bytes go in as an Image value, which Pobierz later reads back
                        // as a byte array.
                        SqlParameter prm3 = new SqlParameter("@P3", SqlDbType.Image); prm3.Direction = ParameterDirection.Input;
                        prm3.Value = etykieta;
                        cmd.Parameters.Add(prm3);

                        SqlParameter prm4 = new SqlParameter("@P4", SqlDbType.NVarChar, 50); prm4.Direction = ParameterDirection.Input;
                        prm4.Value = sNrMonitorowania ;
                        cmd.Parameters.Add(prm4);

                        cmd.ExecuteNonQuery();

                        rResult = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Appends a fixed prefix, a colon and the exception message. No separator is added
                // between successive entries.
                sSlad += string.Format("{0}:{1}", "Błąd aktualizacji danych", ex.Message, ex.StackTrace);
            }

            return rResult;
        }

        /// <summary>
        /// Returns true when a row for this shipment and iLp exists. Returns false when none
        /// matches or reading fails.
        /// </summary>
        public bool Pobierz(string sConStr, int iLp)
        {
            bool rResult = false;

            try
            {
                // The fields are reset first, so a missing row leaves LP at -1 and empty strings
                // rather than the previous package's values.
                this._Lp = -1;
                this._Etykieta = "";
                this._NrMonitorowania = "";

                // Both values are ints, so they format as plain numbers. For example, shipment 12
                // and Lp 2 give 'id_przesylki=12 AND Lp=2'.
                string sQuery = string.Format("SELECT Lp, Etykieta, NrMonitorowania FROM [dbo].[__UPS_Paczki] WHERE id_przesylki={0} AND Lp={1}", this._iIDPrzesylki, iLp);

                using (SqlConnection conn = new SqlConnection(sConStr))
                {
                    if (conn.State.ToString() == "Closed")
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = new SqlCommand(sQuery, conn))
                    {
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Only the first matching row is read.
                            if (dr.Read())
                            {
                                this._Lp = int.Parse(dr["Lp"].ToString());
                                // Dodaj stores the label as bytes; it is read back as their base64
                                // text, the form the service hands labels in.
                                this._Etykieta = Convert.ToBase64String((byte[])dr["Etykieta"]);
                                // A NULL label or tracking number makes its cast throw. The
                                // exception goes to the catch block, which resets all three
                                // fields.
                                this._NrMonitorowania = (string)dr["NrMonitorowania"];
                                rResult = true;
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // The error is shown to the user rather than added to sSlad.
                MessageBox.Show(ex.Message);
                this._Lp = -1;
                this._Etykieta = "";
                this._NrMonitorowania = "";
            }

            return rResult;
        }

        /// <summary>
        /// Plain setters, so callers can fill these values without reading from the database.
        /// </summary>
        public int LP
        {
            get { return _Lp; }
            set { _Lp = value; }
        }
        public String Etykieta
        {
            get { return _Etykieta; }
            set { _Etykieta = value; }
        }
        public String NrMonitorowania
        {
            get { return _NrMonitorowania; }
            set { _NrMonitorowania = value; }
        }
    }
}
