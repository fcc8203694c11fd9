using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders.Models;

namespace Lorvitor.LocalSettingsProviders
{
    /// <summary>
    /// A workspace layout with its stored sheets, as handed between databases by WorkspaceLayoutLocalSettingsProvider.
    /// Written from its callers: only the members they use. A perspective read
    /// from a database (WorkspacePerspectiveDb) brings its sheets blob along.
    /// </summary>
    public class WorkspacePerspectiveDTO
    {
        public WorkspacePerspectiveDTO(WorkspacePerspective perspective)
        {
            Perspective = perspective;
            SheetsBlob = (perspective as WorkspacePerspectiveDb)?.SheetsBlob;
        }

        public WorkspacePerspective Perspective { get; set; }

        public byte[] SheetsBlob { get; set; }
    }
}
