/*
 * Opens the vendor's support web page when the menu item or the optional toolbar button is used.
 * Any failure to launch it is swallowed, and Execute returns a completed task. Close detaches the
 * button handler when one was attached.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using System.Resources;

namespace BraneRix.Viewer
{
    public class ShowOnlineHelpCommand : MenuCommand
    {
		private ToolStripButton _button;
		private System.Windows.Forms.Control _parent;
	
		public ShowOnlineHelpCommand(IWorkspace workspace, System.Windows.Forms.Control parent, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
			Enabled = true;
			_button = button;
			_parent = parent;
			// With no button, only the menu item triggers the command.
			if (_button != null)
			{
				_button.Click += _button_Click;
			}
        }

		private void _button_Click(object sender, EventArgs e)
		{
			Execute(Manager.Workspace);
		}



		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
			try
			{
				Process.Start("http://support.vendor.example");
			}
			catch
			{

			}
			return System.Threading.Tasks.Task.CompletedTask;
		}
		public override void Close()
        {
			base.Close();
			if (_button != null)
			{
				_button.Click -= _button_Click;
			}
        }
    }
}
