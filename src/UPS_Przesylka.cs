/*
 * Records UPS shipments in __UPS_Przesylki and reads one back by tracking number. The first Dodaj
 * overload inserts a row and returns its new identity, fetched within the same command. The second
 * overload also stores id_wz, PrzesylkaDo and WysylkaZ but returns only success or failure. Both
 * overloads turn exceptions into text appended to sSlad. Pobierz looks the tracking number up in
 * __UPS_Wyslane and fills the private fields, and on a database named test it can substitute a
 * generated tracking number; its errors go to a message box. IDPrzesylki reflects only what
 * Pobierz loaded, because neither Dodaj overload sets it.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace i_KurierUPS
{
    public class UPS_Przesylka
    {
        /// <summary>
        /// Error text collected by the Dodaj overloads; it is appended to and never cleared, so it
        /// keeps messages from earlier calls on the same instance.
        /// </summary>
        public string sSlad = "";
        /// <summary>
        /// Stays zero until Pobierz finds a row, and no other method assigns it.
        /// </summary>
        private int _id_przesylki;
        private string _PrzesylkaDo;
        private string _WysylkaZ;
        private string _TypUslugi;
        private string _TypOpakowania;
        private string _NrPrzesylki;
        private string _NrReferencyjny1;
        private string _NrReferencyjny2;
        private string _Platnik;
        /// <summary>
        /// The amount and weight fields are filled in Pobierz by parsing the reader's text for each
        /// column.
        /// </summary>
        private decimal _dDeklarowanaWartosc;
        private decimal _dKwotaPobrania;
        private decimal _Waga;
        private int _IlePaczek;
        /// <summary>
        /// The five flags are written as bits by Dodaj and read back in Pobierz by parsing 'True'
        /// or 'False' text.
        /// </summary>
        private bool _CzyPowiadomienieEmail;
        private bool _CzyPotwierdzenieDoreczenia;
        private bool _CzyCOD;
        private bool _CzyDostarczanieWSoboty;
        private bool _CzyZwrotDokumentu;

        public int IDPrzesylki
        {
            get
            {
                return _id_przesylki;
            }
        }

        public int Dodaj(string sConStr, int id_u, string sSender, string sReceiver, string sTypUslugi, string sTypOpakowania, decimal dDeklarowanaWartosc, decimal dKwotaPobrania, string sNrPrzesylki, string sNrReferencyjny1, string sNrReferencyjny2, int iIlePaczek, decimal dWaga, bool bCzyPowiadomienieEmail, bool bCzyPotwierdzenieDoreczenia, bool bCzyCOD, bool bCzyDostarczanieWSoboty, bool bCzyZwrotDokumentu, String sPlatnik)
        {
            int rResult = -1;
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
                        // The INSERT and the SET run as one batch on the same connection, so
                        // @@IDENTITY is read straight after this insert and returned through @P1.
                        // The remaining placeholders follow the column list: @P2 id_user, @P3
                        // Sender, @P4 Receiver, and so on up to @P19 Platnik.
                        cmd.CommandText = @"INSERT INTO [__UPS_Przesylki](id_user, Sender, Receiver, TypUslugi, TypOpakowania, DeklarowanaWartosc, KwotaPobrania, NrPrzesylki, NrReferencyjny1, NrReferencyjny2, IlePaczek, Waga, CzyPowiadomienieEmail, CzyPotwierdzenieDoreczenia, CzyCOD, CzyDostarczanieWSoboty,CzyZwrotDokumentu, Platnik) 
                                                VALUES(@P2,@P3,@P4,@P5,@P6,@P7,@P8,@P9,@P10,@P11,@P12,@P13,@P14,@P15,@P16,@P17,@P18,@P19); 
                                                SET @P1 = @@IDENTITY";

                        // An output parameter needs no value before execution. It is read only
                        // after ExecuteNonQuery returns.
                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.Int); prm1.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(prm1);

                        SqlParameter prm2 = new SqlParameter("@P2", SqlDbType.Int); prm2.Direction = ParameterDirection.Input;
                        prm2.Value = id_u;
                        cmd.Parameters.Add(prm2);

                        // Sender and receiver are sent as the xml type, so the server must accept
                        // each text as XML. If it does not, the insert fails and the message goes
                        // to sSlad.
                        SqlParameter prm3 = new SqlParameter("@P3", SqlDbType.Xml); prm3.Direction = ParameterDirection.Input;
                        prm3.Value = sSender;
                        cmd.Parameters.Add(prm3);

                        SqlParameter prm4 = new SqlParameter("@P4", SqlDbType.Xml); prm4.Direction = ParameterDirection.Input;
                        prm4.Value = sReceiver;
                        cmd.Parameters.Add(prm4);

                        // Text longer than the declared 50 characters is cut to that size by the
                        // parameter before it is sent.
                        SqlParameter prm5 = new SqlParameter("@P5", SqlDbType.NVarChar, 50); prm5.Direction = ParameterDirection.Input;
                        prm5.Value = sTypUslugi;
                        cmd.Parameters.Add(prm5);

                        SqlParameter prm6 = new SqlParameter("@P6", SqlDbType.NVarChar, 50); prm6.Direction = ParameterDirection.Input;
                        prm6.Value = sTypOpakowania;
                        cmd.Parameters.Add(prm6);

                        SqlParameter prm7 = new SqlParameter("@P7", SqlDbType.Money); prm7.Direction = ParameterDirection.Input;
                        prm7.Value = dDeklarowanaWartosc;
                        cmd.Parameters.Add(prm7);

                        SqlParameter prm8 = new SqlParameter("@P8", SqlDbType.Money); prm8.Direction = ParameterDirection.Input;
                        prm8.Value = dKwotaPobrania;
                        cmd.Parameters.Add(prm8);

                        SqlParameter prm9 = new SqlParameter("@P9", SqlDbType.NVarChar, 50); prm9.Direction = ParameterDirection.Input;
                        prm9.Value = sNrPrzesylki;
                        cmd.Parameters.Add(prm9);

                        SqlParameter prm10 = new SqlParameter("@P10", SqlDbType.NVarChar, 50); prm10.Direction = ParameterDirection.Input;
                        prm10.Value = sNrReferencyjny1;
                        cmd.Parameters.Add(prm10);

                        SqlParameter prm11 = new SqlParameter("@P11", SqlDbType.NVarChar, 50); prm11.Direction = ParameterDirection.Input;
                        prm11.Value = sNrReferencyjny2;
                        cmd.Parameters.Add(prm11);

                        SqlParameter prm12 = new SqlParameter("@P12", SqlDbType.Int); prm12.Direction = ParameterDirection.Input;
                        prm12.Value = iIlePaczek;
                        cmd.Parameters.Add(prm12);

                        // A Decimal parameter with no precision or scale set takes both from the
                        // value it is given.
                        SqlParameter prm13 = new SqlParameter("@P13", SqlDbType.Decimal); prm13.Direction = ParameterDirection.Input;
                        prm13.Value = dWaga;
                        cmd.Parameters.Add(prm13);

                        SqlParameter prm14 = new SqlParameter("@P14", SqlDbType.Bit); prm14.Direction = ParameterDirection.Input;
                        // Each flag is sent as 1 for true and 0 for false.
                        prm14.Value = bCzyPowiadomienieEmail ? 1 : 0;
                        cmd.Parameters.Add(prm14);

                        SqlParameter prm15 = new SqlParameter("@P15", SqlDbType.Bit); prm15.Direction = ParameterDirection.Input;
                        prm15.Value = bCzyPotwierdzenieDoreczenia ? 1 : 0;
                        cmd.Parameters.Add(prm15);

                        SqlParameter prm16 = new SqlParameter("@P16", SqlDbType.Bit); prm16.Direction = ParameterDirection.Input;
                        prm16.Value = bCzyCOD ? 1 : 0;
                        cmd.Parameters.Add(prm16);

                        SqlParameter prm17 = new SqlParameter("@P17", SqlDbType.Bit); prm17.Direction = ParameterDirection.Input;
                        prm17.Value = bCzyDostarczanieWSoboty ? 1 : 0;
                        cmd.Parameters.Add(prm17);

                        SqlParameter prm18 = new SqlParameter("@P18", SqlDbType.Bit); prm18.Direction = ParameterDirection.Input;
                        prm18.Value = bCzyZwrotDokumentu ? 1 : 0;
                        cmd.Parameters.Add(prm18);

                        SqlParameter prm19 = new SqlParameter("@P19", SqlDbType.NVarChar, 50); prm19.Direction = ParameterDirection.Input;
                        prm19.Value = sPlatnik;
                        cmd.Parameters.Add(prm19);

                        // ExecuteNonQuery counts the rows inserted, normally 1. If the connection
                        // has NOCOUNT on, it returns -1, the id is not read, and the result stays
                        // -1.
                        if (cmd.ExecuteNonQuery() > 0)
                        {
                            // Convert.ToInt32 turns the returned identity into an int. If
                            // @@IDENTITY came back NULL, this throws, and the exception is caught
                            // below.
                            rResult = Convert.ToInt32(prm1.Value);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Appends the fixed prefix, a colon and the exception message. Nothing separates
                // it from earlier entries.
                sSlad += string.Format("{0}:{1}", "Błąd aktualizacji danych", ex.Message, ex.StackTrace);
            }

            return rResult;
        }


        /// <summary>
        /// Inserts a shipment that also stores id_wz, PrzesylkaDo and WysylkaZ and returns true when
        /// no exception was thrown. The new identity is not returned; a failure yields false and
        /// its message goes into sSlad.
        /// </summary>
        public bool Dodaj(string sConStr, int id_wz, int id_u, string sPrzesylkaDo, string sWysylkaZ, string sSender, string sReceiver, string sTypUslugi, string sTypOpakowania, decimal dDeklarowanaWartosc, decimal dKwotaPobrania, string sNrPrzesylki, string sNrReferencyjny1, string sNrReferencyjny2, int iIlePaczek, decimal dWaga, bool bCzyPowiadomienieEmail, bool bCzyPotwierdzenieDoreczenia, bool bCzyCOD, bool bCzyDostarczanieWSoboty, bool bCzyZwrotDokumentu, String sPlatnik)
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
                        // Placeholders map by name: @P1 id_wz, @P2 id_user, @P3 PrzesylkaDo, @P4
                        // WysylkaZ, @P3a Sender and @P4a Receiver. @P5 to @P19 follow the same
                        // columns as in the other overload. Here @P1 is an input, and no identity
                        // is read back.
                        cmd.CommandText = @"INSERT INTO [__UPS_Przesylki](id_wz, id_user, PrzesylkaDo, WysylkaZ, Sender, Receiver, TypUslugi, TypOpakowania, DeklarowanaWartosc, KwotaPobrania, NrPrzesylki, NrReferencyjny1, NrReferencyjny2, IlePaczek, Waga, CzyPowiadomienieEmail, CzyPotwierdzenieDoreczenia, CzyCOD, CzyDostarczanieWSoboty,CzyZwrotDokumentu, Platnik) VALUES(@P1,@P2,@P3,@P4,@P3a,@P4a,@P5,@P6,@P7,@P8,@P9,@P10,@P11,@P12,@P13,@P14,@P15,@P16,@P17,@P18,@P19)";

                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.Int); prm1.Direction = ParameterDirection.Input;
                        prm1.Value = id_wz;
                        cmd.Parameters.Add(prm1);

                        SqlParameter prm2 = new SqlParameter("@P2", SqlDbType.Int); prm2.Direction = ParameterDirection.Input;
                        prm2.Value = id_u;
                        cmd.Parameters.Add(prm2);

                        // The two address texts allow up to 500 characters, while the other text
                        // values here are limited to 50.
                        SqlParameter prm3 = new SqlParameter("@P3", SqlDbType.NVarChar, 500); prm3.Direction = ParameterDirection.Input;
                        prm3.Value = sPrzesylkaDo;
                        cmd.Parameters.Add(prm3);

                        SqlParameter prm4 = new SqlParameter("@P4", SqlDbType.NVarChar, 500); prm4.Direction = ParameterDirection.Input;
                        prm4.Value = sWysylkaZ;
                        cmd.Parameters.Add(prm4);

                        // Sender and receiver again go in as the xml type, so text the server
                        // cannot parse as XML fails the insert.
                        SqlParameter prm3a = new SqlParameter("@P3a", SqlDbType.Xml); prm3a.Direction = ParameterDirection.Input;
                        prm3a.Value = sSender;
                        cmd.Parameters.Add(prm3a);

                        SqlParameter prm4a = new SqlParameter("@P4a", SqlDbType.Xml); prm4a.Direction = ParameterDirection.Input;
                        prm4a.Value = sReceiver;
                        cmd.Parameters.Add(prm4a);

                        SqlParameter prm5 = new SqlParameter("@P5", SqlDbType.NVarChar, 50); prm5.Direction = ParameterDirection.Input;
                        prm5.Value = sTypUslugi;
                        cmd.Parameters.Add(prm5);

                        SqlParameter prm6 = new SqlParameter("@P6", SqlDbType.NVarChar, 50); prm6.Direction = ParameterDirection.Input;
                        prm6.Value = sTypOpakowania;
                        cmd.Parameters.Add(prm6);

                        SqlParameter prm7 = new SqlParameter("@P7", SqlDbType.Money); prm7.Direction = ParameterDirection.Input;
                        prm7.Value = dDeklarowanaWartosc;
                        cmd.Parameters.Add(prm7);

                        SqlParameter prm8 = new SqlParameter("@P8", SqlDbType.Money); prm8.Direction = ParameterDirection.Input;
                        prm8.Value = dKwotaPobrania;
                        cmd.Parameters.Add(prm8);

                        SqlParameter prm9 = new SqlParameter("@P9", SqlDbType.NVarChar, 50); prm9.Direction = ParameterDirection.Input;
                        prm9.Value = sNrPrzesylki;
                        cmd.Parameters.Add(prm9);

                        SqlParameter prm10 = new SqlParameter("@P10", SqlDbType.NVarChar, 50); prm10.Direction = ParameterDirection.Input;
                        prm10.Value = sNrReferencyjny1;
                        cmd.Parameters.Add(prm10);

                        SqlParameter prm11 = new SqlParameter("@P11", SqlDbType.NVarChar, 50); prm11.Direction = ParameterDirection.Input;
                        prm11.Value = sNrReferencyjny2;
                        cmd.Parameters.Add(prm11);

                        SqlParameter prm12 = new SqlParameter("@P12", SqlDbType.Int); prm12.Direction = ParameterDirection.Input;
                        prm12.Value = iIlePaczek;
                        cmd.Parameters.Add(prm12);

                        SqlParameter prm13 = new SqlParameter("@P13", SqlDbType.Decimal); prm13.Direction = ParameterDirection.Input;
                        prm13.Value = dWaga;
                        cmd.Parameters.Add(prm13);

                        SqlParameter prm14 = new SqlParameter("@P14", SqlDbType.Bit); prm14.Direction = ParameterDirection.Input;
                        prm14.Value = bCzyPowiadomienieEmail ? 1 : 0;
                        cmd.Parameters.Add(prm14);

                        SqlParameter prm15 = new SqlParameter("@P15", SqlDbType.Bit); prm15.Direction = ParameterDirection.Input;
                        prm15.Value = bCzyPotwierdzenieDoreczenia ? 1 : 0;
                        cmd.Parameters.Add(prm15);

                        SqlParameter prm16 = new SqlParameter("@P16", SqlDbType.Bit); prm16.Direction = ParameterDirection.Input;
                        prm16.Value = bCzyCOD ? 1 : 0;
                        cmd.Parameters.Add(prm16);

                        SqlParameter prm17 = new SqlParameter("@P17", SqlDbType.Bit); prm17.Direction = ParameterDirection.Input;
                        prm17.Value = bCzyDostarczanieWSoboty ? 1 : 0;
                        cmd.Parameters.Add(prm17);

                        SqlParameter prm18 = new SqlParameter("@P18", SqlDbType.Bit); prm18.Direction = ParameterDirection.Input;
                        prm18.Value = bCzyZwrotDokumentu ? 1 : 0;
                        cmd.Parameters.Add(prm18);

                        SqlParameter prm19 = new SqlParameter("@P19", SqlDbType.NVarChar, 50); prm19.Direction = ParameterDirection.Input;
                        prm19.Value = sPlatnik;
                        cmd.Parameters.Add(prm19);

                        // The row count is not checked; reaching the next line is what counts as
                        // success.
                        cmd.ExecuteNonQuery();

                        rResult = true;

                    }
                }
            }
            catch (System.Exception ex)
            {
                // Appends the same prefix-and-message text as the other overload.
                sSlad += string.Format("{0}:{1}", "Błąd aktualizacji danych", ex.Message);
            }

            return rResult;
        }

        /// <summary>
        /// Funkcja wypełnia pola klasy danymi dla żądanej przesyłki (po nr śledzenia)
        /// </summary>
        /// <param name="sConStr"></param>
        /// <param name="sTrackingNr">Numer przesyłki</param>
        /// <returns></returns>
        public bool Pobierz(string sConStr, string sTrackingNr)
        {
            // Stays false when no row matches or an exception was caught, unless the test branch
            // below sets it.
            bool rResult = false;

            try
            {
                // Reads from __UPS_Wyslane, not from the __UPS_Przesylki table that the Dodaj
                // overloads write. The tracking number is matched through a parameter.
                string sQuery = "SELECT id_przesylki, id_wz, id_user, PrzesylkaDo, WysylkaZ, TypUslugi, TypOpakowania, DeklarowanaWartosc, KwotaPobrania, NrPrzesylki, NrReferencyjny1, NrReferencyjny2, IlePaczek, Waga, CzyPowiadomienieEmail, CzyPotwierdzenieDoreczenia, CzyCOD, CzyDostarczanieWSoboty,CzyZwrotDokumentu, Platnik FROM [__UPS_Wyslane] WHERE NrPrzesylki = @P1";
                
                using (SqlConnection conn = new SqlConnection(sConStr))
                {
                    if (conn.State.ToString() == "Closed")
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = new SqlCommand(sQuery, conn))
                    {
                        SqlParameter prm1 = new SqlParameter("@P1", SqlDbType.NVarChar, 50); prm1.Direction = ParameterDirection.Input;
                        // A null tracking number is sent as an empty string, so it matches only
                        // rows whose NrPrzesylki is empty.
                        prm1.Value = sTrackingNr ?? "";
                        cmd.Parameters.Add(prm1);

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Only the first row is read when several share the number. The fields
                            // are not cleared beforehand, so when nothing matches they keep values
                            // from an earlier call.
                            if (dr.Read())
                            {
                                // The id is read through its text. A NULL would give an empty
                                // string and make int.Parse throw.
                                _id_przesylki = int.Parse(dr["id_przesylki"].ToString());
                                // A NULL text column is read as null.
                                _PrzesylkaDo = dr["PrzesylkaDo"] as string;
                                _WysylkaZ = dr["WysylkaZ"] as string;
                                _TypUslugi = dr["TypUslugi"] as string;
                                _TypOpakowania = dr["TypOpakowania"] as string;
                                _NrPrzesylki = dr["NrPrzesylki"] as string;
                                _NrReferencyjny1 = dr["NrReferencyjny1"] as string;
                                _NrReferencyjny2 = dr["NrReferencyjny2"] as string;
                                _Platnik = dr["Platnik"] as string;
                                // The money and decimal values go to text and back under the
                                // current culture on both sides, so the parse round-trips. A NULL
                                // column gives an empty string and a FormatException.
                                _dDeklarowanaWartosc = decimal.Parse(dr["DeklarowanaWartosc"].ToString());
                                _dKwotaPobrania = decimal.Parse(dr["KwotaPobrania"].ToString());
                                _Waga = decimal.Parse(dr["Waga"].ToString());
                                _IlePaczek = int.Parse(dr["IlePaczek"].ToString());
                                // A bit column reads as a bool whose text is 'True' or 'False',
                                // which bool.Parse accepts. A NULL throws here; fields assigned
                                // above keep their new values and the method returns false.
                                _CzyPowiadomienieEmail = bool.Parse(dr["CzyPowiadomienieEmail"].ToString());
                                _CzyPotwierdzenieDoreczenia = bool.Parse(dr["CzyPotwierdzenieDoreczenia"].ToString());
                                _CzyCOD = bool.Parse(dr["CzyCOD"].ToString());
                                _CzyDostarczanieWSoboty = bool.Parse(dr["CzyDostarczanieWSoboty"].ToString());
                                _CzyZwrotDokumentu = bool.Parse(dr["CzyZwrotDokumentu"].ToString());

                                rResult = true;
                            }
                        }
                    }

                    // Runs after the reader is closed, even when no row was found. On a database
                    // named test, answering Yes makes the call succeed with NrPrzesylki replaced
                    // by 'Test:' followed by the current local date and time text. All other
                    // fields keep whatever they held.
                    if (conn.Database == "test" && MessageBox.Show("Czy chcesz ustawić testowy nr przesyłki (date)?","TEST!!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        rResult = true;
                        this._NrPrzesylki = "Test:" + System.DateTime.Now.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are shown in a message box rather than added to sSlad. The method then
                // returns whatever result was set before the error.
                MessageBox.Show(ex.Message);
            }

            return rResult;
        }
    }
}
