/*
 * Opens a localized keyboard-navigation PDF from the application folder when the menu item or the
 * optional toolbar button is used. Execute maps the first two letters of the UI culture name to a
 * language word, builds the file name from it and falls back to English. A missing file means
 * nothing happens, launch errors are swallowed, and the returned task is already complete. Close
 * detaches the button handler.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using System.Resources;
using System.Threading;

namespace BraneRix.Viewer
{
    public class ShowKeyboardShortcutCommand : MenuCommand
    {
		private ToolStripButton _button;
		private System.Windows.Forms.Control _parent;
		private IWorkspace _workspace;


		public ShowKeyboardShortcutCommand(IWorkspace workspace, System.Windows.Forms.Control parent, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
			Enabled = true;
			_button = button;
			_workspace = workspace;
			_parent = parent;
			// The button is optional; with null, only the menu item triggers the command.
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
			// The culture name must have at least two characters, or Substring throws.
			string twoLetterISOLanguageName = Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0, 2);
			string fileName = "english";
			// For example, "de-DE" gives "de" and the file "Keyboard Navigation.german.pdf"; an
			// unlisted language such as "ja" keeps "english".
			if (twoLetterISOLanguageName == "de")
				fileName = "german";
			if (twoLetterISOLanguageName == "it")
				fileName = "italian";
			if (twoLetterISOLanguageName == "es")
				fileName = "spanish";
			if (twoLetterISOLanguageName == "fr")
				fileName = "french";
			if (twoLetterISOLanguageName == "zh")
				fileName = "chinese";
			string path = Path.Combine(PathInfo.ApplicationPath, "Keyboard Navigation." + fileName + ".pdf");
			if (File.Exists(path))
			{
				try
				{
					Process.Start(path);
				}
				catch
				{

				}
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
