/*
 * Editor for a LAN connection given as an IP address and a port, hosted by ConnectionTypeControl
 * through IConnectionTypeControl. It fills its fields from the initial property bag and reports
 * edits to either field through DataChanged. It turns the fields back into a property bag under
 * the keys IPAddress and IPPort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.Network;
using IPAddressControlLib;
using BraneRix.UI.Forms.Controls.ConnectionTypes;

namespace BraneRix.UI.Forms.Controls
{
    public class LanWithPortConnectionControl : UserControl, IConnectionTypeControl
    {
        #region UI Fields ...

        private IContainer components;
        private NumericTextBox _portNumberTextBox;
        private Label label2;
        private Label label1;
        private IPAddressControl _ipAddressControl;

        #endregion UI Fields ...

        #region Constructors ...

        public LanWithPortConnectionControl(PropertyBag initialProperties)
        {
            InitializeComponent();

            InitializeProperties(initialProperties);
        }

        #endregion Constructors ...

        #region Public methods ...

        public PropertyBag GetProperties()
        {
            var retVal = new PropertyBag();

            // Written unconditionally; callers use DataValid to learn whether every address field
            // is filled.
            retVal["IPAddress"] = _ipAddressControl.IPAddress.ToString();

            int port;
            // The port key is added only when the text parses as an int, so text outside the int
            // range leaves IPPort out entirely.
            if (int.TryParse(_portNumberTextBox.Text, out port))
            {
                retVal["IPPort"] = port;
            }

            return retVal;
        }

        public bool DataValid()
        {
            // Requires every address field to be filled and some text in the port box; the number
            // itself is not checked here.
            return !_ipAddressControl.AnyBlank && !string.IsNullOrEmpty(_portNumberTextBox.Text);
        }
        #endregion Public methods ...

        #region Private methods ...

        private void InitializeProperties(PropertyBag initialProperties)
        {
            // Runs from the constructor, before any DataChanged subscriber exists, so the
            // TextChanged events these assignments cause reach no one. A missing key leaves that
            // field at its designer default, and the stored address must be a string.
            if (initialProperties.ValueExists("IPAddress"))
            {
                _ipAddressControl.IPAddress = NetworkUtilities.IPAddressFromURL((string)initialProperties["IPAddress"]);
            }

            if (initialProperties.ValueExists("IPPort"))
            {
                _portNumberTextBox.Text = initialProperties["IPPort"].ToString();
            }
        }

        #endregion Private methods ...

        #region Event Handlers ...

        public event EventHandler DataChanged;

        /// <summary>
        /// The sender passed on is the edited field, not this control.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        #endregion Event Handlers ...

        #region Component Designer generated code ...

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LanWithPortConnectionControl));
            label2 = new Label();
            label1 = new Label();
            _ipAddressControl = new IPAddressControl();
            _portNumberTextBox = new NumericTextBox();
            SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _ipAddressControl
            // 
            _ipAddressControl.AllowInternalTab = true;
            _ipAddressControl.AutoHeight = true;
            _ipAddressControl.BackColor = SystemColors.Window;
            _ipAddressControl.BorderStyle = BorderStyle.Fixed3D;
            _ipAddressControl.Cursor = Cursors.IBeam;
            resources.ApplyResources(_ipAddressControl, "_ipAddressControl");
            _ipAddressControl.Name = "_ipAddressControl";
            _ipAddressControl.ReadOnly = false;
            _ipAddressControl.TextChanged += new EventHandler(ValueChanged);
            // 
            // _portNumberTextBox
            // 
            resources.ApplyResources(_portNumberTextBox, "_portNumberTextBox");
            _portNumberTextBox.Name = "_portNumberTextBox";
            _portNumberTextBox.Type = NumericType.Integer;
            _portNumberTextBox.TextChanged += new EventHandler(ValueChanged);
            // 
            // LanWithPortConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_ipAddressControl);
            Controls.Add(_portNumberTextBox);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "LanWithPortConnectionControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Component Designer generated code ...
    }
}
