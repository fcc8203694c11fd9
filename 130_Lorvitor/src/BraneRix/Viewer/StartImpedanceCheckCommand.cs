/*
 * Shows and enables a toolbar button that starts an impedance check on the workspace's current
 * online device. The constructor subscribes to the workspace's device changes. Each new device is
 * stored through OnlineDevice, which subscribes to its status changes and refreshes the UI, so the
 * button follows both the device and its online status. Execute hands the active device to the
 * device UI handler service. Close clears the device and removes the button and workspace
 * subscriptions.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Workspaces;
using BraneRix.Viewer.Tasks;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class StartImpedanceCheckCommand : Command
    {
        static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(StartImpedanceCheckCommand));
        private ToolStripButton _button;
        private BraneRix.ComponentModel.IOnlineDevice _onlineDevice;
		private string _waitingText;
        private IWorkspace _workspace;

		public StartImpedanceCheckCommand(IWorkspace workspace, ToolStripButton button)
		{
			_button = button;
            _button.Margin = new Padding(1, 1, 5, 2);
            _button.Click += new EventHandler(OnButtonClick);
            _button.ToolTipText = Strings.StartImpedanceCheck;
            _button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _button.ForeColor = Color.DarkBlue;
			_workspace = workspace;
            _workspace.CurrentDeviceChanged += new EventHandler<DeviceEventArgs>(OnWorkspaceCurrentDeviceChanged);
		}

		void OnWorkspaceCurrentDeviceChanged(object sender, DeviceEventArgs e)
		{
			// A device that is not an IOnlineDevice becomes null, which clears the current device
			// and its status subscription.
			this.OnlineDevice = e.Device as IOnlineDevice;
		}

		private void OnButtonClick(object sender, EventArgs e)
		{			
			Invoke();
		}

        public override void Close()
        {
            this.OnlineDevice = null;
            _button.Click -= new EventHandler(OnButtonClick);
			_workspace.CurrentDeviceChanged -= new EventHandler<DeviceEventArgs>(OnWorkspaceCurrentDeviceChanged);
		}        

		private IOnlineDevice OnlineDevice
		{
			get
			{
				return _onlineDevice;
			}
			set
			{
				// Setting null detaches the status handler from the previous device before the
				// reference is dropped.
				if (value == null && _onlineDevice != null)
				{
					_onlineDevice.StatusChanged -= new EventHandler<OnlineStatusChangeEventArgs>(OnStatusChanged);
				}

				_onlineDevice = value;
				if(_onlineDevice != null)
				{
					_onlineDevice.StatusChanged += new EventHandler<OnlineStatusChangeEventArgs>(OnStatusChanged);
				}

				// Every assignment, including null, refreshes the button state.
				UpdateUI();
			}
		}

		void OnStatusChanged(object sender, OnlineStatusChangeEventArgs e)
		{
			UpdateUI();
		}

		protected override void Execute(IWorkspace workspace)
        {
			// Without an online device nothing starts and the UI is not refreshed.
			if (this.OnlineDevice == null) return;
            IDeviceUIHandler handler = workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (handler != null)
            {
                // The check runs on the device returned by DeviceUtilities.GetActiveDevice, the
                // same one UpdateUI tests. If no handler service is registered nothing starts, but
                // the UI is still refreshed.
                handler.StartImpedanceCheck(workspace, DeviceUtilities.GetActiveDevice(OnlineDevice as IDevice));
            }
			UpdateUI(Manager.Workspace); 
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if (this.OnlineDevice != null)
			{
				IDevice device = DeviceUtilities.GetActiveDevice(OnlineDevice as IDevice);
                // Visibility needs an active device that supports impedance checks, and enabling
                // additionally needs Ready status. A Ready device without that support is hidden
                // and disabled. A supporting device that is not Ready is shown but disabled.
                bool visible = device is IImpedanceCheckDevice;
				this.Visible = visible;
			    if (visible && this.OnlineDevice.Status == OnlineStatus.Ready)
				{
					this.Enabled = true;
				}
				else
				{
					this.Enabled = false;
				}
			}
			else
			{
				// Without a device only Enabled is cleared; Visible keeps its last value.
				this.Enabled = false;
			}
           
                // A loaded recording that stopped more than 24 hours ago hides the button whatever
                // the device state. For example, a stop at 08:00 yesterday and a time of 09:00 now
                // gives 25 hours, so the button is hidden.
                if (workspace.IsLoaded && DateTime.Now - workspace.Recording.StopTime > TimeSpan.FromHours(24.0))
                {
                    this.Visible = false;
                }
          
		}
		/// <summary>
		/// Enabled, Visible, Text and Checked all read and write the button directly, so values set
		/// by UpdateUI show on the toolbar at once.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return _button.Enabled;
			}
			set
			{
				_button.Enabled = value;
			}
		}

		public override bool Visible
		{
			get
			{
				return _button.Visible;
			}
			set
			{
				_button.Visible = value;
			}
		}

		public override string Text
		{
			get
			{
				return _button.Text;
			}
			set
			{
				_button.Text = value;
			}
		}

		public override bool Checked
		{
			get
			{
				return _button.Checked;
			}
			set
			{
				_button.Checked = value;
			}
		}
    }
}
