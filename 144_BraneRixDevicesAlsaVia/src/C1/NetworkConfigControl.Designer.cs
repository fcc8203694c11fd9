namespace BraneRix.Devices.AlsaVia.C1
{
    partial class NetworkConfigControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkConfigControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ipAddressTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this._macAddressLabel = new System.Windows.Forms.Label();
            this._dnsBox = new IPAddressControlLib.IPAddressControl();
            this.label1 = new System.Windows.Forms.Label();
            this._defaultGatewayBox = new IPAddressControlLib.IPAddressControl();
            this._subnetMaskBox = new IPAddressControlLib.IPAddressControl();
            this._subnetMaskLabel = new System.Windows.Forms.Label();
            this._ipAddressLabel = new System.Windows.Forms.Label();
            this._defaultGatewayLabel = new System.Windows.Forms.Label();
            this._ipAddressBox = new IPAddressControlLib.IPAddressControl();
            this._staticIpAddressRadioButton = new System.Windows.Forms.RadioButton();
            this._optainIpAddressRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._dhcpServerTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this._leasetimeTxt = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._poolSizeTxt = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._dnsServerLabel = new System.Windows.Forms.Label();
            this._routerLabel = new System.Windows.Forms.Label();
            this._firstIpLeaseBlockLabel = new System.Windows.Forms.Label();
            this._poolOffsetTxt = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._dhcpServerCheckBox = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this._ipAddressTableLayout.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._dhcpServerTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._ipAddressTableLayout);
            this.groupBox1.Controls.Add(this._staticIpAddressRadioButton);
            this.groupBox1.Controls.Add(this._optainIpAddressRadioButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ipAddressTableLayout
            // 
            resources.ApplyResources(this._ipAddressTableLayout, "_ipAddressTableLayout");
            this._ipAddressTableLayout.Controls.Add(this.label3, 0, 4);
            this._ipAddressTableLayout.Controls.Add(this._macAddressLabel, 0, 4);
            this._ipAddressTableLayout.Controls.Add(this._dnsBox, 1, 3);
            this._ipAddressTableLayout.Controls.Add(this.label1, 0, 3);
            this._ipAddressTableLayout.Controls.Add(this._defaultGatewayBox, 1, 2);
            this._ipAddressTableLayout.Controls.Add(this._subnetMaskBox, 1, 1);
            this._ipAddressTableLayout.Controls.Add(this._subnetMaskLabel, 0, 1);
            this._ipAddressTableLayout.Controls.Add(this._ipAddressLabel, 0, 0);
            this._ipAddressTableLayout.Controls.Add(this._defaultGatewayLabel, 0, 2);
            this._ipAddressTableLayout.Controls.Add(this._ipAddressBox, 1, 0);
            this._ipAddressTableLayout.Name = "_ipAddressTableLayout";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _macAddressLabel
            // 
            resources.ApplyResources(this._macAddressLabel, "_macAddressLabel");
            this._macAddressLabel.Name = "_macAddressLabel";
            // 
            // _dnsBox
            // 
            this._dnsBox.AllowInternalTab = false;
            this._dnsBox.AutoHeight = true;
            this._dnsBox.BackColor = System.Drawing.SystemColors.Window;
            this._dnsBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._dnsBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this._dnsBox, "_dnsBox");
            this._dnsBox.Name = "_dnsBox";
            this._dnsBox.ReadOnly = false;
            this._dnsBox.TextChanged += new System.EventHandler(this._valuesChanged);
            this._dnsBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingIPAddressCanBeEmpty);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _defaultGatewayBox
            // 
            this._defaultGatewayBox.AllowInternalTab = false;
            this._defaultGatewayBox.AutoHeight = true;
            this._defaultGatewayBox.BackColor = System.Drawing.SystemColors.Window;
            this._defaultGatewayBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._defaultGatewayBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this._defaultGatewayBox, "_defaultGatewayBox");
            this._defaultGatewayBox.Name = "_defaultGatewayBox";
            this._defaultGatewayBox.ReadOnly = false;
            this._defaultGatewayBox.TextChanged += new System.EventHandler(this._valuesChanged);
            this._defaultGatewayBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingIPAddressCanBeEmpty);
            // 
            // _subnetMaskBox
            // 
            this._subnetMaskBox.AllowInternalTab = false;
            this._subnetMaskBox.AutoHeight = true;
            this._subnetMaskBox.BackColor = System.Drawing.SystemColors.Window;
            this._subnetMaskBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._subnetMaskBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this._subnetMaskBox, "_subnetMaskBox");
            this._subnetMaskBox.Name = "_subnetMaskBox";
            this._subnetMaskBox.ReadOnly = false;
            this._subnetMaskBox.TextChanged += new System.EventHandler(this._valuesChanged);
            this._subnetMaskBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingIPAddress);
            // 
            // _subnetMaskLabel
            // 
            resources.ApplyResources(this._subnetMaskLabel, "_subnetMaskLabel");
            this._subnetMaskLabel.Name = "_subnetMaskLabel";
            // 
            // _ipAddressLabel
            // 
            resources.ApplyResources(this._ipAddressLabel, "_ipAddressLabel");
            this._ipAddressLabel.Name = "_ipAddressLabel";
            // 
            // _defaultGatewayLabel
            // 
            resources.ApplyResources(this._defaultGatewayLabel, "_defaultGatewayLabel");
            this._defaultGatewayLabel.Name = "_defaultGatewayLabel";
            // 
            // _ipAddressBox
            // 
            this._ipAddressBox.AllowInternalTab = false;
            this._ipAddressBox.AutoHeight = true;
            this._ipAddressBox.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this._ipAddressBox, "_ipAddressBox");
            this._ipAddressBox.Name = "_ipAddressBox";
            this._ipAddressBox.ReadOnly = false;
            this._ipAddressBox.TextChanged += new System.EventHandler(this._valuesChanged);
            this._ipAddressBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingIPAddress);
            // 
            // _staticIpAddressRadioButton
            // 
            resources.ApplyResources(this._staticIpAddressRadioButton, "_staticIpAddressRadioButton");
            this._staticIpAddressRadioButton.Name = "_staticIpAddressRadioButton";
            this._staticIpAddressRadioButton.TabStop = true;
            this._staticIpAddressRadioButton.UseVisualStyleBackColor = true;
            this._staticIpAddressRadioButton.CheckedChanged += new System.EventHandler(this._ipAddressRadioButtons_CheckedChanged);
            // 
            // _optainIpAddressRadioButton
            // 
            resources.ApplyResources(this._optainIpAddressRadioButton, "_optainIpAddressRadioButton");
            this._optainIpAddressRadioButton.Name = "_optainIpAddressRadioButton";
            this._optainIpAddressRadioButton.TabStop = true;
            this._optainIpAddressRadioButton.UseVisualStyleBackColor = true;
            this._optainIpAddressRadioButton.CheckedChanged += new System.EventHandler(this._ipAddressRadioButtons_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._dhcpServerTableLayout);
            this.groupBox2.Controls.Add(this._dhcpServerCheckBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _dhcpServerTableLayout
            // 
            resources.ApplyResources(this._dhcpServerTableLayout, "_dhcpServerTableLayout");
            this._dhcpServerTableLayout.Controls.Add(this._leasetimeTxt, 1, 2);
            this._dhcpServerTableLayout.Controls.Add(this._poolSizeTxt, 1, 1);
            this._dhcpServerTableLayout.Controls.Add(this._dnsServerLabel, 0, 0);
            this._dhcpServerTableLayout.Controls.Add(this._routerLabel, 0, 1);
            this._dhcpServerTableLayout.Controls.Add(this._firstIpLeaseBlockLabel, 0, 2);
            this._dhcpServerTableLayout.Controls.Add(this._poolOffsetTxt, 1, 0);
            this._dhcpServerTableLayout.Name = "_dhcpServerTableLayout";
            // 
            // _leasetimeTxt
            // 
            resources.ApplyResources(this._leasetimeTxt, "_leasetimeTxt");
            this._leasetimeTxt.Name = "_leasetimeTxt";
            this._leasetimeTxt.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._leasetimeTxt.TextChanged += new System.EventHandler(this._valuesChanged);
            this._leasetimeTxt.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingLeaseTime);
            // 
            // _poolSizeTxt
            // 
            resources.ApplyResources(this._poolSizeTxt, "_poolSizeTxt");
            this._poolSizeTxt.Name = "_poolSizeTxt";
            this._poolSizeTxt.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._poolSizeTxt.TextChanged += new System.EventHandler(this._valuesChanged);
            this._poolSizeTxt.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingNumber);
            // 
            // _dnsServerLabel
            // 
            resources.ApplyResources(this._dnsServerLabel, "_dnsServerLabel");
            this._dnsServerLabel.Name = "_dnsServerLabel";
            // 
            // _routerLabel
            // 
            resources.ApplyResources(this._routerLabel, "_routerLabel");
            this._routerLabel.Name = "_routerLabel";
            // 
            // _firstIpLeaseBlockLabel
            // 
            resources.ApplyResources(this._firstIpLeaseBlockLabel, "_firstIpLeaseBlockLabel");
            this._firstIpLeaseBlockLabel.Name = "_firstIpLeaseBlockLabel";
            // 
            // _poolOffsetTxt
            // 
            resources.ApplyResources(this._poolOffsetTxt, "_poolOffsetTxt");
            this._poolOffsetTxt.Name = "_poolOffsetTxt";
            this._poolOffsetTxt.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._poolOffsetTxt.TextChanged += new System.EventHandler(this._valuesChanged);
            this._poolOffsetTxt.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingNumber);
            // 
            // _dhcpServerCheckBox
            // 
            resources.ApplyResources(this._dhcpServerCheckBox, "_dhcpServerCheckBox");
            this._dhcpServerCheckBox.Name = "_dhcpServerCheckBox";
            this._dhcpServerCheckBox.UseVisualStyleBackColor = true;
            this._dhcpServerCheckBox.CheckedChanged += new System.EventHandler(this._dhcpServerCheckBox_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // NetworkConfigControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "NetworkConfigControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._ipAddressTableLayout.ResumeLayout(false);
            this._ipAddressTableLayout.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._dhcpServerTableLayout.ResumeLayout(false);
            this._dhcpServerTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel _ipAddressTableLayout;
        private IPAddressControlLib.IPAddressControl _defaultGatewayBox;
        private IPAddressControlLib.IPAddressControl _subnetMaskBox;
        private System.Windows.Forms.Label _subnetMaskLabel;
        private System.Windows.Forms.Label _ipAddressLabel;
        private System.Windows.Forms.Label _defaultGatewayLabel;
        private IPAddressControlLib.IPAddressControl _ipAddressBox;
        private System.Windows.Forms.RadioButton _staticIpAddressRadioButton;
        private System.Windows.Forms.RadioButton _optainIpAddressRadioButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel _dhcpServerTableLayout;
        private System.Windows.Forms.Label _dnsServerLabel;
        private System.Windows.Forms.Label _routerLabel;
        private System.Windows.Forms.CheckBox _dhcpServerCheckBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label _firstIpLeaseBlockLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox _leasetimeTxt;
        private BraneRix.UI.Forms.Controls.NumericTextBox _poolSizeTxt;
        private BraneRix.UI.Forms.Controls.NumericTextBox _poolOffsetTxt;
        private System.Windows.Forms.Label label1;
        private IPAddressControlLib.IPAddressControl _dnsBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label _macAddressLabel;
    }
}
