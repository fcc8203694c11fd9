/*
 * Holds a list of MAC address strings, with ';' as the separator for parsing and printing. The
 * first address serves as the short form. Two lists match when any pair of addresses matches
 * through the patterns from ToRPPRegex.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace BraneRix.Licensing
{
	public class MacAddresses
	{
		private System.Collections.Generic.List<string> _macs;

		public MacAddresses(params string[] addresses)
		{
			_macs = new System.Collections.Generic.List<string>(addresses);
		}

		internal static MacAddresses ParseList(string value)
		{
			// For example, "A;B" becomes two entries. Segments are not trimmed, and empty segments
			// are kept.
			string[] strArrays = value.Split(new char[] { ';' });
			return new MacAddresses(strArrays);
		}

		/// <summary>
		/// Empty string when there are no addresses.
		/// </summary>
		public string ToShortHexString()
		{
			if (_macs.Count <= 0)
			{
				return string.Empty;
			}
			return _macs[0];
		}

		public override string ToString()
		{
			return string.Join(';'.ToString(), _macs.ToArray());
		}

		/// <summary>
		/// True when any address in other matches any address in this list.
		/// </summary>
		public bool Matches(MacAddresses other)
		{
			return other._macs.Any<string>(new System.Func<string, bool>(SafeMatch));
		}

		private bool SafeMatch(string mac)
		{
			// The test is symmetric: either address's pattern may match the other. Both patterns
			// are built again for every pair compared.
			System.Func<string,bool> funcPredicate = (string item) => {
				System.Text.RegularExpressions.Regex item1 = mac.ToRPPRegex();
				System.Text.RegularExpressions.Regex regex = item.ToRPPRegex();
				if (!item1.IsMatch(item))
				{
					return regex.IsMatch(mac);
				}
				return true;
			};
			return _macs.Any<string>(funcPredicate);
		}
	}
}
