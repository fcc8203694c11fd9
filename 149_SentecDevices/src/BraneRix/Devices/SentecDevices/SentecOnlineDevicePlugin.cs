/*
 * Registers two device kinds with the plugin system: a network-attached online device and a
 * virtual serial device. SantecOnlineDevicePlugin creates SentecOnlineDevice and a
 * SentecOnlineDeviceListener for discovery. SentecVirtualDevicePlugin creates SentecVirtualDevice
 * and supplies no listener. The virtual device saves a PIN value and a Bluetooth address through
 * its settings bag, and it rebuilds its recording template each time those settings load.
 */
using System;

namespace BraneRix.Devices.SentecDevices
{
	using ComponentModel;
    using CommonStrings;

	/// <summary>
	/// Defines is the plugin associated with the SantecDeivce. This allows generic interaction
	/// with this type of device.
	/// </summary>
	public class SantecOnlineDevicePlugin : DevicePlugin
	{
		public override string ID
		{
			get { return "TelmeTec.SenTecSDMOnlineManual"; }
		}

		public override string Name
		{
			get { return Strings.SentecSDMOnlineName; }
		}

		public override bool CanCreate
		{
			get { return true; }
		}

		public override bool IsVirtual
		{
			get { return false;}
		}

		public override string Description
		{
			get { return Strings.SenTecSDMOnlineDescription; }
		}

		public override IDevice CreateDevice()
		{
			return new SentecOnlineDevice();
		}

		public override IDeviceListener CreateListener()
		{
			return new SentecOnlineDeviceListener();
		}

		public override DeviceCategory Category
		{
			get { return DeviceCategory.SensorDevice; }
		}
	}

	public class SentecVirtualDevice : DataEngine.DeviceSupport.DeviceBase, IVirtualDevice
	{
		private string _serialNumber;
		private string _bda;

		public SentecVirtualDevice() 
		{ 
			CreateSPPTemplate();
		}

		private void CreateSPPTemplate() 
		{
			// Runs from the constructor, while _bda is still null, and again after settings load,
			// so the template uses the stored address.
			base.RecordingTemplate = SentecUtilities.GetRecordingSPPTemplate(
				ID, _bda, string.Empty);
		}

		#region ISensorDevice Members

		public override RecordingTemplate RecordingTemplate 
		{
			get { return base.RecordingTemplate; }
			// Assignments are ignored; the template changes only through CreateSPPTemplate.
			set {} 
		}

	

		public override string Name
		{
			get {return Strings.SentecSDMName;}
		}

		public override string ID
		{
			// Same string as SentecVirtualDevicePlugin.ID.
			get { return "TelmeTec.SenTecSDMSerial"; }
		}

		public override string Serial
		{
			// The serial reported is the Bluetooth address, not the value held in _serialNumber.
			get { return _bda; }
		}

		public override DeviceCategory Category
		{
			get { return DeviceCategory.SensorDevice;}
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0); }
	
		}

		protected override void OnLoadSettings(PropertyBag properties)
		{
			base.OnLoadSettings(properties);

			// A key that is missing or not a string leaves the current field value unchanged.
			if (properties.ValueExists("PinNumber", typeof(string)))
				_serialNumber = (string) properties["PinNumber"];

			if (properties.ValueExists("BluetoothAddress", typeof(string)))
				_bda = (string) properties["BluetoothAddress"];

			CreateSPPTemplate();
		}

		protected override void OnSaveSettings(PropertyBag properties)
		{
			base.OnSaveSettings(properties);

			// Both keys are always written, even while the fields are still null.
			properties["PinNumber"] = _serialNumber;
			properties["BluetoothAddress"] = _bda;
		}

		public string[] SupportedDevices
		{
			get 
			{ 
				// A new three-element array is built on each call, so a caller's changes do not
				// affect later calls.
				var devices = new[]
				{
					"TelmeTec.Z4Device",
					"TelmeTec.A1Device",
					"TelmeTec.A1OnlineDevice",
				};

				return devices;
			}
		}

		public object GetSerialDecoder()
		{
			// The decoder receives the current Recording together with this device's ID and its
			// Bluetooth-address serial.
			return new SentecSerialDecoder(Recording, ID, Serial);
		}

		#endregion

		#region ICommunicationDevice Members

		public bool RequiresPinNumber
		{
			get { return false; }
		}

		public bool RequiresBluetoothID
		{
			get { return true; }
		}

		#endregion
	}

	public class SentecVirtualDevicePlugin : DevicePlugin
	{
		public override string ID
		{
			get { return "TelmeTec.SenTecSDMSerial"; }
		}

		public override string Name
		{
			get { return Strings.SentecSDMName; }
		}

		public override bool CanCreate
		{
			get { return true; }
		}

		public override bool IsVirtual
		{
			get { return true;}
		}

		public override string Description
		{
			get { return Strings.SenTecSDMDescription; }
		}

		public override IDevice CreateDevice()
		{
			return new SentecVirtualDevice();
		}

		public override IDeviceListener CreateListener()
		{
			// Returns null, so this plugin provides no discovery listener.
			return null;
		}

		public override DeviceCategory Category
		{
			get { return DeviceCategory.SensorDevice; }
		}
	}
}
