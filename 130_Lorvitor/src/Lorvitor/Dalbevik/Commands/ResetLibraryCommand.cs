/*
 * Menu command that, after a Yes/No confirmation, deletes the recording library index; it is
 * always visible but enabled only in the production cloud mode.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;
using Lorvitor.Dalbevik.Resources;
using Lorvitor.SystemUI;

namespace Lorvitor.Dalbevik.Commands
{
    /// <summary>
    /// reset command for the library
    /// </summary>
    public class ResetLibraryCommand : MenuCommand
    {
        public ResetLibraryCommand(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Visible = true;
            Enabled = Constants.Settings.CloudMode == Mode.CloudMode.PROD;

            // Also toggles the separator two entries below this item, showing it only while no
            // workspace is loaded; for example, an item at index 3 controls the entry at index 5,
            // and nothing changes if that entry is not a separator.
            var idx = _menuItem.Owner.Items.IndexOf(_menuItem);
            if (_menuItem.Owner.Items[idx + 2] is ToolStripSeparator)
            {
                ((ToolStripSeparator) _menuItem.Owner.Items[idx + 2]).Visible = !workspace.IsLoaded;
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            if (MessageBoxEx.Show(Strings.AreYouSureYouWantToResetStudyLibrary, Strings.ResetStudyLibrary, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                workspace.Application.RecordingIndexer.LibraryManager.DeleteIndex();
            }
            return Task.CompletedTask;
        }
    }
}
