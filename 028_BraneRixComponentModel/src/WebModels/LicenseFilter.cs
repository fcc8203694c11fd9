/*
 * Holds which licenses to request and renders that choice as a URL query string.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel.WebModels
{
	public class LicenseFilter
	{
		public enum LicenseType
		{
			Any,
			Dongle,
			PC
		};

		public LicenseFilter()
		{
			this.Type = LicenseType.Any;
		}

		public LicenseType Type { get; set; }

		/// <summary>
		/// Any yields an empty string. Dongle yields "?linkedToDongle=false" and PC yields
		/// "?linkedToPC=false". Any further parameters would be joined with '&amp;'.
		/// </summary>
		public string AsRequestParameters()
		{
			var parameters = new List<string>();
			switch (this.Type)
			{
				case LicenseFilter.LicenseType.Dongle: parameters.Add("linkedToDongle=false"); break;
				case LicenseFilter.LicenseType.PC: parameters.Add("linkedToPC=false"); break;
			}

			if (parameters.Count > 0) {
				return String.Format("?{0}", String.Join("&", parameters));
			}

			return String.Empty;
		}
	}
}
