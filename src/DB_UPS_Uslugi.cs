/*
 * Returns the service table __UPS_Uslugi as a DataTable, with its columns renamed to Polish
 * display headings.
 */
using System.Data;

namespace i_KurierUPS
{
    class DB_UPS_Uslugi
    {
        public DataTable DajUslugi(string sConStr)
        {
            return Pomocne.Pomocne.Result("SELECT id, [Value] AS [Wartość], [Description] AS [Nazwa], [Active] AS [Aktywny] FROM [dbo].[__UPS_Uslugi]", null, sConStr);
        }
    }
}
