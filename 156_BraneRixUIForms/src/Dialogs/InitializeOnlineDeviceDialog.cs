/*
 * Shows a modal progress dialog while an online device initializes on a background worker, and
 * logs each status change the device reports. Load subscribes to the device's StatusChanged event
 * and starts the worker. The worker's DoWork calls Initialize, and its completion handler sets OK
 * or Cancel from whether Initialize threw, then closes the form. OnClosing unsubscribes, stops the
 * device if the user cancels while the worker is still busy, and may replace the result. Every
 * handler casts the device to IOnlineDevice, so the device passed in must implement it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
	public class InitializeOnlineDeviceDialog : Form
	{
		private IDevice _device;
		/// <summary>
		/// Set once any status change reports three or more trials. Nothing clears it, so from the
		/// next UI-thread log update on, the warning label stays visible.
		/// </summary>
		private bool _warningLabelVisible;
		private IContainer components;
		private LightIndefiniteProgress lightIndefiniteProgress1;
		private Label label1;
		private TextBox _logTextBox;
		private Button _closeButton;
		private BackgroundWorker _backgroundWorker;
		private Label _turnOnDeviceLabel;
		private Timer timer1;

		public InitializeOnlineDeviceDialog(IDevice device)
		{
			this.InitializeComponent();
			this._device = device;
		}

		private void InitializeOnlineDeviceDialog_Load(object sender, EventArgs e)
		{
			this.label1.Text = string.Format(Lorvitor.CommonStrings.Strings.InitializingOnlineDevice, this._device.Name, this._device.Serial);
			((IOnlineDevice)this._device).StatusChanged += new EventHandler<OnlineStatusChangeEventArgs>(this.InitializeOnlineDeviceDialog_StatusChanged);
			// Subscribing before the worker starts means status changes raised during Initialize
			// are not missed.
			this._backgroundWorker.RunWorkerAsync();
			this.lightIndefiniteProgress1.Start();
		}

		private void InitializeOnlineDeviceDialog_StatusChanged(object sender, OnlineStatusChangeEventArgs e)
		{
			IOnlineDevice onlineDevice = this._device as IOnlineDevice;
			if (onlineDevice.Status == OnlineStatus.Connecting)
			{
				this.UpdateLog(string.Format("{0}", e.Message));
			}
			else
			{
				this.UpdateLog(string.Format("{0}: {1}", onlineDevice.Status, e.Message));
			}
			if (e.TrialsCount > 2)
			{
				this._warningLabelVisible = true;
			}
		}

		/// <summary>
		/// Status events may arrive off the UI thread, so this re-posts itself through BeginInvoke
		/// and only touches the text box and label on the UI thread.
		/// </summary>
		private void UpdateLog(string message)
		{
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new Action<string>(this.UpdateLog), new object[]
				{
					message
				});
			}
			else
			{
				this._logTextBox.AppendText(message);
				this._logTextBox.AppendText("\r\n");
				if (this._warningLabelVisible)
				{
					this._turnOnDeviceLabel.Visible = true;
				}
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			this.lightIndefiniteProgress1.Stop();
			((IOnlineDevice)this._device).StatusChanged -= new EventHandler<OnlineStatusChangeEventArgs>(this.InitializeOnlineDeviceDialog_StatusChanged);
			// Only a user cancel, from the close button or Escape, while Initialize is still
			// running stops the device. A close triggered by worker completion finds the worker no
			// longer busy.
			if (base.DialogResult == DialogResult.Cancel && this._backgroundWorker.IsBusy)
			{
				((IOnlineDevice)this._device).Stop();
				this._backgroundWorker.Dispose();
			}
			// A device that reports Complete at closing time always yields Cancel, whatever result
			// was set before.
			if (((IOnlineDevice)this._device).Status == OnlineStatus.Complete)
			{
				base.DialogResult = DialogResult.Cancel;
			}
		}

		private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Sets the worker thread's locale before Initialize runs, so any text it produces
			// there uses the application locale.
			AppUtilities.SetCurrentThreadLocale();
			((IOnlineDevice)this._device).Initialize();
		}

		private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Reports OK only when Initialize returned without throwing; otherwise Cancel. OnClosing
			// may still replace this result.
			base.DialogResult = (e.Error == null) ? DialogResult.OK : DialogResult.Cancel;
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InitializeOnlineDeviceDialog));
			this.label1 = new Label();
			this._logTextBox = new TextBox();
			this._closeButton = new Button();
			this._backgroundWorker = new BackgroundWorker();
			this._turnOnDeviceLabel = new Label();
			this.timer1 = new Timer(this.components);
			this.lightIndefiniteProgress1 = new LightIndefiniteProgress();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _logTextBox
			// 
			resources.ApplyResources(this._logTextBox, "_logTextBox");
			this._logTextBox.Name = "_logTextBox";
			// 
			// _closeButton
			// 
			resources.ApplyResources(this._closeButton, "_closeButton");
			this._closeButton.DialogResult = DialogResult.Cancel;
			this._closeButton.Name = "_closeButton";
			this._closeButton.UseVisualStyleBackColor = true;
			// 
			// _backgroundWorker
			// 
			this._backgroundWorker.DoWork += new DoWorkEventHandler(this._backgroundWorker_DoWork);
			this._backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
			// 
			// _turnOnDeviceLabel
			// 
			resources.ApplyResources(this._turnOnDeviceLabel, "_turnOnDeviceLabel");
			this._turnOnDeviceLabel.ForeColor = Color.OrangeRed;
			this._turnOnDeviceLabel.Name = "_turnOnDeviceLabel";
			// 
			// timer1
			// 
			this.timer1.Interval = 3000;
			// 
			// lightIndefiniteProgress1
			// 
			resources.ApplyResources(this.lightIndefiniteProgress1, "lightIndefiniteProgress1");
			this.lightIndefiniteProgress1.ForeColor = Color.White;
			this.lightIndefiniteProgress1.Name = "lightIndefiniteProgress1";
			// 
			// InitializeOnlineDeviceDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._closeButton;
			this.Controls.Add(this._turnOnDeviceLabel);
			this.Controls.Add(this._closeButton);
			this.Controls.Add(this._logTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lightIndefiniteProgress1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InitializeOnlineDeviceDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.InitializeOnlineDeviceDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
