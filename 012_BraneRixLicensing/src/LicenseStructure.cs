/*
 * Names of the licence XML parts: the root element, the signature element, its type attribute and
 * master value, and the signed content element.
 */
using System;

namespace BraneRix.Licensing
{
	public class LicenseStructure
	{
		public const string Root = "license";

		public const string Signature = "signature";

		public const string Type = "type";

		public const string Master = "master";

		public const string Content = "content";

		public LicenseStructure()
		{
		}
	}
}
