/*
 * Opens the online support home page through the shell's default handler, triggered from the menu
 * item or an optional toolbar button. Launch failures are swallowed. Close detaches the button
 * handler after closing the base command.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{

	public class ShowOnlineHelpCommand : MenuCommand
    {
		ToolStripButton _button;
		Control _parent;


		public ShowOnlineHelpCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button)
			: base(item)
		{
			// Enabled once at construction, independent of workspace state.
			this.Enabled = true;
		    _button = button;
			_parent = parent;

            if (_button != null)
    		{
			    _button.Click += new EventHandler(_button_Click);
            }  
		}

        void _button_Click(object sender, EventArgs e)
        {
            this.Execute(Manager.Workspace);
        }

       
        protected override void Execute(IWorkspace workspace)
		{
            try
            {
                // The shell picks the program registered for the address's scheme; any exception
                // is ignored below.
                Process.Start("http://support.vendor.example/home");
            }
            catch
            {
            }
 		}

        public override void Close()
        {
            base.Close();
            if (_button != null)
            {
                _button.Click -= new EventHandler(_button_Click);
            }
        }
	}
}
