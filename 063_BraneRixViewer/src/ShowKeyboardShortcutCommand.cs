/*
 * Opens a keyboard navigation PDF from the application folder with the shell's default handler,
 * triggered from the menu item or an optional toolbar button. The command is enabled at
 * construction. The button handler is added only when a button is given, and Close removes it
 * after closing the base command.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using BraneRix.ComponentModel;
using System.Resources;
using System.Threading;
using System.IO;

namespace BraneRix.Viewer
{
	public class ShowKeyboardShortcutCommand : MenuCommand
    {
		ToolStripButton _button;
		Control _parent;
		IWorkspace _workspace;

		public ShowKeyboardShortcutCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button)
			: base(item)
		{
			// Enabled is set once here rather than being recomputed from workspace state.
			this.Enabled = true;
		    _button = button;
            _workspace = workspace;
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
            string language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0,2);


            string fileName = Path.Combine(PathInfo.ApplicationPath, "Keyboard Navigation.pdf");

            // A missing file makes the command do nothing, without any message.
            if (File.Exists(fileName))
            {
                // Any exception from Process.Start, for example when no program is associated with
                // PDF files, is caught and ignored.
                try
                {
                    Process.Start(fileName);
                }
                catch
                {
                }
            }
 		}

        public override void Close()
        {
            base.Close();
            // Mirrors the constructor: no button, no handler to remove.
            if (_button != null)
            {
                _button.Click -= new EventHandler(_button_Click);
            }
        }
	}
}
