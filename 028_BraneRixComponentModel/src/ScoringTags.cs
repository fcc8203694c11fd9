/*
 * Parses a comma-separated tag string into a list of distinct trimmed tags, and ToString joins
 * them back with ", ".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
	public class ScoringTags : IEnumerable<string>, IEnumerable
	{
		private List<string> _tags;

		public static ScoringTags Empty
		{
			get
			{
				return new ScoringTags(string.Empty);
			}
		}

		public int Count
		{
			get
			{
				return this._tags.Count;
			}
		}

		public ScoringTags(string input)
		{
			this._tags = new List<string>();
			// Characters outside the allowed class are removed before the split, and a null input
			// makes Regex.Replace throw.
			string text = Regex.Replace(input, "[^ \\da-zA-Z,\\.-_]", string.Empty);
			string[] parts = Regex.Split(text, ",");
			foreach (string part in parts)
			{
				text = part.Trim();
				// Empty pieces and exact duplicates are dropped, and the comparison is
				// case-sensitive, so "a, b,,a , A" gives a, b and A.
				if (text.Length > 0 && !Regex.IsMatch(text, ",") && !this._tags.Contains(text))
				{
					this._tags.Add(text);
				}
			}
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string current in this._tags)
			{
				if (stringBuilder.Length == 0)
				{
					stringBuilder.Append(current);
				}
				else
				{
					stringBuilder.Append(string.Format(", {0}", current));
				}
			}
			return stringBuilder.ToString();
		}

		public IEnumerator<string> GetEnumerator()
		{
			return this._tags.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this._tags.GetEnumerator();
		}
	}
}
