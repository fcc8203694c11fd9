using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Defines a collection of scoring tags. Since the data-model may
	/// only define unique tags, and tags are separated by commas (or any
	/// other character defined in the ScoringTags class), this class is
	/// provided to "split" and organize tags.
	/// </summary>
	public class ScoringTags : IEnumerable<string>
	{
		#region Private Fields

		private List<string> _tags;
		#endregion

		#region Public Constructors

		/// <summary>
		/// Constructs an empty scoring tags instance.
		/// </summary>
		public static ScoringTags Empty { get { return new ScoringTags(string.Empty); } }

		/// <summary>
		/// Constructs a scoring tags instance from specified input. This method
		/// correctly organizes tags by filtering out duplicate and by stripping and
		/// filtering empty entries.
		/// </summary>
		/// <param name="input"></param>
		public ScoringTags(string input)
		{
			// Construct list of existing tags
			_tags = new List<string>();
			// Angle brackets are removed first; the separator group is captured, so the split
			// keeps the ',' and ';' tokens, which the check below drops. A null input throws.
			foreach (string str in Regex.Split(Regex.Replace(input, "(<|>)+", ""), "(,|;)"))
			{
				string trimmed = str.Trim();
				// Skips empty entries and the captured separator tokens.
				if (trimmed.Length > 0 && Regex.IsMatch(trimmed, "(,|;)") == false)
				{
					// Duplicates are compared case-sensitively, and the first occurrence keeps its
					// position; for example, "a; b,a" gives "a, b".
					if (_tags.Contains(trimmed) == false)
						_tags.Add(trimmed);
				}
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Converts this instance into string. The string is formatted such that
		/// each tag is separated by comma and space.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			foreach (string str in _tags)
			{
				// Output is always comma-separated, even when the input used ';'.
				if (result.Length == 0)
					result.Append(str);
				else
					result.Append(string.Format(", {0}", str));
			}

			return result.ToString();
		}

		/// <summary>
		/// Gets the number of tags in this collection.
		/// </summary>
		/// <value>The count.</value>
		public int Count { get { return _tags.Count; } }
		#endregion

		#region IEnumerable<string> Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<string> GetEnumerator()
		{ return _tags.GetEnumerator(); }

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{ return _tags.GetEnumerator(); }

		#endregion

	}
}
