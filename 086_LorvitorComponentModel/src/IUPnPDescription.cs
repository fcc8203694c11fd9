/*
 * UPnP device description. The spec version, device identity strings and presentation URL are
 * read-only; IPAddress is the only member that can also be assigned.
 */
using System;
using System.Net;

namespace Lorvitor.ComponentModel
{
	public interface IUPnPDescription
	{
		Version SpecVersion { get; }

		string DeviceType { get; }
		string DeviceFriendlyName { get; }
		string DeviceManufacturer { get; }
		string DeviceManufacturerURL { get; }
		string DeviceModelDescription { get; }
		string DeviceModelName { get; }
		string DeviceModelNumber { get; }
		string DeviceModelURL { get; }
		string DeviceSerialNumber { get; }
		string DeviceUDN { get; }
		string DeviceUPC { get; }

		Uri PresentationUrl { get; }

		IPAddress IPAddress { get; set; }
	}
}
