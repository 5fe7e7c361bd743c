/*
 * Reads the stored UPS package label images for one shipment from SQL Server and lays them into a
 * temporary landscape A4 PDF with iTextSharp, which is then either shown or sent to a printer.
 * PokazEtykiety and WydrukEtykiety share the path DajEtykiety, then UtworzPdfZGIF, then
 * PomocnePDF. The class also records a link between a shipment, a contractor and a document, and
 * looks up a country code by name. Each method opens its own connection, and the public methods
 * signal failure through their return value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
namespace i_KurierUPS
{
    public class DB_UPS
    {
        /// <summary>
        /// Returns true when the labels were shown. Errors are reported in a message box and never
        /// thrown.
        /// </summary>
        public static bool PokazEtykiety(string sConStr, int id_przesylki)
        {
            // b stays false both when the shipment has no labels and when any step throws, so the
            // caller cannot tell the two apart.
            bool b = false;
            try
            {

                var _Etykiety = DajEtykiety(sConStr, id_przesylki);

                // With no labels, no PDF is created and false comes back without any message.
                if (_Etykiety.Count > 0)
                {
                    string sTwPlikPdf = UtworzPdfZGIF(_Etykiety, false);
                    PomocnePDF.PDF.Wyswietl(sTwPlikPdf);
                    b = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PokazEtykiety");
            }
            return b;
        }
        /// <summary>
        /// Same flow as PokazEtykiety, but the PDF goes to the printer set as
        /// DomyslnaDrukarkaEtykiet; returns true when it was printed.
        /// </summary>
        public static bool WydrukEtykiety(string sConStr, int id_przesylki)
        {
            bool b = false;
            try
            {
                var _Etykiety = DajEtykiety(sConStr, id_przesylki);

                if (_Etykiety.Count > 0)
                {
                    string sTwPlikPdf = UtworzPdfZGIF(_Etykiety, false);
                    // The printer comes from the user settings, and a failure while converting or
                    // printing is caught and reported like any other error.
                    PomocnePDF.PDF.Drukuj(sTwPlikPdf, Properties.Settings.Default.DomyslnaDrukarkaEtykiet.ToPrinterSettings());
                    b = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "WydrukEtykiety");
            }
            return b;
        }
        static List<byte[]> DajEtykiety(string sConStr, int id_przesylki)
        {
            List<byte[]> _Etykiety = new List<byte[]>();
            // The int id is formatted directly into the SQL text. With no ORDER BY, labels come
            // back in whatever order the server returns them.
            string qs = string.Format("SELECT Lp, Etykieta, NrMonitorowania FROM [dbo].[__UPS_Paczki] WHERE id_przesylki={0}", id_przesylki);

            using (var cn = new SqlConnection(sConStr))
            {
                // A newly created connection is always Closed, so Open runs every time.
                if (cn.State.ToString() == "Closed")
                {
                    cn.Open();
                }
                using (var cmSql = new SqlCommand(qs, cn))
                {
                    using (var rdSql = cmSql.ExecuteReader())
                    {
                        if (rdSql.HasRows)
                        {
                            while (rdSql.Read())
                            {
                                // Only the Etykieta column is read, and the cast expects binary
                                // data. A NULL label would throw InvalidCastException, which the
                                // public callers catch.
                                _Etykiety.Add((byte[])rdSql["Etykieta"]);
                            }
                        }
                    }
                }
            }
            return _Etykiety;
        }
        static string UtworzPdfZGIF(List<byte[]> _Etykiety, bool bCzyObracac = false)
        {
            // A GUID in the name gives each call its own file in the temp folder. The file is not
            // deleted here, because its path is what the caller opens or prints.
            string sTwPlikPdf = Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
            iTextSharp.text.Document document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(288f, 144f), 40, 40, 40, 40);
            // This replaces the 288 x 144 point size set above before Open, so every page is A4
            // landscape (842 x 595 points) with 40-point margins.
            document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
            using (FileStream fsPdf = new FileStream(sTwPlikPdf, System.IO.FileMode.OpenOrCreate))
            {
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, fsPdf);
                document.Open();

                for (int i = 0; i < _Etykiety.Count; i++)
                {
                    iTextSharp.text.Image imgGIF = iTextSharp.text.Image.GetInstance(_Etykiety[i]);
                    // Each label is turned a quarter turn and scaled to fit the full page width
                    // and height while keeping its aspect ratio.
                    imgGIF.RotationDegrees = -90;
                    imgGIF.SetDpi(600, 600);
                    imgGIF.ScaleToFit(document.PageSize.Width, document.PageSize.Height);
                    document.Add(imgGIF);
                }

                // Close must run before the FileStream is disposed so that the PDF is completely
                // written to disk.
                document.Close();
            }

            return sTwPlikPdf;
        }

        /// <summary>
        /// Inserts one link row and returns true only if ExecuteNonQuery finishes; any error is
        /// swallowed and gives false.
        /// </summary>
        public static bool ZapiszPowiazanie(string sConStr, int id_przesylki, int id_kh, int id_dok)
        {
            bool b = false;
            try
            {
                using (var cn = new SqlConnection(sConStr))
                {
                    if (cn.State.ToString() == "Closed")
                    {
                        cn.Open();
                    }
                    using (var ccSQL = new SqlCommand())
                    {
                        ccSQL.CommandType = System.Data.CommandType.Text;
                        ccSQL.Connection = cn;
                        ccSQL.CommandText = "INSERT INTO [__UPS_Przesylki_Powiazania](id_przesylki, id_kh, id_dokumentu) VALUES(@P1, @P2, @P3)";

                        SqlParameter P1 = new SqlParameter("@P1", SqlDbType.Int);
                        P1.Direction = ParameterDirection.Input;
                        P1.Value = id_przesylki;
                        ccSQL.Parameters.Add(P1);
                        SqlParameter P2 = new SqlParameter("@P2", SqlDbType.Int);
                        P2.Direction = ParameterDirection.Input;
                        P2.Value = id_kh;
                        ccSQL.Parameters.Add(P2);
                        SqlParameter P3 = new SqlParameter("@P3", SqlDbType.Int);
                        P3.Direction = ParameterDirection.Input;
                        P3.Value = id_dok;
                        ccSQL.Parameters.Add(P3);

                        ccSQL.ExecuteNonQuery();
                        b = true;
                    }
                }
            }
            catch
            {

            }
            return b;
        }
        /// <summary>
        /// Returns Kod for an exact Nazwa match. If several rows match, ExecuteScalar takes the
        /// first. No row, a NULL value or any error yields an empty string.
        /// </summary>
        public static string DajKodKrajuDla(string sConStr, string sNazwa)
        {
            string s = "";
            try
            {
                using (var cn = new SqlConnection(sConStr))
                {
                    if (cn.State.ToString() == "Closed")
                    {
                        cn.Open();
                    }
                    using (var ccSQL = new SqlCommand("SELECT Kod FROM vKraje WHERE Nazwa = @Nazwa", cn))
                    {
                        // A null name is sent as an empty string instead of a null parameter
                        // value.
                        ccSQL.Parameters.AddWithValue("@Nazwa", (object)sNazwa ?? "");
                        object o = ccSQL.ExecuteScalar();
                        s = (o == null || o == DBNull.Value) ? "" : o.ToString();
                    }
                }
            }
            catch (Exception)
            { }
            return s;
        }
    }
}
