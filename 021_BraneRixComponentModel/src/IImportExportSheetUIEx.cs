#region Namespaces

using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// UI extensions for exporting and importing strings
    /// </summary>
    public interface IImportExportSheetUIEx
    {
        /// <summary>
        /// Returns the imported sheet content, or nothing when the user cancels.
        /// </summary>
        void ExportSheet(IReportDescription report);
        string ImportSheetFromFileSystem(IApplication application);
    }
}
