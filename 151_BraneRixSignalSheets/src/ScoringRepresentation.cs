/*
 * Wraps a ScoringKey to produce display text: a full name, a tooltip and the creation date with
 * the time removed.
 */
using System;
using System.Text;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.SignalSheets
{
	public class ScoringRepresentation
	{
		private readonly ScoringKey _key;
		public ScoringRepresentation(ScoringKey key)
		{
			_key = key;
		}

		public string FullName
		{
			get
			{
				// Manual keys are prefixed with the localized Manual label, imported keys with
				// their owner, and other types use the bare name. For example, an imported key
				// named "Rest" with owner "Lab" gives "Lab (Rest)".
				switch (_key.Type)
				{
					case ScoringType.Manual:
						return string.Format("{0} ({1})", Strings.Manual, NameFrom(_key));
					case ScoringType.Imported:
						return string.Format("{0} ({1})", _key.Owner, NameFrom(_key));
					default:
						return NameFrom(_key);
				}
			}
		}

		/// <summary>
		/// Keeps only the year, month and day, so the time of day becomes midnight and the result
		/// has Unspecified kind.
		/// </summary>
		public DateTime DateCreated => new DateTime(_key.DateCreated.Year, _key.DateCreated.Month, _key.DateCreated.Day);

		public string ToolTip => ToolTipFrom(_key);

		/// <summary>
		/// Joins a non-empty name, a non-empty owner and the creation date with single spaces. The
		/// date is always appended, so an empty name and owner yield the date text alone.
		/// </summary>
		public static string ToolTipFrom(ScoringKey scoringKey)
		{
			StringBuilder sb = new StringBuilder();
			if (scoringKey.Name.Length > 0)
				sb.Append(scoringKey.Name);
			if (scoringKey.Owner.Length > 0)
			{
				if (sb.Length == 0)
					sb.Append(scoringKey.Owner);
				else
					sb.Append(string.Format(" {0}", scoringKey.Owner));
			}
			if (sb.Length == 0)
				sb.Append(scoringKey.DateCreated.ToString());
			else
				sb.Append(string.Format(" {0}", scoringKey.DateCreated));
			return sb.ToString();
		}
		/// <summary>
		/// Falls back to the creation date formatted by DateTimeToText when the name is empty.
		/// </summary>
		public static string NameFrom(ScoringKey scoringKey)
		{
            
			string name = scoringKey.Name;
			if (name.Length == 0)
				name = scoringKey.DateCreated.DateTimeToText(false);

			return name;
		}
	}
}
