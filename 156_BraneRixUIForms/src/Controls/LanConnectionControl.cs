/*
 * Edits an IP address for a LAN connection and exchanges it through a PropertyBag under the key
 * "IPAddress". The constructor seeds the editor from the given bag. GetProperties returns a new
 * bag holding the current address as text. DataValid reports whether every field of the address is
 * filled. Each text change in the editor is forwarded as DataChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.Network;

using IPAddressControlLib;

namespace BraneRix.UI.Forms.Controls
{
    public class LanConnectionControl : UserControl, ConnectionTypes
.IConnectionTypeControl
    {
        private IContainer components;

        private IPAddressControl _ipAddressControl;
        private System.Windows.Forms.Label label1;

        public LanConnectionControl(PropertyBag initialProperties)
        {
            // This must run first because it creates the address editor that InitializeProperties
            // writes to.
            InitializeComponent();
            InitializeProperties(initialProperties);
        }

        public event EventHandler DataChanged;

        public PropertyBag GetProperties()
        {
            return new PropertyBag
            {
                ["IPAddress"] = _ipAddressControl.IPAddress.ToString()
            };
        }

        public bool DataValid()
        {
            return !_ipAddressControl.AnyBlank;
        }

        private void InitializeProperties(PropertyBag initialProperties)
        {
            // A missing key leaves the editor as the designer created it.
            if (initialProperties.ValueExists("IPAddress"))
            {
                _ipAddressControl.IPAddress =
                    NetworkUtilities.IPAddressFromURL((string)initialProperties["IPAddress"]);
            }
        }

        /// <summary>
        /// Forwards the editor's event with the editor, not this control, as sender.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.UI.Forms.Controls.LanConnectionControl));
            this.label1 = new System.Windows.Forms.Label();
            this._ipAddressControl = new IPAddressControlLib.IPAddressControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ipAddressControl
            // 
            this._ipAddressControl.AllowInternalTab = true;
            this._ipAddressControl.AutoHeight = true;
            this._ipAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this._ipAddressControl, "_ipAddressControl");
            this._ipAddressControl.Name = "_ipAddressControl";
            this._ipAddressControl.ReadOnly = false;
            this._ipAddressControl.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // LanConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._ipAddressControl);
            this.Name = "LanConnectionControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
