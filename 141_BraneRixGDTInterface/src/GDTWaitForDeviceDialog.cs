/*
 * Shows a modal wait dialog that checks the application's workspaces once per second. It stops at
 * the first workspace whose selected download device is the one last reported by the device
 * manager's device-added event, or whose current device is online. It then closes with OK and
 * exposes that workspace through DeviceWorkspace. Load starts the polling and subscribes to
 * device-added events, and closing unsubscribes. A null application closes the dialog at once with
 * Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.GDTInterface.Properties;

namespace BraneRix.GDTInterface
{
	public class GDTWaitForDeviceDialog : Form
	{
		private IApplication _application;
		private IWorkspace _deviceWorkspace;
		/// <summary>
		/// Set only by device-added events that carry a download device; the tick compares each
		/// workspace's selection against it by reference.
		/// </summary>
		private DownloadDeviceInformation _currentDeviceInfo;
		private IContainer components;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button _cancelButton;
		private Label _commentLabel;
		private PictureBox pictureBox1;
		private Timer _workspaceCheckTimer;

		public GDTWaitForDeviceDialog(IApplication application)
		{
			InitializeComponent();

			// Set strings
			Text = Strings.GDT_ConnectDeviceDialog;
			_commentLabel.Text = Strings.GDT_NoDeviceFound;
			_cancelButton.Text = Strings.Cancel;

			_application = application;
		}

		/// <summary>
		/// The timer start and the event subscription happen here rather than in the constructor,
		/// and FormClosing removes the subscription again.
		/// </summary>
		private void GDTWaitForDeviceDialog_Load(object sender, EventArgs e)
		{
			if (_application == null)
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}

			// Start us timer to check if there is a workspace that match this device
			_workspaceCheckTimer.Start();

			_application.DeviceManager.Devices.DeviceAdded += new EventHandler<DeviceInformationEventArgs>(OnDeviceAdded);
		}

		private void OnDeviceAdded(object sender, DeviceInformationEventArgs e)
		{
			// We only care about downloading devices here
			if (!(e.Device is DownloadDeviceInformation))
				return;

			// Device events may arrive off the UI thread, so the handler is re-posted to the
			// form's thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<DeviceInformationEventArgs>(OnDeviceAdded), sender, e);
			}

			_currentDeviceInfo = (DownloadDeviceInformation)e.Device;
		}

		private void GDTWaitForDeviceDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_application == null)
				return;

			_application.DeviceManager.Devices.DeviceAdded -= new EventHandler<DeviceInformationEventArgs>(OnDeviceAdded);
		}

		private void _workspaceCheckTimer_Tick(object sender, EventArgs e)
		{
			// Check if we have a workspace that match the device
			foreach (IWorkspace workspace in _application.Workspaces)
			{
				// Workspaces without a selected download device are skipped even when their
				// current device is online.
				if (workspace.SelectedDownloadDeviceInfo != null)
				{
					// Check if its the current device we detected earlier
					if (workspace.SelectedDownloadDeviceInfo == _currentDeviceInfo)
					{
						// yes we do, so we close this dialog
						_deviceWorkspace = workspace;
						// Stopping the timer before Close keeps later ticks from scanning again
						// while the form closes.
						_workspaceCheckTimer.Stop();

						DialogResult = DialogResult.OK;
						Close();
						break;
					}
					// Or that is currently online
					else if (workspace.CurrentDevice != null && (workspace.CurrentDevice is IOnlineDevice))
					{
						_deviceWorkspace = workspace;
						_workspaceCheckTimer.Stop();

						DialogResult = DialogResult.OK;
						Close();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Null unless the dialog closed with OK.
		/// </summary>
		public IWorkspace DeviceWorkspace
		{
			get { return _deviceWorkspace; }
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
			flowLayoutPanel1 = new FlowLayoutPanel();
			_cancelButton = new Button();
			_commentLabel = new Label();
			pictureBox1 = new PictureBox();
			_workspaceCheckTimer = new Timer(components);
			flowLayoutPanel1.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
			flowLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			flowLayoutPanel1.Controls.Add(_cancelButton);
			flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
			flowLayoutPanel1.Location = new Point(12, 176);
			flowLayoutPanel1.Margin = new Padding(0);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(260, 28);
			flowLayoutPanel1.TabIndex = 0;
			// 
			// _cancelButton
			// 
			_cancelButton.DialogResult = DialogResult.Cancel;
			_cancelButton.Location = new Point(185, 3);
			_cancelButton.Margin = new Padding(3, 3, 0, 3);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.Size = new Size(75, 23);
			_cancelButton.TabIndex = 0;
			_cancelButton.Text = "Cancel";
			_cancelButton.UseVisualStyleBackColor = true;
			// 
			// _commentLabel
			// 
			_commentLabel.Location = new Point(13, 13);
			_commentLabel.Name = "_commentLabel";
			_commentLabel.Size = new Size(259, 42);
			_commentLabel.TabIndex = 1;
			_commentLabel.Text = "No device found. Please connect a device to your computer.";
			// 
			// pictureBox1
			// 
			pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pictureBox1.Image = Properties.Resources.ConnectToT3;
			pictureBox1.Location = new Point(13, 58);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(259, 115);
			pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox1.TabIndex = 2;
			pictureBox1.TabStop = false;
			// 
			// _workspaceCheckTimer
			// 
			_workspaceCheckTimer.Interval = 1000;
			_workspaceCheckTimer.Tick += new EventHandler(_workspaceCheckTimer_Tick);
			// 
			// GDTWaitForDeviceDialog
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _cancelButton;
			ClientSize = new Size(284, 216);
			Controls.Add(pictureBox1);
			Controls.Add(_commentLabel);
			Controls.Add(flowLayoutPanel1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GDTWaitForDeviceDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Connect Device";
			FormClosing += new FormClosingEventHandler(GDTWaitForDeviceDialog_FormClosing);
			Load += new EventHandler(GDTWaitForDeviceDialog_Load);
			flowLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
		}
	}
}
