/*
 * Holds descriptive fields of one Bluetooth device as a plain mutable record. Every property reads
 * and writes its own backing field with no validation or change notification, so any value,
 * including null, can be stored.
 */
namespace BraneRix.ComponentModel {
	using System;

	/// <summary>
	/// Bluetooth device information
	/// </summary>
	public class BluetoothDeviceInfo {
		/// <summary>
		/// Null until assigned; the setter accepts a null or an empty BluetoothAddress alike.
		/// </summary>
		private BluetoothAddress _bda;

		private string _friendlyName;

		private string _serialNumber;

		private string _type;

		private string _name;

		/// <summary>
		/// Kept as the raw number; nothing here decodes its bits.
		/// </summary>
		private uint _class;

		///<summary>Constructor</summary> 
		public BluetoothDeviceInfo() {
		}

		/// <summary>BT Address</summary>
		public BluetoothAddress BDA {
			get { return (_bda); }

			set { _bda = value; }
		}

		/// <summary>Friendly name</summary>
		public string FriendlyName {
			get { return (_friendlyName); }

			set { _friendlyName = value; }
		}

		/// <summary>Serial number</summary>
		public string SerialNumber {
			get { return (_serialNumber); }

			set { _serialNumber = value; }
		}

		/// <summary>Device type</summary>
		public string Type {
			get { return (_type); }

			set { _type = value; }
		}

		/// <summary>Name</summary>
		public string Name {
			get { return (_name); }

			set { _name = value; }
		}

		/// <summary>Raw device class</summary>
		public uint Class {
			get { return (_class); }

			set { _class = value; }
		}
	}
}
