/*
 * Wizard page that collects an IP address and port for a device and writes them into the device's
 * property bag. The constructor keeps the device and builds the controls. OnSetActive marks the
 * page as shown, and OnApply writes values only once that mark is set. IsValid checks the address
 * text against a dotted-quad pattern, and each edit of the address box calls RaiseStatusChanged so
 * the wizard can query it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
namespace BraneRix.Devices.SentecDevicesUI
{
    public class SentecManagementPage : WizardPage
    {
        /// <summary>
        /// Set by the first OnSetActive; while false, OnApply writes nothing, so a page never shown
        /// leaves the device untouched.
        /// </summary>
        private bool _dataSet;
        private IDevice _device;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox _ipAddressTextBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _portNumberTextBox;
        private Label label2;
        public SentecManagementPage(IDevice device)
        {
            _device = device;
            InitializeComponent();
        }

        public override void OnApply()
        {
            if (_dataSet)
            {
                BraneRix.ComponentModel.PropertyBag pg = _device.Properties;
                IPAddress ipAddress;
                // Text that fails to parse leaves the stored IPAddress as it was; a parsed address
                // is stored in its ToString form.
                if (IPAddress.TryParse(_ipAddressTextBox.Text, out ipAddress))
                {
                    pg["IPAddress"] = ipAddress.ToString();
                    _device.Properties = pg;
                }
                int port = 0;
                // The NumericTextBox is set to integers, but the text is still parsed, and a
                // failed parse leaves IPPort unset.
                if (int.TryParse(_portNumberTextBox.Text, out port))
                {
                    pg["IPPort"] = port;
                }
            }
        }

        public override void OnSetActive()
        {
            if (_dataSet)
            {
                return;
            }
            _dataSet = true;
        }

        public override bool IsValid
        {
            get
            {
                Regex regex = new Regex(@"\b(?:\d{1,3}\.){3}\d{1,3}\b");
                Match match = regex.Match(_ipAddressTextBox.Text);

                return match.Success;
            }
        }

        private void _ipAddressTextBox_TextChanged(object sender, EventArgs e)
        {
            // Lets the hosting wizard ask IsValid again after each keystroke.
            RaiseStatusChanged();
        }

        private void SentecManagementpage_Load(object sender, EventArgs e)
        {
            if (_device == null)
            {
                return;
            }

            BraneRix.ComponentModel.PropertyBag pg = _device.Properties;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SentecManagementPage));
            this.label1 = new System.Windows.Forms.Label();
            this._ipAddressTextBox = new System.Windows.Forms.TextBox();
            this._portNumberTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ipAddressTextBox
            // 
            resources.ApplyResources(this._ipAddressTextBox, "_ipAddressTextBox");
            this._ipAddressTextBox.Name = "_ipAddressTextBox";
            this._ipAddressTextBox.TextChanged += new System.EventHandler(this._ipAddressTextBox_TextChanged);
            // 
            // _portNumberTextBox
            // 
            resources.ApplyResources(this._portNumberTextBox, "_portNumberTextBox");
            this._portNumberTextBox.Name = "_portNumberTextBox";
            this._portNumberTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SentecManagementPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._portNumberTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._ipAddressTextBox);
            this.Controls.Add(this.label1);
            this.Name = "SentecManagementPage";
            this.Load += new System.EventHandler(this.SentecManagementpage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
