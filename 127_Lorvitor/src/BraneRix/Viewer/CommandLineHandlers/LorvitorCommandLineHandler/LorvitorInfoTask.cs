/*
 * Prints recording and device details to the console as key=value lines. When a device path is
 * set, the device is scanned and its first recording's device info is updated from device.ini in
 * that path before printing. Otherwise the loaded workspace's recording is printed. Both paths end
 * in the same printer, so the keys match.
 */
using System;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
	internal class LorvitorInfoTask : LorvitorCommandLineTask
	{
		internal static class Schema
		{
			internal const string DeviceFileName = "device.ini";

			internal const string DeviceType = "Type";
			internal const string Firmware = "Firmware";
			internal const string DigitalBoard = "DigitalBoard";

			internal const string DeviceInfo = "DeviceInfo";
			internal const string SerialNumber = "SerialNumber";
			internal const string Name = "Name";
			internal const string Provider = "Provider";
			internal const string Version = "Version";
		}

		public override string Name
		{
			get { return "Information"; }
		}

		/// <summary>
		/// A device path takes priority over a loaded workspace. With neither, the task returns
		/// false and prints nothing.
		/// </summary>
		protected override bool Execute(LorvitorCommandContext context)
		{
			if (!string.IsNullOrEmpty(context.Settings.DevicePath))
			{
				// We are reading from device - device info and all info files - setup.ini, annotations.ini etc.
				// Directly from device path
				WriteOutDeviceInfo(context);
			}
			else if (context.Workspace.IsLoaded)
			{
				// Not reading from device - only loaded recording is printed.
				WriteOutRecordingInfo(context, context.Workspace.Recording.Info);
			}
			else
			{
				return false;
			}

			return true;
		}

		private void WriteOutDeviceInfo(LorvitorCommandContext context)
		{
			// Only the first recording returned by the scan is used. An empty scan prints a
			// warning instead.
			var device = context.Application.Scan(context.Settings.DevicePath);
			if (device.Length > 0)
			{
				IniModel iniDevice = null;
				IniRoot deviceInfoRoot = null;
				IniRoot digitalBoardsRoot = null;

				var deviceFilePath = Path.Combine(context.Settings.DevicePath, Schema.DeviceFileName);
				if (File.Exists(deviceFilePath))
				{
					iniDevice = IniFile.Open(deviceFilePath);

					// If device.ini exists but can't be opened, the method returns without
					// printing anything, not even the warning.
					if (iniDevice == null)
						return;

					deviceInfoRoot = iniDevice[Schema.DeviceInfo];
					digitalBoardsRoot = iniDevice[Schema.DigitalBoard];

					// Firmware and version come from the DigitalBoard section and the serial from
					// DeviceInfo; a missing section or key gives an empty string. This applies
					// only when the recording's device info is the concrete DataEngine.DeviceInfo
					// type. Otherwise the scanned values print unchanged.
					if (device[0].Info.DeviceInfo is BraneRix.DataEngine.DeviceInfo)
					{
						var info = device[0].Info.DeviceInfo as BraneRix.DataEngine.DeviceInfo;
						info.FirwareVersion = GetValue(digitalBoardsRoot, Schema.Firmware, "");
						info.Serial = GetValue(deviceInfoRoot, Schema.SerialNumber, "");
						info.Version = GetValue(digitalBoardsRoot, Schema.Version, "");
					}
				}

				// Without device.ini, the recording prints with the device info the scan produced.
				WriteOutRecordingInfo(context, device[0].Info);
			}
			else
			{
				context.WriteToConsole("Warning! No recording found on device");
			}
		}

		/// <summary>
		/// Returns the default when the section is null or lacks the key, so callers can pass
		/// sections from a missing file.
		/// </summary>
		private string GetValue(IniRoot deviceInfoRoot, string name, string defaultValue)
		{
			if (deviceInfoRoot != null && deviceInfoRoot.Contains(name))
				return deviceInfoRoot[name].Value;

			return defaultValue;
		}

		/// <summary>
		/// Writes a fixed sequence of key=value lines. The oximeter serial line appears only when
		/// it is non-empty, and missing dates print as empty values.
		/// </summary>
		private void WriteOutRecordingInfo(LorvitorCommandContext context, IRecordingInfo info)
		{
			context.WriteToConsole(String.Format("RecordingID={0}", info.RecID));
			context.WriteToConsole(String.Format("RecordingStart={0}", info.RecordingStart.HasValue ? info.RecordingStart.Value.ToCompactISOString(false) : ""));
			context.WriteToConsole(String.Format("RecordingTags={0}", info.RecordingTags));
			context.WriteToConsole(String.Format("RecordingStatus={0}", info.Status.ToString()));
			context.WriteToConsole(String.Format("DeviceSerial={0}", info.DeviceInfo.Serial));
			if (!string.IsNullOrEmpty(info.DeviceInfo.OximeterSerial))
			{
				context.WriteToConsole(String.Format("DeviceOximeterSerial={0}", info.DeviceInfo.OximeterSerial));
			}
			context.WriteToConsole(String.Format("DeviceVersion={0}", info.DeviceInfo.Version));
			context.WriteToConsole(String.Format("DeviceFirmwareVersion={0}", info.DeviceInfo.FirwareVersion));
			context.WriteToConsole(String.Format("SubjectFirstName={0}", info.SubjectInfo.FirstName));
			context.WriteToConsole(String.Format("SubjectMiddleName={0}", info.SubjectInfo.MiddleName));
			context.WriteToConsole(String.Format("SubjectLastName={0}", info.SubjectInfo.LastName));
			context.WriteToConsole(String.Format("SubjectID={0}", info.SubjectInfo.ID));
			context.WriteToConsole(String.Format("SubjectSocialSecurity={0}", info.SubjectInfo.SocialSecurity));

			context.WriteToConsole(String.Format("SubjectDOB={0}", info.SubjectInfo.DateOfBirth.HasValue ? info.SubjectInfo.DateOfBirth.Value.ToCompactISOString(false) : ""));
			context.WriteToConsole(String.Format("SubjectGender={0}", info.SubjectInfo.Gender));
			// Height is multiplied by 100 before printing, so 1.75 prints 175. A negative height
			// or weight prints as an empty value.
			var height = 100 * info.SubjectInfo.Height;
			context.WriteToConsole(String.Format("SubjectHeight={0}", info.SubjectInfo.Height < 0 ? string.Empty : height.ToString()));
			context.WriteToConsole(String.Format("SubjectWeight={0}", info.SubjectInfo.Weight < 0 ? string.Empty : info.SubjectInfo.Weight.ToString()));
			context.WriteToConsole(String.Format("SubjectAddress={0}", info.SubjectInfo.Address));
			context.WriteToConsole(String.Format("SubjectCity={0}", info.SubjectInfo.City));
			context.WriteToConsole(String.Format("SubjectState={0}", info.SubjectInfo.State));
			context.WriteToConsole(String.Format("SubjectPostalCode={0}", info.SubjectInfo.PostalCode));
			context.WriteToConsole(String.Format("SubjectPhone={0}", info.SubjectInfo.Phone));
			context.WriteToConsole(String.Format("SubjectEmail={0}", info.SubjectInfo.Email));

			// Every custom field template is looked up, and only fields actually present are
			// printed, keyed by their property ID.
			foreach (var fieldTemplate in info.SubjectInfo.CustomFields.AllFieldTemplates)
			{
				var field = info.SubjectInfo.CustomFields.FindField(fieldTemplate.PropertyID, String.Empty);

				if (field != null)
				{
					context .WriteToConsole(String.Format("{0}={1}", field.PropertyID, field.Value));
				}
			}
		}
	}
}
