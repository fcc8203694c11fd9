using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;
using BraneRix.Viewer;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements a command that shows the Tool options dialog.
	/// </summary>
	public class ToolsOptionsCommand : MenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		/// <param name="menuItem"></param>
		public ToolsOptionsCommand(ToolStripMenuItem menuItem) :
			base(menuItem) 
		{
			// The menu text is replaced with the shared "Settings" string, whatever the designer
			// text was.
			menuItem.Text = BraneRix.CommonStrings.Strings.Settings;
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
            Enabled = true;
			
		}
		protected override void Execute(IWorkspace workspace)
		{
            if (workspace != null)
            {
                workspace.Dialogs.Show(DialogID.Settings);
            }
        }
	}
}
