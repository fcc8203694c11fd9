/*
 * Shows help pages in an embedded WebBrowser. The designer code configures that browser with drop
 * and its context menu turned off, and applies layout from resources. NavigateTo hands a path on
 * to the browser.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    internal class TaskHelpControl : UserControl
    {
        /// <summary>
        /// Created in InitializeComponent, so it exists once the constructor has run.
        /// </summary>
        private WebBrowser _webBrowser;
        private Container components = null;

        public TaskHelpControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Public Methods
        /// <summary>
        /// A null or empty path is ignored, and the browser keeps showing its current page.
        /// </summary>
        public void NavigateTo(string path)
        {
            if (path != null && path != String.Empty)
            {
                _webBrowser.Navigate(path);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskHelpControl));
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // _webBrowser
            // 
            this._webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this._webBrowser, "_webBrowser");
            this._webBrowser.IsWebBrowserContextMenuEnabled = false;
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this.Controls.Add(this._webBrowser);
            // 
            // TaskHelpControl
            // 
            this.Name = "TaskHelpControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        #endregion Component Designer generated code
    }
}
