/*
 * Provides the T3 device UI: images, name and acquisition capability, plus three handlers keyed by
 * DeviceID for configuration, firmware update and recording templates. Each dialog is shown
 * modally under the workspace's IWin32Window service and disposed afterwards. Firmware
 * availability compares the reported version with LorvitorDeviceConstants.Versions.T3Firmware.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.T3;

namespace BraneRix.Devices.AlsaVia.T3
{
	public class LorvitorT3DeviceUIPlugin : DeviceUIPlugin
	{
		#region Properties

		public override string DeviceID => DeviceTypes.LorvitorT3;
		public override string ID => "{32e3b04f-b610-4654-a2f7-e6a2e89a5c54}";
		public override string Name => Lorvitor.CommonStrings.Strings.LorvitorT3;

		#endregion Properties


		public override System.Drawing.Image LargerImage => ImageResources.GetStopIcon();

		public override System.Drawing.Image LargeImage => ImageResources.GetStopIcon();

		public override System.Drawing.Image SmallImage => ImageResources.GetPauseIcon();

		private RecordingTemplate T3RecordingTemplateDialog(IWorkspace workspace, string device, RecordingTemplate recordingtemplate,
			Func<string, string, bool> forcerefresh)
		{

			// A null workspace yields no template.
			if (workspace == null) { return null; }

			var recordingTemplateWizard = new LorvitorT3RecordingTemplateWizard(workspace, recordingtemplate, false, forcerefresh);

			using (recordingTemplateWizard)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

				// Only an OK result returns the wizard's template. Cancel or close returns null.
				return recordingTemplateWizard.ShowDialog(parent) != DialogResult.OK ? null : recordingTemplateWizard.RecordingTemplate;
			}

		}

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            var wanted = LorvitorDeviceConstants.Versions.T3Firmware;
            Version actual;

            // This is true only when all three hold: the id is T3, the firmware string parses, and
            // it is older than wanted. An empty or malformed string fails TryParse and gives
            // false. A reported "2.1" has an undefined build part (-1), so it compares lower than
            // a wanted 2.1.0.
            return (deviceInfo.Id == DeviceTypes.LorvitorT3) && Version.TryParse(deviceInfo.FirmwareVersion, out actual) && (actual < wanted);
        }

        private void T3ConfigurationDialog(IWorkspace workspace, IDevice device)
		{

			// The dialog also receives the workspace's SubjectInfo along with the device.
			var dialog = new LorvitorT3ConfigureDeviceDialog(workspace, workspace.SubjectInfo, device);

			using (dialog)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				dialog.ShowDialog(parent);
			}

		}

		public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
		{
			// Only the workspace is handed to the dialog, not the device.
			var dialog = new UpdateFirmwareDialog(workspace);

			using (dialog)
			{
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				dialog.ShowDialog(parent);
			}
		}

		public override DeviceUICaps Caps => DeviceUICaps.Acquisition;

		/// <summary>
		/// ConnectionSetup opens the configuration dialog, FirmwareSetup the update dialog and
		/// AcquisitionTemplate the template wizard.
		/// </summary>
		public override void RegisterUIHandlers(IDeviceUIHandler handler)
		{
			handler.RegisterCallbackHandler(DeviceID, ConnectionSetup, new DeviceUIBasic(this.T3ConfigurationDialog));
			handler.RegisterCallbackHandler(DeviceID, FirmwareSetup, new DeviceUIBasic(this.UpgradeFirmware));
			handler.RegisterCallbackHandler(DeviceID, AcquisitionTemplate, new DeviceUITemplate(this.T3RecordingTemplateDialog));
		}

	}

}
