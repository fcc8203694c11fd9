/*
 * Maps device data from the RPC recording contract into domain device records, and adds a
 * case-insensitive enum parse for strings that does not throw.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.RecordingServerCore
{
	public static class DeviceInfoExtensions
	{
		public static List<DeviceInformation> ToDomain(this Devices deviceInfo)
		{
			// Known device types get a fixed id and a localized name; Elratro types keep their type
			// as id; any other type keeps its type as id and gets no name.
			return deviceInfo.DeviceInfos.Select(d =>
			{
				// Firmware falls back to an empty string when the message carries none, and the
				// serial is taken from the device identifier.
				var information = new DownloadDeviceInformation
				{
					FirmwareVersion = d.HasFirmwareVersion ? d.FirmwareVersion : string.Empty,
					Serial = d.Identifier,
				};
				// Matching is exact and case-sensitive, so "a1" takes the default branch, keeping
				// id "a1" and getting no name.
				switch (d.Type)
				{
					case "A1":
						information.Id = "TelmeTec.A1Device";
						information.Name = Strings.LorvitorA1;
						break;
					case "A1S":
						information.Id = "TelmeTec.A1SDevice";
						information.Name = Strings.LorvitorA1S;
						break;
					case "T3":
						information.Id = "TelmeTec.T3Device";
						information.Name = Strings.LorvitorT3;
						break;
					case "T3S":
						information.Id = "TelmeTec.T3SDevice";
						information.Name = Strings.LorvitorT3S;
						break;
					case "Elratro3150Ble":
					case "Elratro3150":
						information.Id = d.Type;
						information.Name = Strings.Elratro3150Name;
						break;
					default:
						information.Id = d.Type;
						break;
				}
				return information;
			}).ToList<DeviceInformation>();
		}
	}

	public static class ExtensionHelpers
	{
		/// <summary>
		/// Ignores case, so "standby" and "StandBy" parse alike. Unparsable input yields
		/// default(T), the enum's zero value, instead of an exception.
		/// </summary>
		public static T ParseEnumOrDefault<T>(this string value) where T : struct
		{
			return Enum.TryParse(value, true, out T result) ? result : default(T);
		}
	}
}
