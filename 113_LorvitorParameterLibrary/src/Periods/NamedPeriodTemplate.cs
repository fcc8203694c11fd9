using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Periods
{
	/// <summary>
	/// A named period with a label and a description, over Lorvitor.ComponentModel.NamedPeriod.
	/// </summary>
	public class NamedPeriodTemplate : IComparable<NamedPeriodTemplate>
	{
		public NamedPeriodTemplate(NamedPeriod namedPeriod, string label, string description)
		{
			Period = namedPeriod;
			Label = label;
			Description = description;
		}

		/// <summary>Gets the named period this template represents.</summary>
		public NamedPeriod Period { get; private set; }

		/// <summary>Localized, general label for display.</summary>
		public string Label { get; private set; }

		/// <summary>Localized, general description for a period.</summary>
		public string Description { get; private set; }

		public int CompareTo(NamedPeriodTemplate other)
		{
			return string.Compare(Label, other.Label, StringComparison.Ordinal);
		}

		// Named, GetLabel and GetDefinition as in the twin; Dependencies and HasMarkerTypeReferences
		// written from DynamicPeriods: the from/to marker types of the groups this template is in.
		public NamedPeriod Named => Period;

		public string GetLabel(int dayNumber = -1)
		{
			return dayNumber <= 0 ? Label : string.Format("{0} ({1} {2})", Label, BraneRix.CommonStrings.Strings.day_lc, dayNumber);
		}

		public string GetDefinition(int dayNumber = -1)
		{
			return dayNumber <= 0 ? Period.ToString() : string.Format("{0}:{1}", Period, dayNumber);
		}

		public MarkerType[] Dependencies => NamedPeriodTemplateGroups.Groups.Where(g => g.Templates.Contains(this))
			.SelectMany(g => new[] { g.FromInfo.MarkerType, g.ToInfo.MarkerType }).ToArray();

		public bool HasMarkerTypeReferences(MarkerType markerType) => Dependencies.Any(d => d.IsTheSameTypeAs(markerType));

		public override string ToString()
		{
			return Label;
		}
	}
}
