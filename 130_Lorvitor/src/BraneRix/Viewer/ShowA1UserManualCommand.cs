/*
 * Opens the device manual PDF, in the language of the current UI culture, from the application
 * folder. It can be reached through the menu item or an optional toolbar button. Execute maps the
 * first two letters of the culture name to a language word, falling back to English. It passes the
 * file to Process.Start only if the file exists.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
using BraneRix.Common.Helpers;
using System.Threading;

namespace BraneRix.Viewer
{
	public class ShowA1UserManualCommand : MenuCommand
	{
        private ToolStripButton _button;
		
		private Control _parent;
		private IWorkspace _workspace;

		public ShowA1UserManualCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button) : base(item)
		{
			this.Enabled = true;
			_button = button;
			_workspace = workspace;
			_parent = parent;

			item.Text = Strings.ShowA1DeviceManual;

			// The button is optional; its click runs the same Execute with Manager.Workspace.
			if(_button != null) _button.Click += new EventHandler(_button_Click);
		}

        private void _button_Click(object sender, EventArgs e)
        {
            Execute(Manager.Workspace);
        }

		protected override void Execute(IWorkspace workspace)
		{
			// The culture name "de-AT" lowercases to "de-at" and gives "de", which selects the
			// German manual. Cultures not listed below keep "english".
			string threeLetterLanguageName = Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0, 2);
			string languageName = "english";

			switch (threeLetterLanguageName)
			{
				case "de":
					{
						languageName = "german";
						break;
					}
				case "it":
					{
						languageName = "italian";
						break;
					}
				case "es":
					{
						languageName = "spanish";
						break;
					}
				case "fr":
					{
						languageName = "french";
						break;
					}
                case "zh":
                    {
                        languageName = "chinese";
                        break;
                    }
			}

			// German, for example, gives "A1 Device Manual.german.pdf" under
			// PathInfo.ApplicationPath. A missing file does nothing, and an exception from
			// starting the file is swallowed.
			string path = Path.Combine(PathInfo.ApplicationPath, "A1 Device Manual." + languageName + ".pdf");
			if (File.Exists(path))
			{
				try
				{
					System.Diagnostics.Process.Start(path);
				}
				catch
				{
					//ignored
				}
			}
		}

		public override void Close()
		{
			base.Close();
			// The handler was only attached when a button was given, so it is removed under the
			// same condition.
			if (_button != null)
			{
				_button.Click -= new EventHandler(_button_Click);
            }
		}
	}
}
