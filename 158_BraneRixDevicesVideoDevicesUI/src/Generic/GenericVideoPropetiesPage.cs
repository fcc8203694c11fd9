/*
 * A wizard page that edits a device's generic video source settings: capture device, screen
 * recording, video file or IP camera, plus credentials and a delay. Values flow from the device's
 * property bag into the page properties (LoadProperties), then into the controls
 * (PopulateControls). Change handlers write control values back into the properties and raise
 * status changes. SaveProperties writes everything back to the bag when the page is left or
 * applied. One VideoGrabber is shared by all methods: it lists capture devices and their formats,
 * and drives a live preview inside the test panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.DeviceSupport;
using Lorvitor.DataManagement.Network;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms;
using VidGrab;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
	public partial class GenericVideoPropetiesPage : WizardPage
	{
		/// <summary>
		/// Device record owned by the wizard; this page reads and writes its Properties and may
		/// replace its Serial.
		/// </summary>
		private readonly DeviceInformation _deviceInfo;
		/// <summary>
		/// Used both to enumerate devices and formats and to run the preview, so its VideoSource
		/// and VideoDevice settings are changed by several methods.
		/// </summary>
		private readonly VideoGrabber _videograbber = new VideoGrabber();

		public GenericVideoPropetiesPage(DeviceInformation deviceInfo)
		{
			InitializeComponent();
			_deviceInfo = deviceInfo;
			// A device with no serial gets a new GUID string at construction; the IP camera finder
			// may later overwrite it.
			if (string.IsNullOrEmpty(_deviceInfo.Serial))
			{
				_deviceInfo.Serial = Guid.NewGuid().ToString();
			}
			Title = Strings.VideoProperties;
			Description = Strings.VideoPropertiesDescription;
		}

		/// <summary>
		/// Validity depends only on the source kind. A capture device needs a device id, screen
		/// recording is always valid, and a file or IP camera needs a non-empty path or URL. Any
		/// other source value gives false.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				var result = false;
				if (VideoSource == TVideoSource.vsvfw)
				{
					result = !string.IsNullOrEmpty(VideoDeviceId);
				}
				else if (VideoSource == TVideoSource.vsScreenRecording)
				{
					result = true;
				}
				else if (VideoSource == TVideoSource.vsFile ||
						 VideoSource == TVideoSource.vsIPCamera)
				{
					result = !string.IsNullOrEmpty(FileOrURL);
				}
				return result; 
			}
		}

		/// <summary>
		/// URL templates loaded in the Load handler; PopulateUrlEntries does nothing while this is
		/// still null.
		/// </summary>
		private IEnumerable<IPCameraEntry> _ipCameras;

		/// <summary>
		/// Runs when the page loads. It reads the camera CSV from the video profile folder, fills
		/// the controls from the device properties, matches the grabber background to the page
		/// colour, parents the grabber's video window to the test panel and subscribes to its log
		/// messages.
		/// </summary>
		private void LorvitorT1TemplatePropetiesPage_Load(object sender, EventArgs e)
		{
			var csvPath = Path.Combine(PathInfo.VideoProfilePath, "IPCameras.csv");
			_ipCameras = IPCameraEntry.LoadFromCSV(csvPath);

			InitializeVideoFromDevice();
			_videograbber.LicenseString = "<VIDEOGRABBER_LICENSE_KEY>";
			_videograbber.LicenseString = "<VIDEOGRABBER_RTSP_LICENSE_KEY>";
			_videograbber.BackgroundColor = ColorTranslator.ToOle(BackColor);
			_videograbber.SetParentWindow(_videoTestPanel.Handle);
			_videograbber.OnLog += _videograbber_OnLog;
		}

		/// <summary>
		/// Log events may arrive off the UI thread; the handler then re-posts itself with
		/// BeginInvoke and returns, so the text box is only written on the UI thread. Each entry is
		/// severity, a colon, the message, then a newline.
		/// </summary>
		void _videograbber_OnLog(object sender, TOnLogEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<TOnLogEventArgs>(_videograbber_OnLog), sender, e);
				return;
			}
			_logTextBox.AppendText(String.Format(@"{0}: {1}" + Environment.NewLine, e.severity, e.infoMsg));
		}

		/// <summary>
		/// Re-reads the properties and rebuilds every list each time the page is shown, so changes
		/// other pages made to the device properties appear here.
		/// </summary>
		public override void OnSetActive()
		{
			InitializeVideoFromDevice();
		}

		/// <summary>
		/// Leaving the page and applying both persist the current values to the device properties.
		/// </summary>
		public override void OnKillActive()
		{
			SaveProperties();
		}

		public override void OnApply()
		{
			SaveProperties();
		}

		// Properties
		public TVideoSource VideoSource { get; private set; }
		/// <summary>
		/// These properties mirror the controls. Integer values are zero-based combo box indexes,
		/// and -1 means nothing is selected.
		/// </summary>
		public string VideoDeviceId { get; private set; }
		public int VideoInput { get; private set; }
		public int VideoSize { get; private set; }
		public int VideoSubtype {
			get; private set; 
		}
		public int AnalogVideoStandard { get; private set; }
		public string FileOrURL { get; private set; }
		public string User { get; private set; }
		public string Password { get; set; }
		public int DisplayMonitor { get; set; }
		public bool ShowCursor { get; private set; }
		public string WindowName { get; set; }
		/// <summary>
		/// Loaded from "Video.Delay" ticks. SaveProperties reads the delay text box instead of this
		/// property.
		/// </summary>
		public TimeSpan VideoDelay { get; set; }

		private void InitializeVideoFromDevice()
		{
			LoadProperties();
			PopulateControls();
		}

		private void LoadProperties()
		{
			var properties = _deviceInfo.Properties;
			// The source defaults to IP camera when no key is stored. Enum.Parse throws if the
			// stored string is not a TVideoSource name.
			VideoSource = (TVideoSource)Enum.Parse(typeof(TVideoSource), properties.GetString("GenericVideo.Source", TVideoSource.vsIPCamera.ToString()));
			VideoDeviceId = properties.GetString("GenericVideo.DeviceId");
			// The -1 default means no index is chosen; PopulateEntries then leaves the matching
			// combo without a selection.
			VideoInput = properties.GetInt("GenericVideo.Input", -1);
			VideoSize = properties.GetInt("GenericVideo.Size", -1);
			VideoSubtype = properties.GetInt("GenericVideo.Subtype", -1);
			AnalogVideoStandard = properties.GetInt("GenericVideo.AnalogStandard", -1);
			FileOrURL = properties.GetString("GenericVideo.FileOrURL");
			User = properties.GetString("User");
			Password = properties.GetString("Password");
			DisplayMonitor = properties.GetInt("GenericVideo.MonitorNumber", -1);
			ShowCursor = properties.GetBool("GenericVideo.ShowCursor");
			WindowName = properties.GetString("GenericVideo.WindowName");
			// The delay is stored as ticks. For example, 5,000,000 ticks is 0.5 s, and the text
			// box later shows 0.5 from TotalSeconds.
			VideoDelay = TimeSpan.FromTicks(properties.GetInt("Video.Delay"));
		}

		private void SaveProperties()
		{
			// Save all of the properties
			var props = _deviceInfo.Properties;
			props["GenericVideo.Source"] = VideoSource.ToString();
			props["GenericVideo.DeviceId"] = VideoDeviceId;
			props["GenericVideo.Input"] = VideoInput;
			props["GenericVideo.Size"] = VideoSize;
			props["GenericVideo.Subtype"] = VideoSubtype;
			props["GenericVideo.AnalogStandard"] = AnalogVideoStandard;
			props["GenericVideo.FileOrURL"] = FileOrURL;
			props["User"] = User;
			props["Password"] = Password;
			props["GenericVideo.MonitorNumber"] = DisplayMonitor;
			props["GenericVideo.ShowCursor"] = ShowCursor;
			props["GenericVideo.WindowName"] = WindowName;
			// The delay stays 0 unless the source is an IP camera or a file, so every other source
			// stores zero.
			double delay = 0;

			if (VideoSource == TVideoSource.vsIPCamera || VideoSource == TVideoSource.vsFile)
			{
				DoubleUtils.TryParseInvariant(_videoDelayTextBox.Text, out delay);
			}
			// Seconds become ticks in an int: 1.5 s gives 15,000,000. The int holds at most
			// int.MaxValue ticks, about 214.7 seconds.
			props["Video.Delay"] = (int) TimeSpan.FromSeconds(delay).Ticks;
		}

		/// <summary>
		/// Rebuilds the device list from the grabber's CRLF-separated names and the monitor list
		/// from Screen.AllScreens. It then copies property values into the text boxes, selects the
		/// tab for the source, refreshes the URL templates and sets which controls are enabled.
		/// </summary>
		private void PopulateControls()
		{
			_videoDeviceComboBox.BeginUpdate();
			_videoDeviceComboBox.Items.Clear();
			foreach (var item in GetItems(_videograbber.VideoDevices))
			{
				_videoDeviceComboBox.Items.Add(item);
			}
			SelectActiveVideoDevice();
			_videoDeviceComboBox.EndUpdate();

			// Populate the monitor numbers
			_monitorNumberComboBox.BeginUpdate();
			_monitorNumberComboBox.Items.Clear();
			// Labels count from 1, but DisplayMonitor is the zero-based combo index. For example,
			// a first screen with a 1920x1040 working area shows "1: 1920x1040" and stores 0.
			var monitorNumber = 1;
			foreach (var screen in Screen.AllScreens)
			{
				_monitorNumberComboBox.Items.Add(string.Format("{0}: {1}x{2}", monitorNumber, screen.WorkingArea.Width, screen.WorkingArea.Height));
				monitorNumber++;
			}
			_monitorNumberComboBox.EndUpdate();

			_urlComboBox.Text = FileOrURL;
			_userTextBox.Text = User;
			_passwordTextBox.Text = Password;
			_windowNameTextBox.Text = WindowName;
			_showCursorCheckBox.Checked = ShowCursor;
			_videoDelayTextBox.Text = VideoDelay.TotalSeconds.ToString();

			// The -1 default passes this test and clears the selection. A stored index past the
			// last screen, such as 2 with two screens, falls back to 0.
			if (DisplayMonitor < _monitorNumberComboBox.Items.Count)
				_monitorNumberComboBox.SelectedIndex = DisplayMonitor;
			else
				_monitorNumberComboBox.SelectedIndex = 0;

			// Tab 0 holds capture device settings, tab 1 holds file or URL settings, and tab 2
			// holds screen recording settings.
			if (VideoSource == TVideoSource.vsvfw)
				tabControl1.SelectTab(0);
			else if (VideoSource == TVideoSource.vsScreenRecording)
				tabControl1.SelectTab(2);
			else
				tabControl1.SelectTab(1);

			PopulateUrlEntries();
			UpdateControls();
		}

		private void PopulateUrlEntries()
		{
			if (_ipCameras == null)
				return;

			var thisCamera = IPCameraEntry.FindForCamera(_deviceInfo.Properties.GetString("Manufacturer"),
				_deviceInfo.Properties.GetString("DeviceModel"), _ipCameras);
			_urlComboBox.BeginUpdate();
			_urlComboBox.Items.Clear();

			var ipAddress = _deviceInfo.Properties.GetString("IPAddress", "127.0.0.1");
			foreach (var entry in thisCamera)
			{
				// put the camera's IP address into the ConnectionURL

				_urlComboBox.Items.Add(DeviceUtilities.UpdateURL(entry.ConnectionURL, ipAddress));
			}

			_urlComboBox.EndUpdate();
		}

		/// <summary>
		/// Splits on CRLF and drops empty entries: "A\r\nB\r\n" gives ["A","B"], and an empty
		/// string gives no items.
		/// </summary>
		private string[] GetItems(string data)
		{
			return data.Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Disables every source-specific control, then enables the group for the current source.
		/// The capture branch also refreshes the format lists from the selected device. Each branch
		/// forces the matching tab and raises a status change, so the wizard re-checks IsValid.
		/// </summary>
		private void UpdateControls()
		{
			DisableControls();
			if (VideoSource == TVideoSource.vsvfw)
			{
				_videoSubTypeComboBox.Enabled = true;
				_windowNameTextBox.Enabled = true;
				_videoSizeComboBox.Enabled = true;
				_videoInputComboBox.Enabled = true;
				_videoDeviceComboBox.Enabled = true;
				_analogStandardComboBox.Enabled = true;
				UpdateVideoCaptureControls();
				tabControl1.SelectedIndex = 0;
			}
			else if (VideoSource == TVideoSource.vsScreenRecording)
			{
				_monitorNumberComboBox.Enabled = true;
				_showCursorCheckBox.Enabled = true;
				_windowNameTextBox.Enabled = true;
				UpdatescreenRecordingControls();
				tabControl1.SelectedIndex = 2;
			}
			else
			{
				_urlComboBox.Enabled = true;
				_userTextBox.Enabled = true;
				_passwordTextBox.Enabled = true;
				tabControl1.SelectedIndex = 1;
			}
			RaiseStatusChanged();
		}

		/// <summary>
		/// An empty id selects the first device, if there is one. Otherwise it picks the first list
		/// name that appears inside the stored id, ignoring case; for example, id "USB Camera #2"
		/// matches item "USB Camera". With no match, SelectedItem becomes null and the selection is
		/// cleared.
		/// </summary>
		private void SelectActiveVideoDevice()
		{
			if (string.IsNullOrEmpty(VideoDeviceId))
			{
				if (_videoDeviceComboBox.Items.Count > 0)
					_videoDeviceComboBox.SelectedIndex = 0;
			}
			else
			{
				var sel = _videoDeviceComboBox.Items.Cast<string>()
					.FirstOrDefault(x => VideoDeviceId.ToLower().Contains(x.ToLower()));
				_videoDeviceComboBox.SelectedItem = sel;
			}
		}

		/// <summary>
		/// Pushes the stored screen recording values back into the controls. DisplayMonitor must be
		/// -1 or a valid index, because SelectedIndex throws otherwise.
		/// </summary>
		private void UpdatescreenRecordingControls()
		{
			_monitorNumberComboBox.SelectedIndex = DisplayMonitor;
			_showCursorCheckBox.Checked = ShowCursor;
			_windowNameTextBox.Text = WindowName;
		}

		private void DisableControls()
		{
			_passwordTextBox.Enabled = false;
			_showCursorCheckBox.Enabled = false;
			_userTextBox.Enabled = false;
			_videoDeviceComboBox.Enabled = false;
			_videoInputComboBox.Enabled = false;
			_videoSizeComboBox.Enabled = false;
			_videoSubTypeComboBox.Enabled = false;
			_windowNameTextBox.Enabled = false;
			_analogStandardComboBox.Enabled = false;
			_urlComboBox.Enabled = false;
			_monitorNumberComboBox.Enabled = false;
			_windowNameTextBox.Enabled = false;
		}

		private void _videoDeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateVideoCaptureControls();
		}

		/// <summary>
		/// Reads the device id for the selected row from the grabber's id list and points the
		/// grabber at that device. Only then does it fill the standard, size, subtype and input
		/// lists, because those lists come from the device that is currently set.
		/// </summary>
		private void UpdateVideoCaptureControls()
		{
			VideoDeviceId = _videograbber.GetItemNameFromList(_videograbber.VideoDevicesId, _videoDeviceComboBox.SelectedIndex);
			_videograbber.VideoSource = VideoSource;
			_videograbber.VideoDevice = _videoDeviceComboBox.SelectedIndex;
			PopulateEntries(_analogStandardComboBox, _videograbber.AnalogVideoStandards, AnalogVideoStandard);
			PopulateEntries(_videoSizeComboBox, _videograbber.VideoSizes, VideoSize);
			PopulateEntries(_videoSubTypeComboBox, _videograbber.VideoSubtypes, VideoSubtype);
			PopulateEntries(_videoInputComboBox, _videograbber.VideoInputs, VideoInput);
			RaiseStatusChanged();
		}

		/// <summary>
		/// Disables the combo when the list is empty. The stored index is selected only when it is
		/// in range; for example, defaultEntry 3 with two items leaves nothing selected.
		/// </summary>
		private void PopulateEntries(ComboBox control, string entries, int defaultEntry)
		{
			var list = GetItems(entries);

			control.Enabled = list.Length > 0;
			control.BeginUpdate();
			control.Items.Clear();
			foreach (var item in list)
			{
				control.Items.Add(item);
			}
			control.EndUpdate();
			if (defaultEntry >= 0 && control.Items.Count > defaultEntry)
			{
				control.SelectedIndex = defaultEntry;
			}
		}

		/// <summary>
		/// Toggles the preview, using the tab control's Enabled state as the flag: disabled tabs
		/// mean a preview is running. Starting copies the current source's settings into the
		/// grabber, fits the video inside the panel, then locks the tabs and relabels the button.
		/// An exception thrown before the tabs are locked leaves the page in the stopped state.
		/// </summary>
		private void _testVideoButton_Click(object sender, EventArgs e)
		{
			// turn preview on/off
			if (tabControl1.Enabled)
			{
				try
				{
					_videograbber.VideoSource = VideoSource;
					if (VideoSource == TVideoSource.vsvfw)
					{
						// The device index is found by name from the stored id, not taken from the
						// combo index.
						_videograbber.VideoDevice = _videograbber.FindIndexInListByName(_videograbber.VideoDevicesId, VideoDeviceId, false, true);
						_videograbber.VideoInput = VideoInput;
						_videograbber.VideoSubtype = VideoSubtype;
						_videograbber.AnalogVideoStandard = AnalogVideoStandard;
						_videograbber.VideoSize = VideoSize;
					}
					else if (VideoSource == TVideoSource.vsScreenRecording)
					{
						_videograbber.ScreenRecordingMonitor = DisplayMonitor;
						_videograbber.ScreenRecordingWithCursor = ShowCursor;
						_videograbber.SetWindowRecordingByName(WindowName, false);
					}
					else if (VideoSource == TVideoSource.vsFile)
					{
						_videograbber.VideoSource_FileOrURL = FileOrURL;
						SetAuthentication();
					}
					else if (VideoSource == TVideoSource.vsIPCamera)
					{
						_videograbber.IPCameraURL = FileOrURL;
						SetAuthentication();
					}

					_videograbber.Display_AutoSize = false;
					_videograbber.Display_AspectRatio = TAspectRatio.arFitIn;
					_videograbber.SetLocation(0, 0, _videoTestPanel.Width, _videoTestPanel.Height);
					_videograbber.StartPreview();
					tabControl1.Enabled = false;
					_testVideoButton.Text = Strings.StopPreview;
				}
				catch
				{

				}
			}
			else
			{
				_videograbber.StopPreview();
				tabControl1.Enabled = true;
				_testVideoButton.Text = Strings.StartPreview;
			}
		}

		/// <summary>
		/// Opens the grabber's own video source dialog, then runs UpdateControls so the format
		/// lists are rebuilt from the grabber.
		/// </summary>
		private void _devicePropertiesButton_Click(object sender, EventArgs e)
		{
			_videograbber.ShowDialog(TDialog.dlgVideoSource);
			UpdateControls();
		}

		/// <summary>
		/// Each selection handler stores the zero-based index, so a cleared combo stores -1.
		/// </summary>
		private void _videoInputComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			VideoInput = _videoInputComboBox.SelectedIndex;
			RaiseStatusChanged();
		}

		private void _videoSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			VideoSize = _videoSizeComboBox.SelectedIndex;
			RaiseStatusChanged();
		}

		private void _videoSubTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			VideoSubtype = _videoSubTypeComboBox.SelectedIndex;
			RaiseStatusChanged();
		}

		private void _analogStandardComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			AnalogVideoStandard = _analogStandardComboBox.SelectedIndex;
			RaiseStatusChanged();
		}

		private void _fileOrUrlTextbox_TextChanged(object sender, EventArgs e)
		{
			FileOrURL = _urlComboBox.Text;
			RaiseStatusChanged();
		}

		private void _userTextBox_TextChanged(object sender, EventArgs e)
		{
			User = _userTextBox.Text;
			RaiseStatusChanged();
		}

		private void _passwordTextBox_TextChanged(object sender, EventArgs e)
		{
			Password = _passwordTextBox.Text;
			RaiseStatusChanged();
		}

		/// <summary>
		/// File sources use file-access authentication; every other source that reaches this
		/// method, in practice an IP camera, uses HTTP.
		/// </summary>
		private void SetAuthentication()
		{
			if (VideoSource == TVideoSource.vsFile)
			{
				_videograbber.SetAuthentication(TAuthenticationType.atFileAccess, User, Password);
			}
			else
			{
				_videograbber.SetAuthentication(TAuthenticationType.atHTTP, User, Password);
			}
		}

		private void _monitorNumberComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			DisplayMonitor = _monitorNumberComboBox.SelectedIndex;
			RaiseStatusChanged();
		}

		private void _showCursorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ShowCursor = _showCursorCheckBox.Checked;
			RaiseStatusChanged();
		}

		private void _windowNameTextBox_TextChanged(object sender, EventArgs e)
		{
			WindowName = _windowNameTextBox.Text;
			RaiseStatusChanged();
		}

		/// <summary>
		/// For an IP camera, OK with a selected camera stores its serial, manufacturer, model and
		/// IP address, rebuilds the URL templates and picks the first one; OK with no camera clears
		/// the URL. For a file, the chosen path is set as the text, and FileOrURL then follows
		/// through TextChanged. Other sources do nothing.
		/// </summary>
		private void _findIPCameraButton_Click(object sender, EventArgs e)
		{
			if (VideoSource == TVideoSource.vsIPCamera)
			{
				using (var x = new LocateIPCameraDialog())
				{
					if (x.ShowDialog(this) != DialogResult.OK)
						return;

					var selectedCamera = x.SelectedCamera;

					if (selectedCamera == null)
					{
						_urlComboBox.Text = string.Empty;
						return;
					}

					// The serial falls back to the camera's IP address when the camera reports no
					// serial number.
					_deviceInfo.Serial = string.IsNullOrEmpty(selectedCamera.DeviceSerialNumber)
						? selectedCamera.IPAddress.ToString()
						: selectedCamera.DeviceSerialNumber;
					_deviceInfo.Properties["Manufacturer"] = selectedCamera.DeviceManufacturer;
					_deviceInfo.Properties["DeviceModel"] = selectedCamera.DeviceModelNumber;
					_deviceInfo.Properties["IPAddress"] = selectedCamera.IPAddress.ToString();

					PopulateUrlEntries();

					if (_urlComboBox.Items.Count > 0)
						_urlComboBox.SelectedIndex = 0;
				}
			}
			else if (VideoSource == TVideoSource.vsFile)
			{
				// select a video file
				using (var x = new OpenFileDialog())
				{
					x.Multiselect = false;
					if (x.ShowDialog() != DialogResult.OK) 
						return;

					_urlComboBox.Text = x.FileName;
				}
			}
		}

		private void _urlComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Keeps FileOrURL in step with typed or selected text. Unlike the other handlers, it
		/// raises no status change.
		/// </summary>
		private void _urlComboBox_TextChanged(object sender, EventArgs e)
		{
			FileOrURL = _urlComboBox.Text;
		}
	}
}
