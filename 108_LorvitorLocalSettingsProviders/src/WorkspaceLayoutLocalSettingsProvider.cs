using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
    /// <summary>
    /// Reads and writes workspace layouts (their WS4Perspective rows, see WorkspacePerspectiveDb) in a settings database
    /// other than the application's own: used by the upgrader and the layout import/export. Written for this
    /// build from those callers, like the other providers' ...FromExternal / ...ToExternal pairs here.
    /// </summary>
    public static class WorkspaceLayoutLocalSettingsProvider
    {
        public static IList<WorkspacePerspectiveDTO> GetPerspectivesFromExternal(IData database)
        {
            if (database == null)
            {
                return new List<WorkspacePerspectiveDTO>();
            }
            return database.All<WorkspacePerspectiveDb>().ConvertTo<WorkspacePerspectiveDb>()
                .Select(p => new WorkspacePerspectiveDTO(p)).ToList();
        }

        public static void SavePerspectivesToExternal(IData database, IList<WorkspacePerspectiveDTO> perspectives)
        {
            database.Write(perspectives.Select(p => (IDbSerializable)new WorkspacePerspectiveDb(p.Perspective, p.SheetsBlob)));
        }
    }
}
