/*
 * Device UI plugin for the device ID "TelmeTec.A1Device". RegisterUIHandlers maps command names
 * such as "ConfigureDevice", "RecordingTemplate" and "UpgradeFirmware" to private callbacks
 * through the IDeviceUIHandler. The configure, template and firmware callbacks open modal dialogs
 * owned by the IWin32Window taken from the workspace's services, and they dispose of each dialog
 * when it closes. The recording, calibration and impedance callbacks have empty bodies or return
 * an empty page array. FirmwareUpgradeAvailable compares the device's reported firmware version
 * against LorvitorDeviceConstants.Version_PSGFirmware.
 */
using System;
using System.Windows.Forms;

using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DataDescriptors;
using BraneRix.DataEngine.DataDescriptors.Export;
using BraneRix.DataEngine.DeviceSupport;
using System.Drawing;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.PSG
{
	/// <summary>
	/// User interface plugin for the Lorvitor PSG device
	/// </summary>
	public sealed class LorvitorPSGDeviceUIPlugin : DeviceUIPlugin
	{
		/// <summary>
		/// Returns an empty array, so the recording wizard receives no pages from this plugin.
		/// </summary>
		private UserControl[] StartRecording(IWorkspace workspace, IDevice device)
		{
			return new UserControl[]{};
		}

		private void ConfigureDevice(IWorkspace workspace, IDevice device)
		{
			// The dialog's result is not inspected; the using block disposes of it once the modal
			// dialog closes.
			using (var dialog = new LorvitorPSGDeviceConfigurationWizard(workspace, workspace.SubjectInfo))
			{
                var handle = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(handle);
			}
		}

		private void StartCalibration(IWorkspace workspace, IDevice device)
		{
		}

		private void StartImpedanceCheck(IWorkspace workspace, IDevice device)
		{
		}

		/// <summary>
		/// Returns the same template object that was passed in when the wizard closes with OK. It
		/// returns null on any other result or when workspace is null. validateName is handed to
		/// the wizard unchanged.
		/// </summary>
		private RecordingTemplate CreateRecordingTemplate(IWorkspace workspace, string deviceID, RecordingTemplate template, Func<string, string, bool> validateName)
		{
            
			if(workspace == null)
                return null;
			
			using (var dialog = new LorvitorPSGRecordingTemplateWizard(workspace, template, deviceID, true, validateName))
			{
                var handle = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                // Only DialogResult.OK counts as success; cancelling or closing the wizard falls
                // through to the null return.
                if(dialog.ShowDialog(handle) == DialogResult.OK)
                    return template;
			}
            
            // Cannot configure
			return null;
		}

		/// <see cref="PlugIn.LargerImage"/>
        public override Image LargerImage
        {
            get { return Resources.LorvitorPSGDeviceImage; }
        }

		/// <see cref="PlugIn.LargeImage"/>
        public override Image LargeImage
        {
            get { return Resources.LorvitorPSGDeviceImage; }
        }

		/// <see cref="PlugIn.SmallImage"/>
        public override Image SmallImage
        {
            get { return Resources.Lorvitor_PSG_Front_Small; }
        }

		/// <see cref="DevicePlugIn.DeviceID"/>
        public override string DeviceID
		{
            // RegisterUIHandlers registers every callback under this ID, and
            // FirmwareUpgradeAvailable checks devices against the same string.
            get { return "TelmeTec.A1Device"; }
		}

		/// <see cref="DeviceUIPlugIn.FirmwareUpgradeAvailable"/>
        public override bool FirmwareUpgradeAvailable(IDevice device)
		{
			// Devices with any other ID never report an available upgrade.
			if (device.ID != "TelmeTec.A1Device")
				return false;

            // Convert the device firmware into a version number; may fail which is fine 
            var baseVersion = LorvitorDeviceConstants.Version_PSGFirmware;
            Version currentDeviceVersion;
            // Any "+" is removed before parsing, so "1.4+" is read as 1.4 and reports an upgrade
            // when it is lower than the constant. A string that still fails to parse gives false.
            if(Version.TryParse(device.DeviceInfo.FirwareVersion.Replace("+", ""),  out currentDeviceVersion))
				if (currentDeviceVersion < baseVersion)
                    return true;
			return false;
		}

		/// <see cref="DeviceUIPlugin.RegisterUIHandlers"/>
		public override void RegisterUIHandlers(IDeviceUIHandler handler)
		{
			// Start recording
			handler.RegisterCallbackHandler(DeviceID, "StartRecording", new DeviceUIWizard(StartRecording));
			// Calibration Mode
			handler.RegisterCallbackHandler(DeviceID, "StartCalibration", new DeviceUIBasic(StartCalibration));
			// Impedance Check
			handler.RegisterCallbackHandler(DeviceID, "StartImpedanceCheck", new DeviceUIBasic(StartImpedanceCheck));
            // Template
            handler.RegisterCallbackHandler(DeviceID, "RecordingTemplate", new DeviceUITemplate(CreateRecordingTemplate));
			// Configure device wizard
			handler.RegisterCallbackHandler(DeviceID, "ConfigureDevice", new DeviceUIBasic(ConfigureDevice));
            // Firmware
            handler.RegisterCallbackHandler(DeviceID, "UpgradeFirmware", new DeviceUIBasic(UpgradeFirmware));

		}

        /// <summary>
        /// Shows the firmware dialog modally for the workspace, owned by the workspace window.
        /// </summary>
        private void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
            using (var dialog = new UpdateFirmwareDialog(workspace))
            {
                var handle = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(handle);
            }
        }

		/// <see cref="PlugIn.ID"/>
        public override string ID { get { return "TelmeTec.A1DeviceUI"; } }

		/// <see cref="PlugIn.Name"/>
        public override string Name { get { return Strings.LorvitorA1Ambulatory; } }

		/// <see cref="DeviceUIPlugIn.Caps"/>
        public override DeviceUICaps Caps { get { return (DeviceUICaps.AttachToWorkspace | DeviceUICaps.RecordingHandler | DeviceUICaps.RecordingTemplateHandler); } }
	}
}
