/*
 * Builds a SQL-style text filter. The search text is split into words, and each word is quoted and
 * wildcard-escaped with '^'. Each word becomes an or-chain of like tests over the schema's text
 * fields, and the chains are joined by and inside one pair of parentheses.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
	public static class SearchUtilities
	{
		private static string[] EscapeTerms(string input)
		{
			char[] wildcards = new char[]
			{
				'%',
				'_'
			};
			input = input.Replace("'", "''");
			for (int i = 0; i < wildcards.Length; i++)
			{
				char c = wildcards[i];
				input = Regex.Replace(input, c.ToString(), string.Format("{0}{1}", '^', c));
			}
			// Splitting on runs of spaces keeps an empty string when the input is empty or starts
			// with a space, and that empty term becomes like '%%'.
			return Regex.Split(input, " +");
		}

		public static string CreateFilter(DbSchema schema, string searchText)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string[] terms = SearchUtilities.EscapeTerms(searchText);
			if (terms.Length > 0)
			{
				string subfilter = SearchUtilities.CreateSubfilter(schema);
				for (int i = 0; i < terms.Length; i++)
				{
					string value = terms[i];
					// For fields Name and Owner and the word a_b, this gives Name like '%a^_b%'
					// escape '^' or Owner like '%a^_b%' escape '^'.
					string termFilter = string.Format(subfilter, value, '^');
					if (stringBuilder.Length == 0)
					{
						stringBuilder.Append('(');
						stringBuilder.Append(termFilter);
					}
					else
					{
						stringBuilder.Append(string.Format(" and {0}", termFilter));
					}
				}
				stringBuilder.Append(')');
			}
			return stringBuilder.ToString();
		}

		private static string CreateSubfilter(DbSchema schema)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string current in schema.ListFieldsByType(FieldType.Text))
			{
				string text = current + " like '%{0}%' escape '{1}'";
				if (stringBuilder.Length == 0)
				{
					stringBuilder.Append(text);
				}
				else
				{
					stringBuilder.Append(" or " + text);
				}
			}
			return stringBuilder.ToString();
		}
	}
}
