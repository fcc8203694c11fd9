using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Checks options available in product
	/// </summary>
	[AttributeUsage(System.AttributeTargets.Assembly)]
	public class OptionIdentifierAttribute : System.Attribute
	{
		private List<int> vals;

		/// <summary>
		/// Initializes the AttributeOption
		/// </summary>
		/// <param name="defines">enumerated option defines</param>
		public OptionIdentifierAttribute(params OptionDefines[] defines)
		{
			// With no defines given, Values is an empty array.
			vals = new List<int>();
			foreach (OptionDefines oneOptionDefine in defines)
			{
				// Stores the enum's numeric value, for example FileFormatEdf as 18.
				vals.Add(Convert.ToInt32(oneOptionDefine));
			}
		}

		/// <summary>
		/// Gets values for this option.
		/// </summary>
		public int[] Values
		{
			// A new array each call, so callers cannot alter the stored list.
			get { return vals.ToArray(); }
		}
	}
}
