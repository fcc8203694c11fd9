/*
 * Wraps a ScoringKey and derives display text from it. ToolTipFrom joins the name, the owner and
 * the creation time, NameFrom falls back to the creation date when the name is empty, and FullName
 * prefixes that name according to the scoring type.
 */
using System;
using System.Text;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Core
{
    public class ScoringRepresentation {

		private ScoringKey _key;

		public ScoringRepresentation(ScoringKey key) {
			_key = key;
		}

		public static string ToolTipFrom(ScoringKey scoringKey) {
			var builder = new StringBuilder();
			if (scoringKey.Name.Length > 0) builder.Append(scoringKey.Name);
			if (scoringKey.Owner.Length > 0) {
				// The creation time is added only when Owner is non-empty. Name "A" with owner "B"
				// gives "A B <date>", and owner "" gives just "A".
				if (builder.Length == 0) builder.Append(scoringKey.Owner); else builder.Append($" {scoringKey.Owner}");
				if (builder.Length == 0) builder.Append(scoringKey.DateCreated.ToString()); else builder.Append($" {scoringKey.DateCreated}");
			}

			return builder.ToString();
		}

		public static string NameFrom(ScoringKey scoringKey) {
			var name = scoringKey.Name;
			// A key with an empty name is shown by the text of its DateCreated instead.
			if (name.Length == 0) name = scoringKey.DateCreated.DateTimeToText(false);

			return name;
		}

		#region -- public properties --
		public string FullName{
			get {
				// Manual gives "<Strings.Manual> (name)", Automatic gives "<Owner> (name)", and
				// any other type gives the bare name.
				if (_key.Type == ScoringType.Manual) return $"{Strings.Manual} ({NameFrom(_key)})";
				if (_key.Type == ScoringType.Automatic) return $"{_key.Owner} ({NameFrom(_key)})";
				return NameFrom(_key);
			}
		}

		public DateTime DateCreated{
			get {
				// The time of day is dropped, so every key created on the same day compares equal
				// here.
				return new DateTime(_key.DateCreated.Year, _key.DateCreated.Month, _key.DateCreated.Day);
			}
		}

		public string ToolTip{
			get {
				return ToolTipFrom(_key);
			}
		}

		#endregion
	}
}
