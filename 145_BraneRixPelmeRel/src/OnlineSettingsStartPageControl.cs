using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Start page for online settings. It renders a single HTML block in a docked browser, with
    /// scroll bars off.
    /// </summary>
    public class OnlineSettingsStartPageControl : UserControl, IWorkspaceProvider   
    {
        private IContainer components;
        private WebBrowser webBrowser1;

        public OnlineSettingsStartPageControl()
        {
            InitializeComponent();
            // The settings text replaces %CONTENT% as raw HTML, so any markup in the resource
            // string is rendered rather than shown as text.
            webBrowser1.DocumentText = ElementStyle.Replace("%CONTENT%", Strings.ClinicalAdminDalbevikSettings);
        }

        public string SheetName
        {
            get { return "Online Settings Start Page"; }
        }

        public IWorkspace Workspace { get; set; }

        public void SetWorkspace(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        /// <summary>
        /// Template with one %CONTENT% placeholder. Replace substitutes every occurrence, so adding
        /// a second placeholder would repeat the content.
        /// </summary>
        private string ElementStyle => "<style> .outer-container { position : absolute; display: table; width: 100%; background: #fff; } .inner-container { display: table-cell; vertical-align: middle; text-align: center; } .centered-content { display: inline-block; text-align: left; background: #fff; padding : 50px; border : 3px solid #000; font-family: Arial, Helvetica, sans-serif; margin : 200 200 0 200; } </style> <body> <div class=outer-container> <div class=inner-container> <div class='centered-content'>%CONTENT%</div> </div> </div> </div> </body>";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            webBrowser1 = new WebBrowser();
            SuspendLayout();
            // 
            // webBrowser1
            // 
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Location = new System.Drawing.Point(0, 0);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.Size = new System.Drawing.Size(100, 100);
            webBrowser1.TabIndex = 3;
            // 
            // OnlineSettingsStartPageControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(webBrowser1);
            Name = "OnlineSettingsStartPageControl";
            Size = new System.Drawing.Size(100, 100);
            ResumeLayout(false);

        }
    }
}
