/*
 * Windows Forms dialog that shows a device's hardware identifier and its DC channel licensing
 * state, and sends a new license key to the device over the network. The constructor stores the
 * connection details, builds the controls, shows the license status and fills the read-only
 * identifier box. Typing a key enables the submit button. Each submit opens a new connection and
 * turns the returned code into an error beside a placeholder label. The dialog closes with OK only
 * when the device reports success.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using QuadeZo.QuadeZo.C1;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.Devices.AlsaVia.C1
{
    public class LorvitorC1SetLicenseDialog : DeviceManagementBaseDialog
    {
        private readonly string _c1Serial;
        private readonly Uri _c1Uri;
        private readonly String _c1Password; // password can be string or secure string, but secure string seems pointless here
        private readonly C1License _c1License;

        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button CancelBtn;
        private Button SetLicenseButton;
        private ErrorProvider ErrorProvider;
        private TextBox NewLicenseTextBox;
        private Label ErrorProviderPlaceHolder;
        private Button CopyButton;
        private LinkLabel _headerLabel;
        private TextBox HardwareIdentifierTextBox;
        private Label C1LicenseLabel;
        private Label HardwareIdentifierLabel;
        private PictureBox LorvitorC1LicensedImage;
        private Label DcLicensedLabel;

        #region Constructor / Initialization

        public LorvitorC1SetLicenseDialog(string c1Serial, Uri c1Uri, C1License c1License, String c1Password)
        {
            _c1Serial = c1Serial;
            _c1Uri = c1Uri;
            _c1License = c1License;
            _c1Password = c1Password;

            InitializeComponent();

            // This must run after InitializeComponent, because it writes to the image and label
            // created there.
            RefreshCurrentLicense();

            HardwareIdentifierTextBox.Text = c1Serial;

            // Make license URL clickable link
            _headerLabel.Links.Clear();
            // The link span is found in the resource-loaded header text, so it follows wherever
            // the host appears in the localized string. If the host is absent, no link or click
            // handler is added.
            var match = System.Text.RegularExpressions.Regex.Match(_headerLabel.Text, @"license\.vendor\.example");
            if (match.Success)
            {
                var link = new LinkLabel.Link(match.Index, match.Length);
                _headerLabel.Links.Add( link );
                _headerLabel.LinkClicked += OnHyperlinkClicked;
            }
        }

        #endregion

        private void RefreshCurrentLicense()
        {
            // A null license counts as unlicensed. Only FullAdc being true replaces the designer's
            // default Ok image with Ok again; every other case shows the warning.
            if (_c1License == null || !_c1License.FullAdc)
            {
                LorvitorC1LicensedImage.Image = Lorvitor.CommonImages.Images.Warning;
                DcLicensedLabel.Text = Lorvitor.CommonStrings.Strings.DCChannelsNotLicensed;
            }
            else
            {
                LorvitorC1LicensedImage.Image = Lorvitor.CommonImages.Images.Ok;
                DcLicensedLabel.Text = Lorvitor.CommonStrings.Strings.DCChannelsLicensed;
            }

            LorvitorC1LicensedImage.Visible = true;
            DcLicensedLabel.Visible = true;
        }

        private void SetLicenseButton_Click(object sender, EventArgs e)
        {
            // A new connection is built on every click from the values captured in the
            // constructor.
            var c1 = new C1NetworkCommunication(_c1Uri, _c1Serial, _c1Password);

            try
            {
                var result = c1.SetC1License(NewLicenseTextBox.Text);

                // Invalid argument or key maps to the activation-code message, and
                // device-not-found to its own message. Any code other than these and NO_ERROR is
                // reported as an incorrect password. On every error the dialog stays open for
                // another attempt.
                if (result == ReturnCode.INVALID_ARGUMENT || result == ReturnCode.INVALID_LICENSE_KEY)
                {
                    ErrorProvider.SetError(ErrorProviderPlaceHolder, Lorvitor.CommonStrings.Strings.InvalidActivationCode);
                }
                else if (result == ReturnCode.DEVICENOTFOUND)
                {
                    ErrorProvider.SetError(ErrorProviderPlaceHolder, Lorvitor.CommonStrings.Strings.LorvitorC1NotFound);
                }
                else if (result == ReturnCode.NO_ERROR)
                {
                    // Setting DialogResult on a modal form closes it.
                    ErrorProvider.Clear();
                    // Close dialog
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    ErrorProvider.SetError(ErrorProviderPlaceHolder, Lorvitor.CommonStrings.Strings.IncorrectPassword);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the connection or call are shown as their raw message instead of
                // being rethrown.
                ErrorProvider.SetError(ErrorProviderPlaceHolder, ex.Message);
                return;
            }
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            if (HardwareIdentifierTextBox.Text.HasContent())
            {
                Clipboard.SetText(HardwareIdentifierTextBox.Text);
            }
        }

        private void OnHyperlinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://license.vendor.example");
        }

		#region Control Event Handlers

        private void NewLicenseTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text enables submitting, including whitespace only.
            SetLicenseButton.Enabled = (NewLicenseTextBox.Text.Length > 0);
        }

        private void NewLicenseTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // enable Ctrl-A to select all text
            if (e.Control && e.KeyCode == Keys.A)
            {
                NewLicenseTextBox.SelectAll();
                // Marking the key handled stops further processing of Ctrl+A.
                e.Handled = true;
            }
        }

		#endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // This releases the ErrorProvider, which was registered in components.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1SetLicenseDialog));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.CancelBtn = new Button();
            this.SetLicenseButton = new Button();
            this.NewLicenseTextBox = new TextBox();
            this.ErrorProvider = new ErrorProvider(this.components);
            this.ErrorProviderPlaceHolder = new Label();
            this.CopyButton = new Button();
            this._headerLabel = new LinkLabel();
            this.HardwareIdentifierTextBox = new TextBox();
            this.HardwareIdentifierLabel = new Label();
            this.C1LicenseLabel = new Label();
            this.LorvitorC1LicensedImage = new PictureBox();
            this.DcLicensedLabel = new Label();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LorvitorC1LicensedImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.CancelBtn);
            this.flowLayoutPanel1.Controls.Add(this.SetLicenseButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // SetLicenseButton
            // 
            resources.ApplyResources(this.SetLicenseButton, "SetLicenseButton");
            this.SetLicenseButton.Name = "SetLicenseButton";
            this.SetLicenseButton.UseVisualStyleBackColor = true;
            this.SetLicenseButton.Click += new EventHandler(this.SetLicenseButton_Click);
            // 
            // NewLicenseTextBox
            // 
            resources.ApplyResources(this.NewLicenseTextBox, "NewLicenseTextBox");
            this.NewLicenseTextBox.Name = "NewLicenseTextBox";
            this.NewLicenseTextBox.TextChanged += new EventHandler(this.NewLicenseTextBox_TextChanged);
            this.NewLicenseTextBox.KeyDown += new KeyEventHandler(this.NewLicenseTextBox_KeyDown);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // ErrorProviderPlaceHolder
            // 
            resources.ApplyResources(this.ErrorProviderPlaceHolder, "ErrorProviderPlaceHolder");
            this.ErrorProviderPlaceHolder.Name = "ErrorProviderPlaceHolder";
            // 
            // CopyButton
            // 
            resources.ApplyResources(this.CopyButton, "CopyButton");
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.UseVisualStyleBackColor = true;
            this.CopyButton.Click += new EventHandler(this.CopyButton_Click);
            // 
            // _headerLabel
            // 
            this._headerLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._headerLabel, "_headerLabel");
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.TabStop = true;
            // 
            // HardwareIdentifierTextBox
            // 
            resources.ApplyResources(this.HardwareIdentifierTextBox, "HardwareIdentifierTextBox");
            this.HardwareIdentifierTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.HardwareIdentifierTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.HardwareIdentifierTextBox.Name = "HardwareIdentifierTextBox";
            this.HardwareIdentifierTextBox.ReadOnly = true;
            // 
            // HardwareIdentifierLabel
            // 
            resources.ApplyResources(this.HardwareIdentifierLabel, "HardwareIdentifierLabel");
            this.HardwareIdentifierLabel.Name = "HardwareIdentifierLabel";
            // 
            // C1LicenseLabel
            // 
            resources.ApplyResources(this.C1LicenseLabel, "C1LicenseLabel");
            this.C1LicenseLabel.Name = "C1LicenseLabel";
            // 
            // LorvitorC1LicensedImage
            // 
            resources.ApplyResources(this.LorvitorC1LicensedImage, "LorvitorC1LicensedImage");
            this.LorvitorC1LicensedImage.Image = Lorvitor.CommonImages.Images.Ok;
            this.LorvitorC1LicensedImage.Name = "LorvitorC1LicensedImage";
            this.LorvitorC1LicensedImage.TabStop = false;
            // 
            // DcLicensedLabel
            // 
            resources.ApplyResources(this.DcLicensedLabel, "DcLicensedLabel");
            this.DcLicensedLabel.Name = "DcLicensedLabel";
            // 
            // LorvitorC1SetLicenseDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.CopyButton);
            this.Controls.Add(this._headerLabel);
            this.Controls.Add(this.HardwareIdentifierTextBox);
            this.Controls.Add(this.DcLicensedLabel);
            this.Controls.Add(this.C1LicenseLabel);
            this.Controls.Add(this.HardwareIdentifierLabel);
            this.Controls.Add(this.ErrorProviderPlaceHolder);
            this.Controls.Add(this.NewLicenseTextBox);
            this.Controls.Add(this.LorvitorC1LicensedImage);
            this.Name = "LorvitorC1SetLicenseDialog";
            this.Controls.SetChildIndex(this.LorvitorC1LicensedImage, 0);
            this.Controls.SetChildIndex(this.NewLicenseTextBox, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.ErrorProviderPlaceHolder, 0);
            this.Controls.SetChildIndex(this.HardwareIdentifierLabel, 0);
            this.Controls.SetChildIndex(this.C1LicenseLabel, 0);
            this.Controls.SetChildIndex(this.DcLicensedLabel, 0);
            this.Controls.SetChildIndex(this.HardwareIdentifierTextBox, 0);
            this.Controls.SetChildIndex(this._headerLabel, 0);
            this.Controls.SetChildIndex(this.CopyButton, 0);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LorvitorC1LicensedImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
