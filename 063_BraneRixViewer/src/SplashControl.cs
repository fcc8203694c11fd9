/*
 * A splash screen control that shows a logo centered over a gradient background and reports plugin
 * loading progress in a label. The constructor subscribes to the application's plugin-loaded and
 * scan-complete events, builds the child controls, validates the license and puts the logo inside
 * the logo panel. Each loaded plugin rewrites the label, and scan completion unsubscribes both
 * handlers and shows a plain loading message. OnLayout keeps the logo panel centered, and
 * OnPaintBackground draws the gradient and an outline at the panel's bounds.
 */
namespace BraneRix.Viewer
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Lorvitor.ApplicationModel;
    using System.Resources;
    using BraneRix.Licensing;
    using BraneRix.Viewer.Resources;
    using BraneRix.CommonStrings;

    /// <summary>
    /// LicenseManager.Validate in the constructor asks this provider for a license and throws
    /// LicenseException when none is granted, so construction fails.
    /// </summary>
    [LicenseProvider(typeof(BraneRix.Licensing.BasicLicenseProvider))]
    public class SplashControl : System.Windows.Forms.UserControl
    {
        private License _license;
        private Lorvitor.ApplicationModel.IApplication _application;
        private Panel _logoControlPanel;
        private Label _pluginLoadingLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of <see cref="SplashControl"/>. 
        /// </summary>
        public SplashControl(IApplication application)
            : base()
        {
            // InitializeComponent runs later and assigns Font-based scaling, which replaces these
            // two values.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            _application = application;
            // Both subscriptions are undone in PluginsScanComplete; new delegates to the same
            // method on the same instance compare equal, so the removal finds them.
            _application.PluginLoaded += new PluginLoadedEventHandler(OnApplicationPluginLoaded);
            _application.Plugins.ScanComplete += new EventHandler(PluginsScanComplete);

            InitializeComponent();
            // The license is kept in a field so Dispose can release it.
            _license = LicenseManager.Validate(typeof(SplashControl), this);

            UserControl logoControl = null;

            logoControl = new EVRALIXLogoControl();

            logoControl.BackColor = Color.White;
            
            if (logoControl != null)
            {
                // The panel takes the logo's size and the logo fills it, so OnLayout centers the
                // logo itself.
                _logoControlPanel.Size = logoControl.Size;
                logoControl.Dock = DockStyle.Fill;
                _logoControlPanel.Controls.Add(logoControl);
            }
        }

        /// <summary>
        /// Plugins the scan complete.
        /// </summary>
        private void PluginsScanComplete(object sender, EventArgs e)
        {
            // After the scan the label stops following individual plugins and keeps the generic
            // text set below.
            _application.PluginLoaded -= new PluginLoadedEventHandler(OnApplicationPluginLoaded);
            _application.Plugins.ScanComplete -= new EventHandler(PluginsScanComplete);
            // The label shows the Loading string followed by three dots.
            _pluginLoadingLabel.Text = BraneRix.CommonStrings.Strings.Loading + "...";
            Application.DoEvents();            
        }

        /// <summary>
        /// Called when [application plugin loaded].
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        private void OnApplicationPluginLoaded(string plugin)
        {
            // The label shows the Loading string, a colon and the plugin name. DoEvents processes
            // pending window messages so the new text is painted at once.
            _pluginLoadingLabel.Text = BraneRix.CommonStrings.Strings.Loading + ": " + plugin;
            Application.DoEvents();
        }

        /// <summary>
        /// Paints the gradient background and the border around the logo.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Draw background
            Rectangle rect = this.ClientRectangle;
            // Fills the whole client area with a horizontal gradient between two close grey-blue
            // shades.
            using (LinearGradientBrush b = new LinearGradientBrush(rect, Color.FromArgb(144, 153, 174),Color.FromArgb(140, 150, 170), 180f))
            {
                e.Graphics.FillRectangle(b, rect);
            }
            

            // Draw border around SS
            Rectangle drawRect = _logoControlPanel.Bounds;
            // The outline uses the panel's bounds in this control's coordinates, so it follows the
            // panel wherever OnLayout places it.
            e.Graphics.DrawRectangle(System.Drawing.Pens.WhiteSmoke, drawRect);
        }

        /// <summary>
        /// Hides the logo.
        /// </summary>
        public void HideLogo()
        {
            // OnPaintBackground does not check Visible, so the outline is still drawn at the
            // hidden panel's bounds.
            _logoControlPanel.Visible = false;
        }

        /// <summary>
        /// Handles the LinkClicked event of the linkLabel1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Layout"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.LayoutEventArgs"/> that contains the event data.</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Guards against a layout pass raised before InitializeComponent has created the
            // panel.
            if(_logoControlPanel != null)
            {
                // Integer division centers the panel; with the designer size 712x486 and a 200x100
                // panel the location is (356-100, 243-50) = (256, 193).
                _logoControlPanel.Location = new Point((this.Width / 2) - (_logoControlPanel.Width / 2), (this.Height / 2) - (_logoControlPanel.Height / 2));
            }           
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed resources are released only on an explicit dispose; nulling the license
            // makes a second Dispose skip it.
            if ( disposing )
            {
                if (_license != null)
                {
                    _license.Dispose();
                    _license = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._logoControlPanel = new System.Windows.Forms.Panel();
            this._pluginLoadingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _logoControlPanel
            // 
            this._logoControlPanel.Location = new System.Drawing.Point(221, 144);
            this._logoControlPanel.Name = "_logoControlPanel";
            this._logoControlPanel.Size = new System.Drawing.Size(200, 100);
            this._logoControlPanel.TabIndex = 0;
            // 
            // _pluginLoadingLabel
            // 
            this._pluginLoadingLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._pluginLoadingLabel.AutoSize = true;
            this._pluginLoadingLabel.BackColor = System.Drawing.Color.Transparent;
            this._pluginLoadingLabel.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._pluginLoadingLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this._pluginLoadingLabel.Location = new System.Drawing.Point(12, 451);
            this._pluginLoadingLabel.Name = "_pluginLoadingLabel";
            this._pluginLoadingLabel.Size = new System.Drawing.Size(0, 23);
            this._pluginLoadingLabel.TabIndex = 0;
            // 
            // SplashControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this._pluginLoadingLabel);
            this.Controls.Add(this._logoControlPanel);
            this.DoubleBuffered = true;
            this.Name = "SplashControl";
            this.Size = new System.Drawing.Size(712, 486);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
