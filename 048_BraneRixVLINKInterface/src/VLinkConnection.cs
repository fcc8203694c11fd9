/*
 * Defines the data source used to reach the schedule database: test it, list its tables, open a
 * reader on a table and close that reader. CreateConnection chooses the implementation from the
 * settings' connection type.
 */
using Lorvitor.ApplicationModel;
using System.Data.Common;

namespace BraneRix.VLINKInterface
{
    abstract class VLinkConnection
    {
        public abstract bool TestConnection(string table);
        public abstract string[] GetTables();
        public abstract DbDataReader GetDataReader(string table);
        public abstract void CloseDataReader(DbDataReader reader);

        internal static VLinkConnection CreateConnection(VLinkSettings _settings)
        {
            // For dBase, the OLE DB variant is used on a 64-bit OS and the other one otherwise.
            // Both get the database location.
            if(_settings.Connection == VLinkSettings.ConnectionType.dBase_Connection)
            {
                if (AppUtilities.Is64BitOS)
                    return new VLinkdBase64Connection (_settings.DatabaseLocation);
                else
                    return new VLinkdBaseConnection(_settings.DatabaseLocation);
            }
            // For ODBC, the database location is passed as the whole connection string.
            if(_settings.Connection == VLinkSettings.ConnectionType.ODBC_Connection)
                return new VLinkODBCConnection(_settings.DatabaseLocation);

            // Any other connection type yields null, so callers must check the result.
            return null;
        }
    }
}
