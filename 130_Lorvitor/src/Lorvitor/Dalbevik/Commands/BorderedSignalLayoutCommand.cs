/*
 * Toggles the bordered layout of the active signal sheet. After the toggle, the signals are
 * re-arranged when the sheet is bordered or auto-arranging, the sheet control is repainted and the
 * workspace status is refreshed. The command is enabled, and its check mark follows the sheet,
 * only when a workspace is loaded and a signal sheet is active.
 */
using System.Windows.Forms;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms.Controls;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class BorderedSignalLayoutCommand : SignalSheetPropertiesCommand
    {
        public BorderedSignalLayoutCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                return Task.CompletedTask;
            }

            sheet.IsBordered = !sheet.IsBordered;

            // Turning the border off on a sheet that is not auto-arranging leaves the signals
            // where they are; in every other case they are re-laid out.
            if (sheet.IsBordered || sheet.AutoArrangeSignals)
            {
                sheet.SignalCanvas.ArrangeSignals();
            }

            // The repaint and the status update run after every toggle, including when no
            // re-arrangement happened.
            sheet.Control.Refresh();
            sheet.Workspace.UpdateStatus();

            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.IsLoaded)
            {
                ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
                if (sheet != null)
                {
                    Enabled = true;
                    Checked = sheet.IsBordered;
                    return;
                }
            }

            // Reached when no workspace is loaded or no sheet is active; Checked keeps its
            // previous value.
            Enabled = false;
        }
    }
}
