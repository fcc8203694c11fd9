/*
 * Opens a PDF device manual in the user's interface language, from the menu item or from an
 * optional toolbar button. The file name is built from the first two letters of the current UI
 * culture's name and looked up in the application folder. When the file exists, it is passed to
 * Process.Start. Close detaches the button handler after the base class has closed.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.IO;
using System.Drawing.Printing;
using System.Diagnostics;
using BraneRix.UI.Forms;
using System.Threading;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer
{
    public class ShowT3UserManualCommand : MenuCommand
    {
        private ToolStripButton _button = null;
        private Control _parent = null;
        private IWorkspace _workspace = null;

        public ShowT3UserManualCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
            Enabled = true;
            _button = button;
            _workspace = workspace;
            _parent = parent;
            // The button may be null, in which case only the menu item triggers the command; Close
            // checks for null in the same way.
            if (_button != null)
            {
                _button.Click += new EventHandler(this._button_Click);
            }
        }

        private void _button_Click(Object sender, EventArgs e)
        {
            this.Execute(Manager.Workspace);
        }

        protected override void Execute(IWorkspace workspace)
        {
            // The culture name is lowercased and cut to its first two letters, for example "de-DE"
            // becomes "de", which selects "german".
            string culture = Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0,2);
            String language = "english";
            if (culture == "de")
            {
                language = "german";
            }
            // The checks are independent ifs, but at most one prefix can match, so the last match
            // is the only one. Any prefix not listed, such as "ja", keeps "english".
            if (culture == "it")
            {
                language = "italian";
            }
            if (culture == "es")
            {
                language = "spanish";
            }
            if (culture == "fr")
            {
                language = "french";
            }
            if (culture == "zh")
            {
                language = "chinese";
            }
            // For "fr-CA", this yields the application path combined with "T3 Device
            // Manual.french.pdf".
            string filePath = Path.Combine(PathInfo.ApplicationPath, "T3 Device Manual." + language + ".pdf");
            // If the file is missing, nothing happens, and any exception from Process.Start is
            // caught and ignored, so a failure gives no feedback.
            if (File.Exists(filePath))
            {
                try
                {
                    System.Diagnostics.Process.Start(filePath);
                }
                catch
                {

                }
            }
        }

        public override void Close()
        {
            base.Close();
            if (_button != null)
            {
                _button.Click -= new EventHandler(this._button_Click);
            }
        }
    }
}
