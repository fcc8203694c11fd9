/*
 * A device-manager control where the user enters a C1 device's IP address and checks that the
 * device responds over HTTP on port 8080. Clicking Verify runs a status query on a background
 * task. A continuation on the UI thread then stores the status, sets the validated flag and
 * updates the spinner, tick or error icon. Editing the address cancels a pending check and clears
 * validation, so DataValid is true only after a successful check of the current address. Save
 * copies the address and the serial and versions from the last status into DeviceInformation, so
 * it needs a completed check first.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IPAddressControlLib;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.C1;
using Lorvitor.DataManagement.Network;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace BraneRix.Devices.AlsaVia.C1
{
    public class LorvitorC1ConnectionControl : DeviceConnectionControl
    {
        private readonly DeviceInformation _deviceInformation;
        /// <summary>
        /// Status from the last check that was not cancelled; stays null until such a check
        /// completes, and Save reads it.
        /// </summary>
        private C1Status _c1Status;
        /// <summary>
        /// True only when the last check returned NoError and the address has not changed since.
        /// </summary>
        private bool _validated;
        /// <summary>
        /// A new source is made on each Verify click, and the running check is cancelled when the
        /// address text changes.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private PictureBox _progressPictureBox;
        private IPAddressControl _ipAddressControl;
        private Button btnVerify;
        private ErrorProvider errorProvider1;

        /// <summary>
        /// Holds the control's text and is updated only while all parts of the address are filled
        /// in.
        /// </summary>
        public string IPAddress { get; private set; }

        public LorvitorC1ConnectionControl(DeviceInformation deviceInformation)
        {
            _deviceInformation = deviceInformation;
            InitializeComponent();
            InitializeUi();
        }

        private void InitializeUi()
        {
            if (_deviceInformation.Properties.ValueExists("IPAddress"))
            {
                // The stored value may be a URL, so only the address part is extracted for the
                // control.
                _ipAddressControl.IPAddress = NetworkUtilities.IPAddressFromURL((string)_deviceInformation.Properties["IPAddress"]);
            }
        }

        public override void Save()
        {
            _deviceInformation.Properties["IPAddress"] = _ipAddressControl.IPAddress.ToString();
            _deviceInformation.Serial = _c1Status.Serial;
            _deviceInformation.HardwareVersion = _c1Status.HardwareVersion;
            _deviceInformation.FirmwareVersion = _c1Status.FirmwareVersion.ToString();
            _deviceInformation.ConnectionType = ConnectionType.Network;
        }

        public override bool DataValid()
        {
            return _validated;
        }

        private async void btnVerify_Click(object sender, EventArgs e)
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            C1Status status = null;
            UpdateUi(CheckStatus.InProgress);
            // The network query blocks, so it runs off the UI thread; the token only stops the
            // task from starting once it has been cancelled.
            await Task.Factory.StartNewWithPersistedCulture(() =>
            {
                var communication = new C1NetworkCommunication(new Uri($"http://{_ipAddressControl.IPAddress}:8080"), _deviceInformation.Serial, _deviceInformation.HashedPassword);
                status = communication.GetC1Status();

                // A new password hash from the device is kept only when the query succeeded.
                if (status != null && (status.ReturnCode == ReturnCode.NoError) && communication.NewPasswordSet)
                {
                    _deviceInformation.HashedPassword = communication.Password;
                }

            }, token).ContinueWith(finishedTask =>
            {
                // ContinueWith runs after any outcome; if the query threw, status stays null and
                // the check is reported as a failure. A check cancelled by an address edit is
                // ignored here.
                if (!token.IsCancellationRequested)
                {
                    _c1Status = status;
                    // Example: a reply with ReturnCode.NoError gives true and the OK image; a null
                    // status or any other code gives false and the error marker.
                    _validated = status != null && status.ReturnCode == ReturnCode.NoError;
                    UpdateUi(_validated ? CheckStatus.Success : CheckStatus.Failure);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Resets the error marker, shows the given state, enables Verify only for a fully entered
        /// address and raises DataChanged so the owner re-reads DataValid.
        /// </summary>
        private void UpdateUi(CheckStatus status)
        {
            errorProvider1.Clear();
            switch (status)
            {
                case CheckStatus.NoActivity:
                    _progressPictureBox.Visible = false;
                    break;
                case CheckStatus.InProgress:
                    _progressPictureBox.Image = Images.MovingSpinner.ToImage();
                    _progressPictureBox.Visible = true;
                    break;
                case CheckStatus.Success:
                    _progressPictureBox.Image = Images.Ok;
                    _progressPictureBox.Visible = true;
                    break;
                case CheckStatus.Failure:
                    _progressPictureBox.Visible = false;
                    errorProvider1.SetError(_ipAddressControl, Strings.FailedToVerifyDevice);
                    break;
                default:
                    break;
            }

            var validIp = ValidIp();
            btnVerify.Enabled = validIp;
            if (validIp)
            {
                IPAddress = _ipAddressControl.Text;
            }
            OnDataChanged(this, EventArgs.Empty);
        }

        private bool ValidIp()
        {
            return !_ipAddressControl.AnyBlank;
        }

        private void _ipAddressControl_TextChanged(object sender, EventArgs e)
        {
            // Cancelling keeps the continuation of a check on the old address from overwriting
            // _c1Status and _validated.
            _cancellationTokenSource?.Cancel();
            _validated = false;
            UpdateUi(CheckStatus.NoActivity);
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
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1ConnectionControl));
            tableLayoutPanel2 = new TableLayoutPanel();
            label1 = new Label();
            _progressPictureBox = new PictureBox();
            _ipAddressControl = new IPAddressControl();
            btnVerify = new Button();
            errorProvider1 = new ErrorProvider(components);
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_progressPictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(label1, 0, 0);
            tableLayoutPanel2.Controls.Add(_progressPictureBox, 2, 0);
            tableLayoutPanel2.Controls.Add(_ipAddressControl, 1, 0);
            tableLayoutPanel2.Controls.Add(btnVerify, 1, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _progressPictureBox
            // 
            _progressPictureBox.BackColor = Color.Transparent;
            resources.ApplyResources(_progressPictureBox, "_progressPictureBox");
            _progressPictureBox.Name = "_progressPictureBox";
            _progressPictureBox.TabStop = false;
            // 
            // _ipAddressControl
            // 
            _ipAddressControl.AllowInternalTab = false;
            resources.ApplyResources(_ipAddressControl, "_ipAddressControl");
            _ipAddressControl.AutoHeight = true;
            _ipAddressControl.BackColor = SystemColors.Window;
            _ipAddressControl.BorderStyle = BorderStyle.Fixed3D;
            _ipAddressControl.Cursor = Cursors.IBeam;
            _ipAddressControl.Name = "_ipAddressControl";
            _ipAddressControl.ReadOnly = false;
            _ipAddressControl.TextChanged += _ipAddressControl_TextChanged;
            // 
            // btnVerify
            // 
            resources.ApplyResources(btnVerify, "btnVerify");
            btnVerify.Name = "btnVerify";
            btnVerify.UseVisualStyleBackColor = true;
            btnVerify.Click += btnVerify_Click;
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // LorvitorC1ConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel2);
            Name = "LorvitorC1ConnectionControl";
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_progressPictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }
    }
}
