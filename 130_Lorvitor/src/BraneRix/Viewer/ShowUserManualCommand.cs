/*
 * Opens the software manual PDF for the current UI language from the menu item, and opens help
 * from an optional toolbar label. The manual's file name is built from the two-letter culture
 * prefix and falls back to english for unlisted languages. A missing file, or a failure to start
 * it, leaves the command silent. The label click goes through ShowActiveHelp, which reads a help
 * ID from the active sheet before calling the help utility with the parent control.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Core;
using BraneRix.Viewer.Dialogs;
using BraneRix.Viewer.Resources;

    namespace BraneRix.Viewer
    {
	    /// <summary>
	    /// Implements a command that opens the user manual and the help.
	    /// </summary>
	    public class ShowUserManualCommand : MenuCommand
	    {
		    private ToolStripLabel _button;
            private Control _parent;
            /// <summary>
            /// Kept from construction for the label's help path, which runs outside Execute and so
            /// has no workspace argument.
            /// </summary>
            private IWorkspace _workspace;

		    /// <summary>
		    /// Initializes a new instance of the command class.
		    /// </summary>
		    public ShowUserManualCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripLabel button) :
			    base(item)
		    {
			    Enabled = true;
			    _button = button;
                _workspace = workspace;
                _parent = parent;

			    if (_button != null)
			    {
				    _button.Click +=new EventHandler(_button_Click);
			    }
		    }

		    private void _button_Click(object sender, EventArgs e)
		    {
                ShowActiveHelp();
		    }

		    protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		    {
                // Example: the culture name "de-CH" gives "de", so the file is "Software
                // Manual.german.pdf" under the application path; "pt-BR" gives "pt", which is not
                // listed, so english is used.
                string langpostfix = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0, 2);
                string language = "english";
                if (langpostfix == "de") language = "german";
                if (langpostfix == "it") language = "italian";
                if (langpostfix == "es") language = "spanish";
                if (langpostfix == "fr") language = "french";
                if (langpostfix == "zh") language = "chinese";

                string filename = Path.Combine(PathInfo.ApplicationPath, "Software Manual." + language + ".pdf");
                if (File.Exists(filename))
                {
                    try
                    {
                        // Any exception from starting the process is swallowed, so a file that
                        // cannot be opened produces no message.
                        Process.Start(filename);
                    }
                    catch { }
                }
		        return System.Threading.Tasks.Task.CompletedTask;
		    }

            void ShowActiveHelp()
            {
                int helpID = 0;

                if (_workspace != null && _workspace.ActiveSheet != null)
                {
                    // A sheet that does not implement the task pane actions interface leaves the
                    // help ID at zero.
                    helpID = (_workspace.ActiveSheet as Lorvitor.ComponentModel.UI.ITaskPaneActions)?.HelpID ?? 0;
                }
                ShowHelp(helpID);
            }

            void ShowHelp(int helpID)
            {
                if (helpID > 0)
                {
                    AppUtilities.ShowHelp(_parent);
                }
                else
                {
                    AppUtilities.ShowHelp(_parent);
                }
            }

		    public override void Close()
		    {
			    base.Close();
			    if (_button != null)
			    {
				    _button.Click -=new EventHandler(_button_Click);
			    }
		    }
	    }
    }
