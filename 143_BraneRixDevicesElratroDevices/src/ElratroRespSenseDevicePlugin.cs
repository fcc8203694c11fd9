/*
 * Registers the RespSense device type with the plugin system. It supplies the identity, name and
 * category shared with ElratroRespSenseDevice, creates device instances, and describes the one SPP
 * serial channel they use. It limits the device to online recordings and reports how it is
 * identified under a parent device.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.ElratroDevices
{
	public class ElratroRespSenseDevicePlugin : DevicePlugin
	{
		public override string ID
		{
			get
			{
				// Must match ElratroRespSenseDevice.TypeID.
				return "9E8D0C28-5749-41F2-837C-5FB08723ECC8";
			}
		}
		public override string Name
		{
			get
			{
				return Strings.ElratroRespSenseName;
			}
		}
		public override bool IsVirtual
		{
			get
			{
				return true;
			}
		}
		public override string Description
		{
			get
			{
				return Strings.ElratroRespSense_Description;
			}
		}
		public override IDevice CreateDevice(DeviceInformation deviceInfo)
		{
			// Applies the stored properties to the new device before returning it.
			ElratroRespSenseDevice elratroRespSenseDevice = new ElratroRespSenseDevice();
			elratroRespSenseDevice.LoadProperties(deviceInfo.Properties);
			return elratroRespSenseDevice;
		}
		public override IDevice CreateDevice()
		{
			return new ElratroRespSenseDevice();
		}
		public override DeviceCategory Category
		{
			get
			{
				return DeviceCategory.CO2;
			}
		}
		public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
		{
			return recordingType == RecordingTypeEnum.Online;
		}
		public override SPPTemplates SppChannels
		{
			get
			{
				// Bluetooth id and serial are left empty here. Pin size 9 matches the template
				// built by the device.
				return ElratroUtilities.CreateSppTemplates("9E8D0C28-5749-41F2-837C-5FB08723ECC8", string.Empty, string.Empty, 9);
			}
		}
		/// <summary>
		/// Only an exact, case-sensitive match on the first id in the device's SupportedDevices
		/// gives Pear. parentDeviceId must not be null, because Equals is called on it.
		/// </summary>
		public override DeviceIdentificationType IdentificationType(string parentDeviceId)
		{
			if (parentDeviceId.Equals("5AAFA5E7-7959-4CF2-A519-AF8381963A2D"))
			{
				return DeviceIdentificationType.Pear;
			}
			return DeviceIdentificationType.Passive;
		}
	}
}
