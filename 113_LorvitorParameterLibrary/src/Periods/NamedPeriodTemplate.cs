using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Periods
{
	/// <summary>
	/// A named period with a label and a description (the new-API form of 007's
	/// BraneRix.ParameterLibrary.Periods.NamedPeriodTemplate, over Lorvitor.ComponentModel.NamedPeriod).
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

		public override string ToString()
		{
			return Label;
		}
	}
}
