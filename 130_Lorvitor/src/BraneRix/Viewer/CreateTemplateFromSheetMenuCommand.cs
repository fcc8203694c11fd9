using System.Windows.Forms;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Implements a command that creates a template from the active sheet.
    /// </summary>
    public class CreateTemplateFromSheetMenuCommand : MenuCommand
    {
        /// <summary>
        /// Initializes a new instance of the command class.
        /// </summary>
        /// <param name="menuItem"></param>
        public CreateTemplateFromSheetMenuCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }


        protected override void Execute(IWorkspace workspace)
        {
            try
            {
                // Only template sheets can produce a template. Any exception while adding one is
                // shown to the user in an error message.
                if (workspace.ActiveSheet is ITemplateSheet)
                {
                    ((ITemplateSheet)workspace.ActiveSheet).AddTemplateFromSheet();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // The item is enabled only for a template sheet, and only once a recording is loaded.
            if (workspace.ActiveSheet is ITemplateSheet)
            {
                Enabled = workspace.IsLoaded;
            }
            else
            {
                Enabled = false;
            }
        }
    }
}
