/*
 * Opens the T3 device manual PDF matching the current UI culture, triggered from the menu item or
 * an optional toolbar button. The culture's two-letter prefix picks a language word for the file
 * name, with English for any code other than the four handled ones. A missing file or a failed
 * launch leaves the command silent.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using BraneRix.ComponentModel;
using System.Resources;
using System.Threading;

namespace BraneRix.Viewer
{
	public class ShowT3UserManualCommand : MenuCommand
    {
		ToolStripButton _button;
		Control _parent;
		IWorkspace _workspace;


		public ShowT3UserManualCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button)
			: base(item)
		{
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
            // Only the first two characters of the lower-cased culture name count, so "de-AT" and
            // "de-DE" both give "de".
            string language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0,2);
            string langName = "english";

            // Each check compares against a different code, so at most one matches. Example:
            // "fr-CA" gives "fr", so the name ends "Manual.french.pdf", while "pt-BR" keeps
            // "english".
            if (language == "de") { langName = "german"; }
            if (language == "it") { langName = "italian"; }
            if (language == "es") { langName = "spanish"; }
            if (language == "fr") { langName = "french"; }
        
            string fileName = System.IO.Path.Combine(PathInfo.ApplicationPath, "T3 Device Manual." + langName + ".pdf");


            // There is no fallback to the English file when the localized one is absent; nothing
            // opens.
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    // Launch errors, such as no PDF handler, are caught and ignored.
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
            if (_button != null)
            {
                _button.Click -= new EventHandler(_button_Click);
            }
        }
	}
}
