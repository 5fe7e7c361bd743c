/*
 * Fetches the shipments within a date range through the stored procedure __UPS_DajPrzesylki and
 * wraps the result in a BindingSource for data-bound controls.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace i_KurierUPS
{
    class DB_UPS_Przesylki
    {
        /// <summary>
        /// Errors are not caught here, so connection or procedure failures reach the caller. The
        /// connection is closed before the BindingSource is returned, so the data has to be fully
        /// loaded by GetData.
        /// </summary>
        public BindingSource DajPrzesylki(DateTime dataOd, DateTime dataDo, string sConStr)
        {
            var bsLista = new BindingSource();
            using (var cn = new SqlConnection(sConStr))
                {
                if (cn.State.ToString() == "Closed")
                    {
                    cn.Open();
                }
                using (var ccSQL = new SqlCommand("__UPS_DajPrzesylki", cn))
                    {
                    ccSQL.Connection = cn;
                    ccSQL.CommandType = System.Data.CommandType.StoredProcedure;
                    ccSQL.Parameters.Add("DataOd", System.Data.SqlDbType.DateTime);
                    ccSQL.Parameters["DataOd"].Value = dataOd;

                    ccSQL.Parameters.Add("DataDo", System.Data.SqlDbType.DateTime);
                    ccSQL.Parameters["DataDo"].Value = dataDo;
                    bsLista.DataSource = Pomocne.Pomocne.GetData(ccSQL);
                }
            }
            return bsLista;
        }
    }
}
