/*
 * Defines six respiratory-event rate parameters that divide apnea plus hypopnea counts by hours of
 * analysis time. Each rate is given for the whole analysis, the supine portion and the non-supine
 * portion. A second set counts only hypopneas that overlap a 4-percent oxygen-desaturation marker.
 * All helpers read the active statistics' analysis slice from the manager each time a lambda runs.
 * RegisterParameters puts them in the Respiratory category and adds them to a parameter
 * collection.
 */
using System.Globalization;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.DynamicParameters
{
	public static class REIParameters
	{
		/// <summary>
		/// Each lambda is evaluated against a statistics manager; for example, 20 apneas and 10
		/// hypopneas over 6 analysis hours give (20 + 10) / 6 = 5.0.
		/// </summary>
		private static readonly IStatisticsParameter[] Parameters =
		{
			new StatisticsParameter(x => (GetApneas(x).Count + GetAnalysis(x).Markers[FullTypes.Hypopnea.Any].StartingInReference.Periods.Content.Count) / GetAnalysisHours(x))
			{ Definition = Strings.REI, Label = Strings.REILabel, Description = Strings.REIDescription },

			new StatisticsParameter(x => (GetApneas(x, Expression.Supine).Count + GetAnalysis(x).Markers[FullTypes.Hypopnea.Any].StartingIn(Expression.Supine).Periods.Content.Count) / GetAnalysisHours(x, Expression.Supine))
			{ Definition = Strings.REISupine, Label = Strings.REISupineLabel, Description = Strings.REISupineDescription },

			new StatisticsParameter(x => (GetApneas(x, Expression.NonSupine).Count + GetAnalysis(x).Markers[FullTypes.Hypopnea.Any].StartingIn(Expression.NonSupine).Periods.Content.Count) / GetAnalysisHours(x, Expression.NonSupine))
			{ Definition = Strings.REINonSupine, Label = Strings.REINonSupineLabel, Description = Strings.REINonSupineDescription },

			new StatisticsParameter(x => (GetApneas(x).Count + GetHypopneasWithDesaturation(x, 4, null).Count) / GetAnalysisHours(x))
			{ Definition = Strings.REIWithDesat4Percent, Label = Strings.REIWithDesat4PercentLabel, Description = Strings.REIWithDesat4PercentDescription },

			new StatisticsParameter(x => (GetApneas(x, Expression.Supine).Count + GetHypopneasWithDesaturation(x, 4, Expression.Supine).Count) / GetAnalysisHours(x, Expression.Supine))
			{ Definition = Strings.REISupineWithDesat4Percent, Label = Strings.REISupineWithDesat4PercentLabel, Description = Strings.REISupineWithDesat4PercentDescription },

			new StatisticsParameter(x => (GetApneas(x, Expression.NonSupine).Count + GetHypopneasWithDesaturation(x, 4, Expression.NonSupine).Count) / GetAnalysisHours(x, Expression.NonSupine))
			{ Definition = Strings.REINonSupineWithDesat4Percent, Label = Strings.REINonSupineWithDesat4PercentLabel, Description = Strings.REINonSupineWithDesat4PercentDescription },
		};

		/// <summary>
		/// A null expression means the whole analysis slice; otherwise both marker sets are
		/// restricted to that subset's statistics.
		/// </summary>
		private static Periods GetHypopneasWithDesaturation(IStatisticsManager manager, double threshold, Expression expression)
		{
			IStatistics statistics = expression is null ? GetAnalysis(manager) : GetAnalysis(manager)[expression];
			Periods hypopneas = statistics.Markers[FullTypes.Hypopnea.Any].StartingInReference.Periods.Content;
			// The threshold is formatted with the invariant culture, so 4 becomes "4" and is
			// compared as text with each marker's SymbolData.
			Periods desaturations = statistics.Markers[FullTypes.OxygenSaturation.Drop][y => y.SymbolData == threshold.ToString(CultureInfo.InvariantCulture)].StartingInReference.Periods.Content;

			// A hypopnea is kept once if any desaturation overlaps it, however many overlap.
			return new Periods(hypopneas.Where(period => desaturations.Any(desaturation => desaturation.Overlaps(period, false))));
		}

		public static void RegisterParameters(IParameters parameters)
		{
			foreach (var item in Parameters)
			{
				// The category is set on the shared static instances before they are added.
				item.Category = Strings.Respiratory;
				parameters.Add(item);
			}
		}

		private static IStatistics GetAnalysis(IStatisticsManager manager)
		{
			return manager.Active.InAnalysis;
		}

		private static double GetAnalysisHours(IStatisticsManager manager)
		{
			// Double division means zero analysis hours gives Infinity, or NaN when the count is
			// also zero.
			return GetAnalysis(manager).Periods.TotalDuration.TotalHours;
		}

		private static double GetAnalysisHours(IStatisticsManager manager, Expression expression)
		{
			return GetAnalysis(manager)[expression].Periods.TotalDuration.TotalHours;
		}

		private static Periods GetApneas(IStatisticsManager manager)
		{
			return GetAnalysis(manager).Markers[FullTypes.Apnea.Any].StartingInReference.Periods.Content;
		}

		private static Periods GetApneas(IStatisticsManager manager, Expression expression)
		{
			return GetAnalysis(manager).Markers[FullTypes.Apnea.Any].StartingIn(expression).Periods.Content;
		}
	}
}
