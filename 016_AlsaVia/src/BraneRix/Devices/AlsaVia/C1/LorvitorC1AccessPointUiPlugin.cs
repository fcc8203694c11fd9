using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.C1;
using BraneRix.UI.Forms.Controls.DeviceManager;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices.AlsaVia.C1
{
	/// <summary>
	/// UI plugin for the C1 network unit; every handler it registers is keyed by
	/// LorvitorC1DownloadDevice.DefaultId, which must match DeviceID.
	/// </summary>
	public class LorvitorC1AccessPointUiPlugin : DeviceUIPlugin
	{
		#region Properties

		public override Image LargerImage => ImageResources.GetPowerIcon();
		public override Image LargeImage => ImageResources.GetPlaceholderImage();
		public override Image SmallImage => ImageResources.GetCalibrationIcon();
		/// <summary>
		/// The text is built at each read, with Strings.LorvitorC1 put in and "\n" separating the
		/// numbered functions.
		/// </summary>
		public override string Description => "The Lorvitor C1 Unit has a built-in AP that is used to allow a user to set" +
		                                      $" the {Strings.LorvitorC1} client's address to a static value other than what was available by the DHCP server."+
		                                      "\n This plug-in allows the user to do the following functions:"+
		                                      "\n1) Set the device's static ip address"+
		                                      "\n2) Set the device's listening IP address"+
		                                      "\n3) Set the device's listening port."+
		                                      "\n4) Start the device connection configuration wizard.";

		public override string DeviceID => LorvitorC1DownloadDevice.DefaultId;
		/// <summary>
		/// The flags are OR-ed, so the unit reports both download and acquisition capability.
		/// </summary>
		public override DeviceUICaps Caps => DeviceUICaps.Download | DeviceUICaps.Acquisition;
		public override string ID => "{A9DC6ECD-56F2-4ED1-9218-47F3DE9A3866}";
		public override string Name => Strings.LorvitorC1;
		public override bool DisplaySerialNumber => true;

		#endregion Properties

		#region Overrides

		/// <summary>
		/// This always returns false and UpgradeFirmware below throws. RegisterUIHandlers registers
		/// no FirmwareSetup handler for this device.
		/// </summary>
		public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
		{
			return false;
		}

		public override void UpgradeFirmware(IWorkspace workspace,IDevice device)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// ConnectionSetup gets the one-page configuration wizard and ConnectionSettings gets the
		/// two-page connection wizard, both keyed by the same id.
		/// </summary>
		public override void RegisterUIHandlers(IDeviceUIHandler handler)
		{
			handler.RegisterCallbackHandler(LorvitorC1DownloadDevice.DefaultId, DeviceUIPlugin.IsActivated, new DeviceUIBoolean(IsActivated));

			handler.RegisterCallbackHandler(LorvitorC1DownloadDevice.DefaultId, DeviceUIPlugin.ConnectionSetup, new DeviceUIWizard(C1Configuration));

			handler.RegisterCallbackHandler(LorvitorC1DownloadDevice.DefaultId, DeviceUIPlugin.ConnectionSettings, new DeviceUIWizard(C1Connection));

			handler.RegisterCallbackHandler(LorvitorC1DownloadDevice.DefaultId, DeviceUIPlugin.AcquisitionTemplate,
				new DeviceUITemplate(C1RecordingTemplateDialog));
		}


		public override List<DeviceDescription> DeviceDescriptions(DeviceInformation deviceInformation)
		{

			var list = base.DeviceDescriptions(deviceInformation);

			// The device serial is shown under the MAC address label.
			list.Add(
				new DeviceDescription
				{
					Description = Strings.MacAddress,
					Value = deviceInformation.Serial
				});

			// This contacts the unit. A null result adds no license row, false shows the basic
			// license and true shows the DC-licensed value.
			var c1LicenseInfo = C1DataChannelLicensed(deviceInformation);
			if (c1LicenseInfo != null)
			{
				list.Add(
					c1LicenseInfo == false
						? new DeviceDescription(){Description = Strings.License, Value = Strings.Basic__license}
						: new DeviceDescription(){Description = Strings.License, Value = Strings.DCLicensed});
			}
			return list;
		}

		/// <summary>
		/// The result comes from the unit's license when GetC1License returns one. Otherwise it is
		/// the DcLicensed value already stored on deviceInformation.
		/// </summary>
		private bool? C1DataChannelLicensed(DeviceInformation deviceInformation)
		{

			// Requires a "ControlURI" entry in Properties (the C1's address); the dictionary indexer throws if it is
			// absent.
			var c1NetworkComm = new C1NetworkCommunication(new Uri($"http://{deviceInformation.Properties["ControlURI"]}/config"), deviceInformation.Serial,
				deviceInformation.HashedPassword);

			var license = c1NetworkComm.GetC1License();
			// After a successful license read that set a new password, the new value is written
			// back to deviceInformation.HashedPassword, so later connections built from this
			// object use it.
			if (license != null && c1NetworkComm.NewPasswordSet)
			{
				deviceInformation.HashedPassword = c1NetworkComm.Password;
			}
			return license?.DcChannelsLicensed ?? deviceInformation.DcLicensed;

		}

		private RecordingTemplate C1RecordingTemplateDialog(IWorkspace workspace, string device, RecordingTemplate recordingtemplate,
			Func<string, string, bool> forcerefresh)
		{

			// With no workspace there is nothing to parent the dialog to, so no template is
			// returned.
			if (workspace == null) { return null; }

			var recordingTemplateWizard = new LorvitorC1ADCRecordingTemplateWizard(workspace, recordingtemplate, device, false,forcerefresh);

			// The wizard is disposed once the modal dialog closes, after RecordingTemplate has
			// been read.
			using (recordingTemplateWizard)
			{
				// The `as` cast gives a null parent when the workspace offers no IWin32Window
				// service.
				var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

				// Any result other than OK, such as Cancel, discards the edits and returns null.
				return recordingTemplateWizard.ShowDialog(parent) != DialogResult.OK ? null : recordingTemplateWizard.RecordingTemplate;
			}

		}

		#endregion Overrides

		#region private helpers

		/// <summary>
		/// This counts the device as activated unless the status code is exactly
		/// NoExistingNetworkConnection. Any other code, including other failure codes, returns
		/// true.
		/// </summary>
		private bool IsActivated(DeviceInformation deviceInfo)
		{
			var c1NetworkComm = new C1NetworkCommunication(new Uri($"http://{deviceInfo.Properties["ControlURI"]}/config"), deviceInfo.Serial,
				deviceInfo.HashedPassword);

			return !(c1NetworkComm.GetC1NetworkStatus().ReturnCode == ReturnCode.NoExistingNetworkConnection);
		}

		/// <summary>
		/// The ConnectionSetup wizard consists of the network configuration page alone, with no
		/// connection control.
		/// </summary>
		private UserControl[] C1Configuration(IWorkspace workspace, DeviceInformation deviceInformation)
		{
			var page = new LorvitorC1NetworkConfigurationPage(deviceInformation);
			return new UserControl[] {page };
		}

		/// <summary>
		/// One LorvitorC1ConnectionControl is shared by both pages. The connection page comes first
		/// and the network configuration page second.
		/// </summary>
		private UserControl[] C1Connection(IWorkspace workspace, DeviceInformation deviceInformation)
		{
			var wizard = new LorvitorC1ConnectionControl(deviceInformation);

			var pages = new UserControl[]
			{
				new DeviceConnectionPage(wizard, ImageResources.GetPlaceholderImage(), deviceInformation.TypeName, deviceInformation.DeviceSummary, string.Empty),
				new LorvitorC1NetworkConfigurationPage(deviceInformation, wizard)
			};

			return pages;
		}

		#endregion
	}
}
