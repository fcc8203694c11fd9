/*
 * Holds the pieces of a query: column list, join text, where clause and parameter values. The
 * defaults select DISTINCT * with no joins, no filter and an empty, non-null value array.
 */
using System;
using System.Data.Common;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/JoinedAliasData.xmldoc' file='Type[@name="JoinedAliasData"]/*'/>
	public class JoinedAliasData
	{
		public string ColumnDefinitions { get; set; }
		public string JoinDefinitions { get; set; }
		public string WhereClause { get; set; }
		public Object[] Values { get; set; }

		public JoinedAliasData()
		{
			// Init to defaults
			ColumnDefinitions = "DISTINCT *";
			JoinDefinitions = string.Empty;
			WhereClause = string.Empty;
			Values = new Object[0];
		}
	}
}
