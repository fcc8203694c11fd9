/*
 * Shows the export dialog of the active sheet, and is enabled only when that sheet is printable
 * and reports that it can export.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    /// <summary>
	/// Command to export the active sheet.
	/// </summary>
	public class ExportSheetCommand : MenuCommand
    {
		public ExportSheetCommand(ToolStripMenuItem menuItem)
          : base(menuItem)
      {
		}

		/// <summary>
		/// Casts without checking; UpdateUI enables the command only for a printable sheet that can
		/// export.
		/// </summary>
		protected override Task Execute(IWorkspace workspace)
		{
			((IPrintableSheet)workspace.ActiveSheet).ShowExportDialog();

			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
            Enabled = workspace.ActiveSheet is IPrintableSheet sheet && sheet.CanExport;
		}
	}
}
