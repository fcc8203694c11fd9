/*
 * Adds a template built from the active sheet when that sheet implements ITemplateSheet, and shows
 * any exception's message in an error box with an empty caption. The command is enabled only when
 * a template-capable sheet is active in a loaded workspace.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using DataEngineConstants = BraneRix.DataEngine.DataEngineConstants;

namespace BraneRix.Viewer
{
    public class CreateTemplateFromSheetMenuCommand : MenuCommand
    {
        public CreateTemplateFromSheetMenuCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        // Continue adding the template
        protected override void Execute(IWorkspace workspace)
        {
            // Any failure while adding the template is shown to the user in an error
            // message.
            try
            {
                // Any other type of active sheet makes Execute do nothing, even if the command is
                // invoked.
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

        /// <summary>
        /// Example: an ITemplateSheet that is active while no workspace is loaded gives Enabled
        /// false, the same result as a sheet of another type.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.ActiveSheet is ITemplateSheet)
                Enabled = workspace.IsLoaded;
            else
                Enabled = false;
        }
    }
}
