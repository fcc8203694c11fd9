/*
 * Provides the T3S device UI. It marks the device as resettable and registers configuration,
 * firmware update and recording-template handlers keyed by DeviceID. Configuration checks the
 * device's format first, then starts pressure calibration and opens the T3 configure dialog.
 * Templates reuse the T3 recording template wizard. Firmware availability compares the parsed
 * version with LorvitorDeviceConstants.Versions.T3SFirmware.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.Common;
using QuadeZo.QuadeZo.T3s;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia;
using BraneRix.Devices.AlsaVia.Common;
using BraneRix.Devices.AlsaVia.T3;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices.AlsaVia.T3S
{
	public class LorvitorT3SDeviceUIPlugin : DeviceUIPlugin
	{
		#region Properties

		public override System.Drawing.Image LargerImage => ImageResources.GetRecordIcon();

		public override System.Drawing.Image LargeImage => ImageResources.GetRecordIcon();

		public override System.Drawing.Image SmallImage => ImageResources.GetRecordIcon();


		public override string DeviceID => LorvitorT3sDownloadDevice.DefaultId;
		public override DeviceUICaps Caps => DeviceUICaps.Acquisition;
		public override string ID => "{1e16ff97-ccc0-4992-a256-b20734564996}";
		public override string Name => Strings.LorvitorT3S;



		#endregion Properties

		/// <summary>
		/// Determines whether the device supports resetting.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is resettable; otherwise, <c>false</c>.
		/// </value>
		public override bool Resettable => true;


		public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
		{
            Version actual;
			// Another device type or an unparseable version string means no upgrade is offered.
			if (deviceInfo.Id != DeviceTypes.LorvitorT3S ||
				!Version.TryParse(deviceInfo.FirmwareVersion, out actual))
			{
				return false;
			}

			var wanted = LorvitorDeviceConstants.Versions.T3SFirmware;

            // This is a strict comparison, so a device already at the wanted version gets no
            // upgrade.
            return actual < wanted;
		}

		public override void RegisterUIHandlers(IDeviceUIHandler handler)
		{
			// ConfigureDevice and MyRecordingTemplateDialog are static, so these delegates hold no
			// reference to the plugin.
			handler.RegisterCallbackHandler(DeviceID, ConnectionSetup, new DeviceUIBasic(ConfigureDevice));
			handler.RegisterCallbackHandler(DeviceID, FirmwareSetup, new DeviceUIBasic(this.UpgradeFirmware));
			handler.RegisterCallbackHandler(DeviceID, AcquisitionTemplate, new DeviceUITemplate(MyRecordingTemplateDialog));
        }

		private static void ConfigureDevice(IWorkspace workspace, IDevice device)
		{
			// A device of any other concrete type makes this cast throw InvalidCastException.
			var nDevice = (LorvitorT3sDownloadDevice)device;
			// On an invalid format the current device is cleared and no calibration or dialog
			// follows.
			if (!DeviceUiUtilities.DeviceFormatIsValid(nDevice))
			{
				workspace.CurrentDevice = null;
				return;
			}

			// Pressure calibration is started before the configure dialog opens.
			nDevice.StartPressureCalibration();

			var dialog = new LorvitorT3ConfigureDeviceDialog(workspace, workspace.SubjectInfo, device);

			using (dialog)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				dialog.ShowDialog(parent);
			}
		}

		public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
		{
			var dialog = new UpdateFirmwareDialog(workspace);

			using (dialog)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				dialog.ShowDialog(parent);
			}
		}

		private static RecordingTemplate MyRecordingTemplateDialog(IWorkspace workspace, string device, RecordingTemplate recordingtemplate,
			Func<string, string, bool> forcerefresh)
		{
			// A null workspace yields no template, and a non-OK dialog result returns null below.
			if (workspace == null) return null;
			var recordingTemplateWizard = new LorvitorT3RecordingTemplateWizard(workspace, recordingtemplate, false, forcerefresh);

			using (recordingTemplateWizard)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

				return recordingTemplateWizard.ShowDialog(parent) != DialogResult.OK ? null : recordingTemplateWizard.RecordingTemplate;
			}
		}
	}
}
