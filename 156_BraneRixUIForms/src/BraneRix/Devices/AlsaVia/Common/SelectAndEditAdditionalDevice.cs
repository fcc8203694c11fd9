/*
 * A user control that lets the user identify one extra device either by a PIN/serial number or by
 * a Bluetooth address, and optionally pair with it. The constructor fills the fields from an
 * SPPTemplate, and every change to the private DeviceConnectionStatus property redraws the status
 * row, recomputes the pair button and the address box's read-only state, and raises
 * PairingStatusChanged. Editing the address resets the status to Inactive, so a pairing always
 * belongs to the address currently shown. Callers read IsValid, PinNumber and BluetoothID, and
 * listen to PinChanged and PairingStatusChanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.Devices.AlsaVia.Common
{
    public partial class SelectAndEditAdditionalDevice : UserControl
    {
        private DeviceIdentificationType _idType;
        private readonly bool _usesDock;
        private readonly bool _devicePairingPossible;
        private readonly IDownloadDevice _downloadDevice;
        private DeviceConnectionStatus _deviceConnectionStatus;

        /// <summary>
        /// Handed unchanged to the connect call, so the owner of the token can stop a pairing
        /// attempt in progress.
        /// </summary>
        private readonly CancellationToken _cancelToken;

        public event EventHandler PinChanged;
        public event EventHandler PairingStatusChanged;

        public SelectAndEditAdditionalDevice(DeviceIdentificationType idType, bool devicePairingPossible, bool usesDock, IDownloadDevice downloadDevice,
            SPPTemplate template, string deviceName, Image deviceImage, CancellationToken cancelPairingToken)
        {
            InitializeComponent();
            _cancelToken = cancelPairingToken;

            _idType = idType;
            _usesDock = usesDock;

            _devicePairingPossible = devicePairingPossible;
            _downloadDevice = downloadDevice;

            Template = template;

            // Name
            _deviveNameLabel.Text = deviceName;

            // Image
            _devicePictureBox.Image = deviceImage;

            // PIN
            _pinLabel.Text = deviceName == Strings.Elratro3150Name ? "PIN:" : "SN:";
            // Only the input matching the identification type is shown; the other stays hidden and
            // is ignored by IsValid.
            _pinLabel.Visible = _pinNumberTextBox.Visible = (_idType == DeviceIdentificationType.PIN);
            // A mask of PinSize '0' characters, e.g. PinSize 4 gives "0000", accepts exactly that
            // many digits and nothing else.
            _pinNumberTextBox.Mask = new string('0', Template.PinSize);
            _pinNumberTextBox.Text = Template.PinNumber;

            // BDA
            _bdaLabel.Visible = _bdaTextBox.Visible = (_idType == DeviceIdentificationType.BDA);
            // The invariant culture keeps the address box's mask handling independent of the
            // user's locale settings.
            _bdaTextBox.Culture = CultureInfo.InvariantCulture;
            _bdaTextBox.Text = Template.BluetoothID;


            _connectingPictureBox.Image = (Images.MovingSpinner).ToImage();

            // Assigning through the property, not the field, runs UpdateStatus once so the status
            // row, pair button and read-only state start out consistent.
            DeviceConnectionStatus = DeviceConnectionStatus.Inactive;
            _pairButton.Visible = _devicePairingPossible;
        }

        private DeviceConnectionStatus DeviceConnectionStatus
        {
            get => _deviceConnectionStatus;
            // Every assignment refreshes the UI and raises the event, even when the new value
            // equals the old one.
            set
            {
                _deviceConnectionStatus = value;
                UpdateStatus();
                PairingStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns false until pairing has succeeded whenever pairing is possible; otherwise checks
        /// only the input for the current identification type, and any other type yields false.
        /// </summary>
        public bool IsValid()
        {
            if (_devicePairingPossible && DeviceConnectionStatus != DeviceConnectionStatus.Connected)
            {
                return false;
            }

            var valid = false;

            switch (_idType)
            {
                case DeviceIdentificationType.PIN:
                    // With mask "0000", four entered digits give length 4 and pass; a partly
                    // filled box gives a shorter text and fails.
                    valid = _pinNumberTextBox.Text.Length == Template.PinSize;
                    break;

                case DeviceIdentificationType.BDA:
                    valid = BluetoothAddress.IsValid(_bdaTextBox.Text);
                    break;
            }

            return valid;
        }

        public string PinNumber => _pinNumberTextBox.Text;

        /// <summary>
        /// Returns an upper-cased address only when it is valid, else an empty string; this is the
        /// value used for connecting.
        /// </summary>
        public string BluetoothID => BluetoothAddress.IsValid(_bdaTextBox.Text) ? _bdaTextBox.Text.ToUpper() : string.Empty;

        public SPPTemplate Template { get; private set; }

        private void _pinNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            PinChanged?.Invoke(this, EventArgs.Empty);
        }

        private void _bdaTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void _bdaTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.G through Keys.Z are blocked unless Ctrl or Alt is held, so only A–F remain
            // usable as letters, while shortcuts such as Ctrl+V still work.
            if (e.KeyCode > Keys.F && e.KeyCode <= Keys.Z && !e.Control && !e.Alt)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void OnBdaTextBoxTextChanged(object sender, EventArgs e)
        {
            // Raises PinChanged for address edits too, so one listener covers both input kinds.
            PinChanged?.Invoke(this, EventArgs.Empty);
            // Any edit drops a previous pairing result, since it applied to the old address; this
            // also makes IsValid false again until the new address is paired.
            DeviceConnectionStatus = DeviceConnectionStatus.Inactive;
        }

        private void UpdateConnectButtonEnabledStatus()
        {
            // Enabled only when the whole mask is filled and no attempt is running or finished
            // successfully, so a failed attempt can be retried but a running one cannot be started
            // twice.
            _pairButton.Enabled = _bdaTextBox.MaskFull && 
                (_deviceConnectionStatus == DeviceConnectionStatus.Inactive || 
                 _deviceConnectionStatus == DeviceConnectionStatus.FailedToConnect);
        }

        private void UpdateBdaTextBoxReadOnlyStatus()
        {
            switch (_deviceConnectionStatus)
            {
                case DeviceConnectionStatus.Connecting:
                case DeviceConnectionStatus.Connected:
                    _bdaTextBox.ReadOnly = true;
                    break;
                case DeviceConnectionStatus.Inactive:
                case DeviceConnectionStatus.FailedToConnect:
                    _bdaTextBox.ReadOnly = false;
                    break;
            }
        }

        /// <summary>
        /// Setting Connecting first disables the button and locks the address box, so the address
        /// cannot change while the attempt awaits.
        /// </summary>
        private async void OnConnectButtonClick(object sender, EventArgs e)
        {
            DeviceConnectionStatus = DeviceConnectionStatus.Connecting;

            try
            {
                // BluetoothID is empty if the address is invalid; the button is normally enabled
                // only with a full mask.
                var success = await LorvitorDeviceUtilities.ConnectAndSetBLEDeviceActivationModeAsync(_downloadDevice, BluetoothID, _cancelToken);
                DeviceConnectionStatus = success ? DeviceConnectionStatus.Connected : DeviceConnectionStatus.FailedToConnect;
            }
            catch (Exception exception)
            {
                _logger.Error("Error occurred while connecting to BLE device", exception);
                DeviceConnectionStatus = DeviceConnectionStatus.FailedToConnect;
            }
        }

        private void UpdateStatus()
        {
            // Each branch shows the spinner, status icon and status text only when pairing is
            // possible; the texts depend on whether a dock is used.
            switch (DeviceConnectionStatus)
            {
                case DeviceConnectionStatus.Connecting:
                    _connectingPictureBox.Visible = _devicePairingPossible;
                    _connectionStatusPictureBox.Visible = false;
                    _connectionStatusLabel.Visible = _devicePairingPossible;
                    _connectionStatusLabel.Text = _usesDock ? 
                        Strings.MakeSureOximeterIsDocked : 
                        Strings.MakeSureOximeterIsTurnedOn;
                    break;
                case DeviceConnectionStatus.Connected:
                    _connectingPictureBox.Visible = false;
                    _connectionStatusLabel.Visible = _connectionStatusPictureBox.Visible = _devicePairingPossible;
                    _connectionStatusPictureBox.Image = Images.IconCheck;
                    _connectionStatusLabel.Text = Strings.PairingSuccessful;
                    break;
                case DeviceConnectionStatus.FailedToConnect:
                    _connectingPictureBox.Visible = false;
                    _connectionStatusLabel.Visible = _connectionStatusPictureBox.Visible = _devicePairingPossible;
                    _connectionStatusPictureBox.Image = Images.IconCross;
                    _connectionStatusLabel.Text = _usesDock ?
                        Strings.FailedToPairDockedDevice : 
                        Strings.FailedToPairDevices;
                    break;
                case DeviceConnectionStatus.Inactive:
                    _connectingPictureBox.Visible = false;
                    _connectionStatusPictureBox.Visible = false;
                    _connectionStatusLabel.Visible = _devicePairingPossible;
                    _connectionStatusLabel.Text = _usesDock ? 
                        Strings.MakeSureOximeterIsDocked : 
                        Strings.MakeSureOximeterIsTurnedOn;
                    break;
            }

            // Run after the visuals so the button and address box always follow the status just
            // set.
            UpdateConnectButtonEnabledStatus();
            UpdateBdaTextBoxReadOnlyStatus();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _bdaLabel;
        private System.Windows.Forms.MaskedTextBox _pinNumberTextBox;
        private System.Windows.Forms.PictureBox _devicePictureBox;
        private System.Windows.Forms.Label _deviveNameLabel;
        private System.Windows.Forms.Label _pinLabel;
        private System.Windows.Forms.MaskedTextBox _bdaTextBox;
        private System.Windows.Forms.PictureBox _connectingPictureBox;
        private System.Windows.Forms.Button _pairButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel _deviceLogoFlowLayoutPanel;
        private System.Windows.Forms.PictureBox _connectionStatusPictureBox;
        private System.Windows.Forms.Label _connectionStatusLabel;
    }
}
