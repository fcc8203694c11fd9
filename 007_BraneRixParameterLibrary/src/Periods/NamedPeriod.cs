/*
 * Maps period names and argument strings to NamedPeriod values and pairs them with localized
 * labels for display and criteria definitions. NamedPeriods holds one shared instance per fixed
 * name plus a factory for numbered naps, and its two parsers turn "named:Sleep"-style arguments or
 * "Sleep"/"Nap(1)"-style content into those instances. NamedPeriodTemplates wraps each period with
 * a label and a description, and NamedPeriodTemplateGroups pairs the templates with start and stop
 * marker info. Static initialization runs as a chain: the groups read the templates, which read
 * the NamedPeriods fields.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Periods
{
	/// <summary>
	/// An object that has a label and a description for a named period.
	/// </summary>
	public class NamedPeriodTemplate : IComparable<NamedPeriodTemplate>
	{
		/// <summary>
		/// Values are stored as given, and none of them is checked for null.
		/// </summary>
		public NamedPeriodTemplate(NamedPeriod namedPeriod, string label, string description)
		{
			Named = namedPeriod;
			Label = label;
			Description = description;
		}

		/// <summary>Gets the named period this template represents.</summary>
		public NamedPeriod Named { get; private set; }

		/// <summary>Localized, general label for display.</summary>
		public string Label { get; private set; }

		/// <summary>Localized, general description for a period.</summary>
		public string Description { get; private set; }

		/// <summary>Compare to localized label to other NameTypeParameterDescription's</summary>
		/// <param name="other">right side of comparison</param>
		/// <returns></returns>
		public int CompareTo(NamedPeriodTemplate other)
		{
			// Ordinal comparison orders by character code, independent of culture, so "Zeta" sorts
			// before "alpha". A null other throws NullReferenceException when its Label is read.
			return string.Compare(Label, other.Label, StringComparison.Ordinal);
		}

		/// <returns>Localized label without day number argument, or "Nap (day_lc 1)" for a compound named period.</returns>
		public string GetLabel(int dayNumber = -1)
		{
			// Zero or negative, including the default -1, gives the bare Label. A dayNumber of 2
			// gives Label, a space, then "(" + Strings.day_lc + " 2)".
			return dayNumber <= 0 ? Label : string.Format("{0} ({1} {2})", Label, Strings.day_lc, dayNumber);
		}

		/// <summary>
		/// Definition argument assuming the use of this named period as the only criteria for a participant.
		/// </summary>
		/// <returns>"Nap(1)" or "PreCPAP"</returns>
		public string GetDefinition(int dayNumber = -1)
		{
			// Zero or negative gives Named.ToString(). A dayNumber of 2 gives that text followed
			// by ":2".
			return dayNumber <= 0 ? Named.ToString() : string.Format("{0}:{1}", Named, dayNumber);
		}

		/// <returns>Localized label without day number argument, or "Nap" for a compound named period.</returns>
		public override string ToString()
		{
			return Label;
		}
	}


	/// <summary>
	/// Holds one shared NamedPeriod per fixed name, while Nap builds a new instance on every call.
	/// </summary>
	public static class NamedPeriods
	{
		public static readonly NamedPeriod Analysis = new NamedPeriod(PeriodNames.Analysis);
		public static readonly NamedPeriod PrePap = new NamedPeriod(PeriodNames.PrePap);
		public static readonly NamedPeriod Pap = new NamedPeriod(PeriodNames.Pap);
		public static readonly NamedPeriod OptimalPap = new NamedPeriod(PeriodNames.OptimalPap);
		public static readonly NamedPeriod Sleep = new NamedPeriod(PeriodNames.Sleep);
		public static readonly NamedPeriod Signals = new NamedPeriod(PeriodNames.Signals);
		public static readonly NamedPeriod SleepOnsetToWake = new NamedPeriod(PeriodNames.SleepOnsetToWake);
		public static readonly NamedPeriod SleepOnsetToEnd = new NamedPeriod(PeriodNames.SleepOnsetToEnd);

		/// <summary>
		/// Parses text containing "named:" followed by a word and an optional parenthesized
		/// argument. The pattern is unanchored, so it matches anywhere in the string: "x
		/// named:Nap(2)" yields the name "Nap" and the argument "2". Returns null when nothing
		/// matches or when the name is not one of the cases below.
		/// </summary>
		public static NamedPeriod FromPeriodsArg(string namedPeriodArgumentString)
		{
			var namedPeriodPattern = string.Format(@"{0}:(?<periodName>\w+)(\((?<periodArg>[^\)]+)\))?", "named");
			var m = Regex.Match(namedPeriodArgumentString, namedPeriodPattern);
			if (!m.Success)
			{
				return null;
			}

			NamedPeriod result = null;
			var periodGroup = m.Groups["periodName"];
			// Only Nap reads the argument, and the other names ignore a parenthesized argument.
			// "named:Nap" without one leaves periodArg empty, and Convert.ToInt32 then throws
			// FormatException.
			switch (periodGroup.Value)
			{
				case PeriodNames.Signals:
					result = Signals;
					break;
				case PeriodNames.Sleep:
					result = Sleep;
					break;
				case PeriodNames.Analysis:
					result = Analysis;
					break;
				case PeriodNames.SleepOnsetToWake:
					result = SleepOnsetToWake;
					break;
				case PeriodNames.SleepOnsetToEnd:
					result = SleepOnsetToEnd;
					break;
				case PeriodNames.PrePap:
					result = PrePap;
					break;
				case PeriodNames.Pap:
					result = Pap;
					break;
				case PeriodNames.OptimalPap:
					result = OptimalPap;
					break;
				case PeriodNames.Nap:
					result = Nap(Convert.ToInt32(m.Groups["periodArg"].Value));
					break;
			}
			return result;
		}

		/// <summary>
		/// Everything up to the first "(" is the name, and the text inside the parentheses is the
		/// argument. "Nap(1)" gives Nap(1), and "Sleep" gives the shared Sleep instance with a null
		/// argument. Empty content fails to match and leaves the name empty. Unlike FromPeriodsArg,
		/// an unknown name throws through Create rather than returning null.
		/// </summary>
		public static NamedPeriod FromContent(string content)
		{
			// Which named period: "Sleep", or "Nap(1)"?
			var m = Regex.Match(content, @"(?<periodName>[^\(]+)(\((?<periodArg>[^\)]+)\))?");
			var name = m.Groups["periodName"].Value;
			var argGroup = m.Groups["periodArg"];
			var arg = argGroup.Success ? argGroup.Value : null;
			return Create(name, arg);
		}

		/// <summary>
		/// Create a NamedPeriod from the name and parameter values.
		/// </summary>
		/// <param name="name">should be one of the PeriodNames strings.</param>
		/// <param name="value">should be the parameter and the args attribute.</param>
		/// <returns></returns>
		private static NamedPeriod Create(string name, string value)
		{
			// Fixed names return the shared instances. Nap needs a non-null value and passes it
			// through Convert.ToInt32, so a non-numeric value throws FormatException. An unknown
			// name, or Nap with a null value, falls out of the switch to the exception below.
			switch (name)
			{
				case PeriodNames.Analysis:
					return Analysis;
				case PeriodNames.PrePap:
					return PrePap;
				case PeriodNames.Pap:
					return Pap;
				case PeriodNames.OptimalPap:
					return OptimalPap;
				case PeriodNames.Sleep:
					return Sleep;
				case PeriodNames.Signals:
					return Signals;
				case PeriodNames.SleepOnsetToWake:
					return SleepOnsetToWake;
				case PeriodNames.SleepOnsetToEnd:
					return SleepOnsetToEnd;
				case PeriodNames.Nap:
					if (value != null)
					{
						return Nap(Convert.ToInt32(value));
					}
					break;
			}

			throw new Exception("Unknown period name");
		}

		/// <summary>
		/// Each call creates a new NamedPeriod with the number converted to text, so two calls to
		/// Nap(1) return distinct objects.
		/// </summary>
		public static NamedPeriod Nap(int number)
		{
			return new NamedPeriod(PeriodNames.Nap, number.ToString());
		}
	}


	/// <summary>
	/// Describes a "from" and "to" marker
	/// </summary>
	public class NamedPeriodTemplateGroup
	{
		public enum MatchResult { NoMatch, From, To }

		public NamedPeriodTemplateGroup(PeriodMarkerInfo fromInfo, PeriodMarkerInfo toInfo, params NamedPeriodTemplate[] templates)
		{
			Templates = templates;
			FromInfo = fromInfo;
			ToInfo = toInfo;
		}

		/// <summary>
		/// Gets the named periods associated with this phase, usually either "Analysis" or "Nap".
		/// </summary>
		public NamedPeriodTemplate[] Templates { get; private set; }

		public PeriodMarkerInfo FromInfo { get; private set; }

		public PeriodMarkerInfo ToInfo { get; private set; }

		/// <summary>
		/// Checks for the content of a given marker.
		/// </summary>
		/// <param name="type">May be null.</param>
		/// <returns>One of the following: NoMatch, From or To</returns>
		public MatchResult CheckMatch(MarkerType type)
		{
			// From is tested first, so a type that matches both markers reports From.
			if (FromInfo.MarkerType.IsTheSameTypeAs(type))
				return MatchResult.From;

			if (ToInfo.MarkerType.IsTheSameTypeAs(type))
				return MatchResult.To;

			return MatchResult.NoMatch;
		}
	}

	public static class NamedPeriodTemplateGroups
	{
		public static readonly NamedPeriodTemplateGroup Analysis;
		public static readonly NamedPeriodTemplateGroup PrePap;
		public static readonly NamedPeriodTemplateGroup Pap;
		public static readonly NamedPeriodTemplateGroup OptimalPap;
		public static readonly NamedPeriodTemplateGroup Nap;

		/// <summary>
		/// Each group pairs a start marker info and a stop marker info with its templates, and the
		/// Nap group carries all five numbered nap templates.
		/// </summary>
		static NamedPeriodTemplateGroups()
		{
			Analysis = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.AnalysisStart, FullTypes.Period.AnalysisStart),
				new PeriodMarkerInfo(Strings.AnalysisStop, FullTypes.Period.AnalysisStop),
				NamedPeriodTemplates.Analysis);

			PrePap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PreCpapStart, FullTypes.Period.PrePapStart),
				new PeriodMarkerInfo(Strings.PreCpapStop, FullTypes.Period.PrePapStop),
				NamedPeriodTemplates.PrePap);

			Pap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.PapStart, FullTypes.Period.PapTitrationStart),
				new PeriodMarkerInfo(Strings.PapStop, FullTypes.Period.PapTitrationStop),
				NamedPeriodTemplates.Pap);

			OptimalPap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.OptimalStart, FullTypes.Period.OptimalPapStart),
				new PeriodMarkerInfo(Strings.OptimalStop, FullTypes.Period.OptimalPapStop),
				NamedPeriodTemplates.OptimalPap);

			Nap = new NamedPeriodTemplateGroup(new PeriodMarkerInfo(Strings.NapStart, FullTypes.Period.NapStart),
				new PeriodMarkerInfo(Strings.NapStop, FullTypes.Period.NapStop),
				NamedPeriodTemplates.Nap1, NamedPeriodTemplates.Nap2, NamedPeriodTemplates.Nap3, NamedPeriodTemplates.Nap4, NamedPeriodTemplates.Nap5);

			// Groups is built last, after all five fields are assigned, so it holds no null
			// entries. This order is the order in which callers enumerate the groups.
			Groups = new[] { Analysis, PrePap, Pap, OptimalPap, Nap };
		}

		public static NamedPeriodTemplateGroup[] Groups { get; private set; }
	}

	public static class NamedPeriodTemplates
	{
		#region Named Periods Used in Criteria

		/// <summary>
		/// These initializers read the NamedPeriods fields and call NamedPeriods.Nap, so
		/// NamedPeriods initializes first.
		/// </summary>
		public static readonly NamedPeriodTemplate Sleep = new NamedPeriodTemplate(NamedPeriods.Sleep, Strings.SleepPeriod, Strings.SleepPeriodDescription);
		public static readonly NamedPeriodTemplate SleepOnsetToWake = new NamedPeriodTemplate(NamedPeriods.SleepOnsetToWake, Strings.SleepOnsetToWakePeriod, Strings.SleepOnsetToWakePeriodDescription);
		public static readonly NamedPeriodTemplate SleepOnsetToEnd = new NamedPeriodTemplate(NamedPeriods.SleepOnsetToEnd, Strings.SleepOnsetToEndPeriod, Strings.SleepOnsetToEndPeriodDescription);
		public static readonly NamedPeriodTemplate Analysis = new NamedPeriodTemplate(NamedPeriods.Analysis, Strings.AnalysisPeriod, Strings.AnalysisPeriodDescription);
		public static readonly NamedPeriodTemplate PrePap = new NamedPeriodTemplate(NamedPeriods.PrePap, Strings.PrePapPeriod, Strings.PrePapPeriodDescription);
		public static readonly NamedPeriodTemplate Pap = new NamedPeriodTemplate(NamedPeriods.Pap, Strings.PapPeriod, Strings.PapPeriodDescription);
		public static readonly NamedPeriodTemplate OptimalPap = new NamedPeriodTemplate(NamedPeriods.OptimalPap, Strings.OptimalPeriod, Strings.OptimalPeriodDescription);
		public static readonly NamedPeriodTemplate Nap1 = new NamedPeriodTemplate(NamedPeriods.Nap(1), Strings.Nap1Period, Strings.Nap1PeriodDescription);
		public static readonly NamedPeriodTemplate Nap2 = new NamedPeriodTemplate(NamedPeriods.Nap(2), Strings.Nap2Period, Strings.Nap2PeriodDescription);
		public static readonly NamedPeriodTemplate Nap3 = new NamedPeriodTemplate(NamedPeriods.Nap(3), Strings.Nap3Period, Strings.Nap3PeriodDescription);
		public static readonly NamedPeriodTemplate Nap4 = new NamedPeriodTemplate(NamedPeriods.Nap(4), Strings.Nap4Period, Strings.Nap4PeriodDescription);
		public static readonly NamedPeriodTemplate Nap5 = new NamedPeriodTemplate(NamedPeriods.Nap(5), Strings.Nap5Period, Strings.Nap5PeriodDescription);

		#endregion

		#region UI information

		private static NamedPeriodTemplateGroup[] _uiPeriodTemplates;
		private static NamedPeriodTemplate[] _statPeriodTemplates;

		#endregion

		/// <summary>
		/// Looks up the stat template whose Named compares equal to the given period. Matching uses
		/// CompareTo returning 0 rather than reference identity, because Nap returns a new object
		/// on each call. Returns null when no template matches, as for Signals, which has no
		/// template.
		/// </summary>
		public static NamedPeriodTemplate AsDescription(this NamedPeriod named)
		{
			return ListStatPeriodTemplates().FirstOrDefault(template => template.Named.CompareTo(named) == 0);
		}

		public static NamedPeriodTemplate[] ListStatPeriodTemplates()
		{
			// The array is built on the first call and cached in the field. Later calls return
			// that same array, so any change to its elements is seen by every later caller.
			return _statPeriodTemplates ?? (_statPeriodTemplates = new[]
			{
				Analysis,
				Sleep,
				SleepOnsetToWake,
				SleepOnsetToEnd,
				PrePap,
				Pap,
				OptimalPap,
				Nap1, Nap2, Nap3, Nap4, Nap5,
			});
		}
	}
}
