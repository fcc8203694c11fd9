/*
 * Builds the device settings page: it lists the machine's network adapters and edits the UPnP
 * timeout. InitializeSettings fills the adapter list and puts the stored timeout into the text
 * box. OnApply writes the chosen adapter id and the timeout both to the persisted settings and to
 * Constants.Settings. The Validating handler blocks leaving the timeout box until it holds a whole
 * number from 10 to 10000.
 */
namespace BraneRix.UI.Forms.Settings
{
    using Lorvitor.ApplicationModel;
    using Lorvitor.ApplicationModel.Settings;
    using Lorvitor.ApplicationModel.ViewModels;
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;
    using Lorvitor.DataManagement.Network;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.ComponentModel;
    using System.Net.NetworkInformation;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// This class implements the UI to manage Device specific settings.
    /// </summary>
    public class DeviceSettingsPage : SettingsPage
    {
        IApplication _application;
        SettingsProperties _applicationSettingsProperties;
        IContainer components;
        ComboBox _networkAdapterComboBox;
        Label label2;
        Label label1;
        LabelWithUnderline _autoSaveLabel;
        LabelWithUnderline labelWithUnderline1;
        Label label5;
        TableLayoutPanel tableLayoutPanel1;
        Label label6;
        NumericTextBox _upnpTimeoutTextBox;
        Label label7;
        ErrorProvider _errorProvider;

        public DeviceSettingsPage(IApplication application, SettingsProperties analysisSettingsProperties)
        {
            // The controls are created before the fields are set, so nothing here depends on the
            // application or on the settings object.
            InitializeComponent();
            _application = application;
            _applicationSettingsProperties = analysisSettingsProperties;
        }

        public override string Heading => Strings.DeviceProperties;

        public override System.Drawing.Image Image => Images.T3Image;

        private void DeviceSettingsPage_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method initializes the settings for this page.
        /// </summary>
        protected override Task InitializeSettings()
        {
            InitializeNetworkAdapters();

            // Name is set before every value call on this object, both here and in OnApply.
            _applicationSettingsProperties.Name = "ApplicationSettings";
            _applicationSettingsProperties.SetControlValue("UPnPTimeout", 3000, _upnpTimeoutTextBox);

            return Task.CompletedTask;
        }

        private void InitializeNetworkAdapters()
        {
            _networkAdapterComboBox.DisplayMember = "Description";
            // The all-adapters text always goes in at index 0, ahead of any adapter.
            _networkAdapterComboBox.Items.Add(Strings.AllNetworkAdapters);
            string id = LocalAppSettings.AppSettings.DeviceNetworkAdapter;
            // Adapters are matched to the stored id by Id, ignoring case; the last match wins. A
            // stored id that matches no listed adapter leaves SelectedItem null, and the fallback
            // below then picks the all-adapters entry.
            foreach (NetworkInterface adapter in NetworkUtilities.GetNetworkAdapters(string.Empty))
            {
                // Ignore loopback interfaces. Make sure the network interface is up and running.
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    adapter.OperationalStatus == OperationalStatus.Up)
                {
                    _networkAdapterComboBox.Items.Add(adapter);
                    if (string.Compare(adapter.Id, id, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        _networkAdapterComboBox.SelectedItem = adapter;
                    }
                }
            }

            // If setting is not available then select the first one.
            if (_networkAdapterComboBox.SelectedItem == null)
            {
                _networkAdapterComboBox.SelectedIndex = 0;
            }
        }

        public override Task OnApply()
        {
            // With no application, nothing is saved and the stored values stay as they were.
            if (_application != null)
            {
                string id = string.Empty;
                // When the all-adapters text is selected the item is a string rather than a
                // NetworkInterface, so the id stays empty.
                if (_networkAdapterComboBox.SelectedItem != null && _networkAdapterComboBox.SelectedItem is NetworkInterface)
                {
                    id = (_networkAdapterComboBox.SelectedItem as NetworkInterface).Id;
                }
                _applicationSettingsProperties.Name = "ApplicationSettings";
                LocalAppSettings.AppSettings.DeviceNetworkAdapter = id;
                // The value is taken from the text box before GetIntValue reads UPnPTimeout back
                // with the same default of 3000.
                _applicationSettingsProperties.GetControlValue("UPnPTimeout", 3000, _upnpTimeoutTextBox);
                // Besides persisting them, this copies both values into Constants.Settings.
                Lorvitor.ComponentModel.Constants.Settings.UPnPTimeout = _applicationSettingsProperties.GetIntValue("UPnPTimeout", 3000);
                Lorvitor.ComponentModel.Constants.Settings.DeviceNetworkAdapter = id;
            }
            return Task.CompletedTask;
        }

        private void _upnpTimeoutTextBox_Validating(object sender, CancelEventArgs e)
        {
            int timeout;
            // Setting Cancel keeps focus in the text box until the input is valid. Both errors are
            // attached to label7.
            if (!int.TryParse(_upnpTimeoutTextBox.Text, out timeout))
            {
                _errorProvider.SetError(label7, Strings.InvalidNumber);
                e.Cancel = true;
                return;
            }
            // Both bounds are inclusive, so 10 and 10000 pass, while 9 and 10001 are rejected.
            if (timeout < 10 || timeout > 10000)
            {
                _errorProvider.SetError(label7, string.Format(Strings.ValueRangeError, 10, 10000));
                e.Cancel = true;
                return;
            }
            // Clear removes every error shown by this provider.
            _errorProvider.Clear();
        }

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
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DeviceSettingsPage));
            _networkAdapterComboBox = new ComboBox();
            label2 = new Label();
            label1 = new Label();
            _autoSaveLabel = new LabelWithUnderline();
            labelWithUnderline1 = new LabelWithUnderline();
            label5 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            label6 = new Label();
            _upnpTimeoutTextBox = new NumericTextBox();
            label7 = new Label();
            _errorProvider = new ErrorProvider(components);
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_errorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // _networkAdapterComboBox
            // 
            resources.ApplyResources(_networkAdapterComboBox, "_networkAdapterComboBox");
            _networkAdapterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _networkAdapterComboBox.FormattingEnabled = true;
            _networkAdapterComboBox.Name = "_networkAdapterComboBox";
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
            // _autoSaveLabel
            // 
            resources.ApplyResources(_autoSaveLabel, "_autoSaveLabel");
            _autoSaveLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            _autoSaveLabel.Name = "_autoSaveLabel";
            _autoSaveLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // labelWithUnderline1
            // 
            resources.ApplyResources(labelWithUnderline1, "labelWithUnderline1");
            labelWithUnderline1.ForeColor = System.Drawing.SystemColors.GrayText;
            labelWithUnderline1.Name = "labelWithUnderline1";
            labelWithUnderline1.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label6, 0, 0);
            tableLayoutPanel1.Controls.Add(_upnpTimeoutTextBox, 1, 0);
            tableLayoutPanel1.Controls.Add(label7, 2, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // _upnpTimeoutTextBox
            // 
            resources.ApplyResources(_upnpTimeoutTextBox, "_upnpTimeoutTextBox");
            _upnpTimeoutTextBox.Name = "_upnpTimeoutTextBox";
            _upnpTimeoutTextBox.Type = NumericType.Integer;
            _upnpTimeoutTextBox.Validating += new CancelEventHandler(_upnpTimeoutTextBox_Validating);
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // DeviceSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(labelWithUnderline1);
            this.Controls.Add(label5);
            this.Controls.Add(_networkAdapterComboBox);
            this.Controls.Add(_autoSaveLabel);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Name = "DeviceSettingsPage";
            this.Load += new EventHandler(DeviceSettingsPage_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)_errorProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
