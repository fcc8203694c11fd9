/*
 * A list of aliases, built from one, two or more aliases kept in the given order. ToString joins
 * their locations, so locations a and b give "<a> AND <b>", and an empty list gives an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/JoinedAlias.xmldoc' file='Type[@name="JoinedAlias"]/*' />
	public class JoinedAlias : List<Alias>
	{
		public JoinedAlias()
		{ }

		public JoinedAlias(Alias alias)
		{
			Add(alias);
		}

		public JoinedAlias(Alias alias1, Alias alias2, params Alias[] extraAliases)
		{
			Add(alias1);
			Add(alias2);

			foreach (Alias alias in extraAliases)
				Add(alias);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			for (int x = 0; x < Count; x++)
			{
				if (x != 0)
					sb.Append(" AND ");

				sb.AppendFormat("<{0}>", this[x].Location);
			}

			return sb.ToString();
		}
	}
}
