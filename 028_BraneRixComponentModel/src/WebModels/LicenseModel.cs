/*
 * Settable data record for a license: identifier, creation and expiry times, a from/up-to pair of
 * strings, module names, a linked dongle, a PC link flag, an activation count and raw XML.
 */
using System;

namespace BraneRix.ComponentModel.WebModels
{
	public class LicenseModel
	{
		#region Public Methods

		public string ID { get; set; }

		public DateTime DateCreated { get; set; }

		public DateTime ExpiresAt { get; set; }

		public string LicenseFrom { get; set; }

		public string LicenseUpTo { get; set; }

		public string[] Modules { get; set; }

		public DongleModel Dongle { get; set; }

		public bool LinkedToPC { get; set; }

		public int Activations { get; set; }

		public string Xml { get; set; }
		#endregion
	}
}
