/*
 * Returns the package-type table __UPS_TypyOpakowania as a DataTable, with its columns renamed to
 * Polish display headings.
 */
using System.Data;

namespace i_KurierUPS
{
    class DB_UPS_Opakowania
    {
        public DataTable DajOpakowania(string sConStr)
        {
            return Pomocne.Pomocne.Result("SELECT id, [Value] AS [Wartość], [Description] AS [Nazwa], [Active] AS [Aktywny] FROM [dbo].[__UPS_TypyOpakowania]", null, sConStr);
        }
    }
}
