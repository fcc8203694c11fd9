/*
 * Opens the keyboard mapper dialog, initialized with the workspace window. When the user accepts
 * with OK, it saves the application's marker types into the application data store. The command is
 * always enabled.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using BraneRix.DataEngine;
using BraneRix.Viewer.Dialogs;
using BraneRix.Viewer;
using ViewerConstants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.Viewer
{
	public class ShowKeyboardmapperCommand : MenuCommand
	{
        WorkspaceWindow _workspaceWindow;

        public ShowKeyboardmapperCommand(System.Windows.Forms.ToolStripMenuItem item, WorkspaceWindow w) : base(item) 
        {
            _workspaceWindow = w;
        }

		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true; 
		}


        protected override void Execute(IWorkspace workspace)
        {
            using (KeyboardMapper dlg = new KeyboardMapper())
            {
                dlg.Initialize(_workspaceWindow);
                // Only OK triggers the save, and MarkerTypes must implement IPersistData or the
                // cast throws. The using block disposes the dialog in every case.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ((IPersistData)workspace.Application.MarkerTypes).Save(workspace.Application.Data);
                }
            }
        }
	}
}
