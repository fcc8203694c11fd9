// Written from its callers: the generic video camera's first "add" page, from its callers
// (GenericVideoDeviceUIPlugin.AddNewDevice; GenericVideoPropetiesPage reads the source it stores). The user picks where
// the video comes from; the choice is kept in the device's "GenericVideo.Source" property.
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Forms;
using VidGrab;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
	public class GenericVideoSourceSelectionPage : WizardPage
	{
		private readonly DeviceInformation _deviceInfo;
		private readonly RadioButton[] _sources;
		private static readonly TVideoSource[] Sources = { TVideoSource.vsIPCamera, TVideoSource.vsvfw, TVideoSource.vsFile, TVideoSource.vsScreenRecording };

		public GenericVideoSourceSelectionPage(DeviceInformation deviceInfo)
		{
			_deviceInfo = deviceInfo;
			Title = Strings.VideoSource;
			var texts = new[] { "IP camera", "Video capture device", "Video file or URL", "Screen recording" };
			_sources = new RadioButton[texts.Length];
			for (var i = 0; i < texts.Length; i++)
			{
				_sources[i] = new RadioButton { Text = texts[i], AutoSize = true, Left = 20, Top = 20 + 30 * i };
				_sources[i].CheckedChanged += (s, e) => RaiseStatusChanged();
				Controls.Add(_sources[i]);
			}
		}

		public override bool IsValid => SelectedSource != null;

		private TVideoSource? SelectedSource
		{
			get
			{
				for (var i = 0; i < _sources.Length; i++)
					if (_sources[i].Checked)
						return Sources[i];
				return null;
			}
		}

		public override void OnSetActive()
		{
			var source = _deviceInfo.Properties.GetString("GenericVideo.Source", TVideoSource.vsIPCamera.ToString());
			for (var i = 0; i < _sources.Length; i++)
				_sources[i].Checked = Sources[i].ToString() == source;
		}

		public override void OnKillActive() => OnApply();

		public override void OnApply()
		{
			if (SelectedSource != null)
				_deviceInfo.Properties["GenericVideo.Source"] = SelectedSource.ToString();
		}
	}
}
