/*
 * Reads branding and optional feature settings from the application's appSettings, falling back to
 * a default when a key is missing or does not parse.
 */
using System;
using System.Configuration;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ApplicationModel
{
	public static class ApplicationConstants
	{
		public static class ApplicationInfo
		{
			/// <summary>
			/// Static fields initialize in declaration order, so DisplayName must stay above
			/// DisplayNameWithExtension, which reads it.
			/// </summary>
			public static string DisplayName = GetDisplayName();
			public static string DisplayNameWithExtension = GetExtendedName(DisplayName);
			public static string ApplicationNameWithExtension = GetExtendedName(Application.BareApplicationName);

			public static string GetDisplayName()
			{
				return ConfigurationManager.AppSettings["ProductName"] ?? Application.BareApplicationName;
			}
			internal static string GetExtendedName(string name)
			{
				string customBuildName = ConfigurationManager.AppSettings["CustomBuildName"];
				if (customBuildName.IsNullOrWhiteSpace())
				{
					return name;
				}
				// With CustomBuildName set to Beta, a name App becomes App (Beta).
				return $"{name} ({customBuildName})";
			}

			public static Variant GetProductVariant()
			{
				string sVariant = ConfigurationManager.AppSettings["Variant"];

				// Parsing ignores case; a blank or unmatched value gives Variant.Unspecified.
				if (string.IsNullOrWhiteSpace(sVariant) || !Enum.TryParse(sVariant, true, out Variant output))
				{
					return Variant.Unspecified;
				}
				return output;
			}
			public static string GetUdiLabel(Version version)
			{
				string udiString = ConfigurationManager.AppSettings.Get("UDI");
				// Each version part is padded to two digits, so version 2.5.13 appends 020513; a
				// blank UDI setting gives an empty label.
				return string.IsNullOrEmpty(udiString) ? string.Empty : $"UDI: {udiString}{version.Major:00}{version.Minor:00}{version.Build:00}";
			}

			public static bool HasCELogo()
			{
				string udiString = ConfigurationManager.AppSettings.Get("ShowCE");

				// Only text that parses as true shows the logo; a missing or invalid value counts
				// as false.
				return bool.TryParse(udiString, out bool result) && result;
			}

			public static string OptionalUsageNotice()
			{
				return ConfigurationManager.AppSettings.Get("OptionalUsageMessage") ?? string.Empty;
			}

			public static int? GetRecordingServerDownloadTimeoutInSeconds()
			{
				string serverrecordingdownloadtimeout = ConfigurationManager.AppSettings.Get("RecordingServerDownloadTimeoutInSeconds");

				return int.TryParse(serverrecordingdownloadtimeout, out int result) ? (int?)result : null;
			}
		}
	}
}
