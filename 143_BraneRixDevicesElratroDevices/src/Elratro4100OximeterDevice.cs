using System;
using BraneRix.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ElratroDevices
{
	/// <summary>
	/// Represents a Elratro 4100 Bluetooth device
	/// </summary>
	public class Elratro4100OximeterDevice : DeviceBase, IVirtualDevice
	{
		string m_pinNumber;

		/// <summary>
		/// The constructor for the Elratro 4100 object
		/// </summary>
		public Elratro4100OximeterDevice()
		{
			// The template is built here before any PIN is loaded, so its serial is null until
			// OnLoadSettings supplies one.
			UpdateRecordingTemplate();
		}

		private void UpdateRecordingTemplate()
		{
			// The template captures ID and Serial when it is built, so it must be rebuilt each
			// time the PIN changes.
			base.RecordingTemplate = new RecordingTemplate(ID, String.Empty, Serial, 6);
		}

		/// <summary>
		/// The recording template used by this device 
		/// </summary>
		public override RecordingTemplate RecordingTemplate
		{
			get
			{
				return base.RecordingTemplate;
			}
			// Assignments are ignored. The fixed template is set only through
			// base.RecordingTemplate in UpdateRecordingTemplate.
			set
			{
				// Do nothing
				// This device uses a fixed recording template
			}
		}

		/// <summary>
		/// Name of this device
		/// </summary>
		public override string Name
		{
			get
			{
				return Strings.Elratro4100Name;
			}
		}

		/// <summary>
		/// Device ID corresponding to the PluginID of the Device
		/// </summary>
		public override string ID
		{
			get
			{
				return ElratroOximeterHelper.OximeterPluginID;
			}
		}

		/// <summary>
		/// The unit serial number of this device
		/// This is the same as the PIN for this device
		/// </summary>
		public override string Serial
		{
			// This is null until settings containing a PIN have been loaded.
			get { return m_pinNumber; }
		}

		/// <summary>
		/// The version number of this device
		/// </summary>
		public override Version Version
		{
			get { return new Version(1, 0, 0); }
		}

		/// <summary>
		/// The category of this device
		/// </summary>
		public override DeviceCategory Category
		{
			get { return DeviceCategory.Oximeter; }
		}

		/// <summary>
		/// Overridden function to load device settings
		/// </summary>
		/// <param name="properties">Property collection</param>
		override protected void OnLoadSettings(PropertyBag properties)
		{
			base.OnLoadSettings(properties);
			// Only a string PIN is taken. If the PIN is missing or has another type, the current
			// PIN and template are kept.
			if (properties.ValueExists(Strings.PropertyBagPin, typeof(string)))
			{
				m_pinNumber = (string)properties[Strings.PropertyBagPin];
				// Rebuild the template so that it carries the new serial.
				UpdateRecordingTemplate();
			}
		}

		/// <summary>
		/// Overridden function to save device settings
		/// </summary>
		/// <param name="properties">Property collection</param>
		override protected void OnSaveSettings(PropertyBag properties)
		{
			base.OnSaveSettings(properties);
			// The PIN is written even when null, that is, when none was ever loaded.
			properties[Strings.PropertyBagPin] = m_pinNumber;
		}

		/// <summary>
		/// Property to get the list of supported devices
		/// </summary>
		public string[] SupportedDevices
		{
			get
			{
				return new string[] { Strings.MicroModelName };
			}
		}


		/// <summary>
		/// Method to get the serial decoder for this device.
		/// </summary>
		/// <returns>The serial decoder</returns>
		public object GetSerialDecoder()
		{
			// Each call returns a new decoder bound to the current Recording.
			return new ElratroOximeterSerialDecoder(Recording, this);
		}

		/// <summary>
		/// Property to return whether this device requires a PIN number.
		/// </summary>
		public bool RequiresPinNumber
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Property to return whether this device requires a Bluetooth ID.
		/// </summary>
		public bool RequiresBluetoothID
		{
			get
			{
				return false;
			}
		}

	}
}
