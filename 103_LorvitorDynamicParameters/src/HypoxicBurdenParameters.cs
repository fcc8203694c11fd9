/*
 * Defines nine respiratory parameters, each reporting a duration and a list of apnea or hypopnea
 * markers for a recording period, optionally narrowed by body position, sleep stage or both. Each
 * factory hands ByDurationBase a duration function, a marker function and the position and
 * sleep-stage expressions. ByDurationBase wraps them in one parameter that calls both functions
 * with those same two expressions. The static list builds the nine parameters once, on first use
 * of the class, and RegisterParameters adds those instances to the collection it is given.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using log4net;

namespace Lorvitor.DynamicParameters
{
    public static class HypoxicBurdenParameters
    {
        private static readonly ILog log = LogManager.GetLogger("HypoxicBurdenParameters");

        /// <summary>
        /// Adds the shared instances in list order; nothing here checks whether they were already
        /// added.
        /// </summary>
        public static void RegisterParameters(IParameters parameters)
        {
            foreach (var parameter in HypoxicBurdenParameterList) parameters.Add(parameter);
        }

        /// <summary>
        /// Built during type initialisation, so an exception in any factory surfaces as a type
        /// initialisation error on first use of the class.
        /// </summary>
        private static readonly IStatsInPeriodRecordingPeriodsParameter[] HypoxicBurdenParameterList = new IStatsInPeriodRecordingPeriodsParameter[]
        {
            ByDuration(),
            ByDurationSupine(),
            ByDurationNonSupine(),
            ByDurationREM(),
            ByDurationREMSupine(),
            ByDurationREMNonSupine(),
            ByDurationNREM(),
            ByDurationNREMSupine(),
            ByDurationNREMNonSupine(),
        };

        /// <summary>
        /// Reports a zero TimeSpan and passes no marker function, so ByDurationBase falls back to
        /// an empty array and NumberOfBursts is 0.
        /// </summary>
        private static IStatsInPeriodRecordingPeriodsParameter ByDuration()
        {
            return
                ByDurationBase(Strings.HypoxicBurdenDefinition, Strings.HypoxicBurden, Strings.HypoxicBurdenExplained,
                    (statsInPeriod, tid, toff) => new TimeSpan(), null, null, null);
        }

        /// <summary>
        /// Duration is narrowed to supine, but the marker lambda calls the one-argument MarkerType,
        /// so the markers are every apnea or hypopnea in the analysis whatever the position.
        /// </summary>
        private static IStatsInPeriodRecordingPeriodsParameter ByDurationSupine()
        {
            return ByDurationBase(Strings.HypoxicBurdenSupineDefinition,
                Strings.HypoxicBurden + " " + Strings.Supine, Strings.HypoxicBurdenSupineDescription,
                (statsInPeriod, tid, toff) => DynamicParametersHelper.DurationInPosition(statsInPeriod, FullTypes.Position.Supine), (statsInPeriod, tid, toff) => MarkerType(statsInPeriod),
                    FullTypes.Position.Supine, null);
        }

        private static IStatsInPeriodRecordingPeriodsParameter ByDurationNonSupine()
        {
            return
                ByDurationBase(
                    Strings.HypoxicBurdenNonSupineDefinition,
                    Strings.HypoxicBurden + " " + Strings.NonSupine,
                    Strings.HypoxicBurdenNonSupineDescription,
                    (statsInPeriod, tid, toff) => DynamicParametersHelper.DurationInPosition(statsInPeriod, FullTypes.Position.NonSupine),
                    (statsInPeriod, tid, toff) => MarkerType(statsInPeriod),
                    FullTypes.Position.NonSupine,
                    null);
        }

        /// <summary>
        /// The REM expression goes in the position slot and the sleep stage is null; neither lambda
        /// here reads those arguments.
        /// </summary>
        private static IStatsInPeriodRecordingPeriodsParameter ByDurationREM()
        {
            return
                ByDurationBase(
                    Strings.HypoxicBurdenREMDefinition,
                    Strings.HypoxicBurden + " " + Strings.REM,
                    Strings.HypoxicBurdenREMDescription,
                    (statsInPeriod, tid, toff) => DynamicParametersHelper.DurationInSleep(statsInPeriod, FullTypes.Sleep.REM),
                    (statsInPeriod, tid, toff) => MarkerType(statsInPeriod),
                    FullTypes.Sleep.REM,
                    null);
        }

        private static IStatsInPeriodRecordingPeriodsParameter ByDurationNREM()
        {
            return
                ByDurationBase(
                    Strings.HypoxicBurdenNREMDefinition,
                    Strings.HypoxicBurden + " " + Strings.NREM,
                    Strings.HypoxicBurdenNREMDescription,
                    (statsInPeriod, tid, toff) => DynamicParametersHelper.DurationInSleep(statsInPeriod, FullTypes.Sleep.AllNREM),
                    (statsInPeriod, tid, toff) => MarkerType(statsInPeriod),
                    FullTypes.Sleep.AllNREM,
                    null);
        }

        /// <summary>
        /// Method groups replace lambdas: MarkerType resolves to the three-parameter overload, the
        /// only one matching the Func signature, so markers must start both supine and in REM.
        /// </summary>
        private static IStatsInPeriodRecordingPeriodsParameter ByDurationREMSupine()
        {
            return
                 ByDurationBase(
                     Strings.HypoxicBurdenREMSupineDefinition,
                     Strings.HypoxicBurden + " " + Strings.REM + " " + Strings.Supine,
                     Strings.HypoxicBurdenREMSupineDescription,
                     DynamicParametersHelper.DurationInMarkerType,
                     MarkerType,
                     FullTypes.Position.Supine,
                     FullTypes.Sleep.REM);
        }

        private static IStatsInPeriodRecordingPeriodsParameter ByDurationREMNonSupine()
        {
            return
                ByDurationBase(
                    Strings.HypoxicBurdenREMNonSupineDefinition,
                    Strings.HypoxicBurden + " " + Strings.REM + " " + Strings.NonSupine,
                    Strings.HypoxicBurdenREMNonSupineDescription,
                    DynamicParametersHelper.DurationInMarkerType,
                    MarkerType,
                    FullTypes.Position.NonSupine,
                    FullTypes.Sleep.REM);
        }

        private static IStatsInPeriodRecordingPeriodsParameter ByDurationNREMSupine()
        {
            return
                 ByDurationBase(
                     Strings.HypoxicBurdenNREMSupineDefinition,
                     Strings.HypoxicBurden + " " + Strings.NREM + " " + Strings.Supine,
                     Strings.HypoxicBurdenNREMSupineDescription,
                     DynamicParametersHelper.DurationInMarkerType,
                     MarkerType,
                     FullTypes.Position.Supine,
                     FullTypes.Sleep.AllNREM);
        }

        private static IStatsInPeriodRecordingPeriodsParameter ByDurationNREMNonSupine()
        {
            return
                ByDurationBase(
                    Strings.HypoxicBurdenNREMNonSupineDefinition,
                    Strings.HypoxicBurden + " " + Strings.NREM + " " + Strings.NonSupine,
                    Strings.HypoxicBurdenNREMNonSupineDescription,
                    DynamicParametersHelper.DurationInMarkerType,
                    MarkerType,
                    FullTypes.Position.NonSupine,
                    FullTypes.Sleep.AllNREM);
        }

        /// <summary>
        /// Single-filter variants pass null for the unused expression. The evaluation lambda
        /// ignores recording and periodsManager and returns an anonymous object, so callers can
        /// only reach AverageBurden, NumberOfBursts and AllBursts by member name, not through a
        /// declared type.
        /// </summary>
        private static IStatsInPeriodRecordingPeriodsParameter ByDurationBase(string definition, string name, string description,
            Func<IStatsInPeriod, Expression, Expression, TimeSpan> durationFunction,
            Func<IStatsInPeriod, Expression, Expression, Marker[]> allMarkersFunction,
            Expression position, Expression sleepStage)
        {
            return new StatsInPeriodRecordingPeriodsParameter((statsInPeriod, recording, periodsManager) =>
            {
                // Whatever the supplied function returns, for example DurationInPosition for
                // supine; TimeSpan.Zero for the unfiltered variant.
                var averageDuration = durationFunction(statsInPeriod, position, sleepStage);
                // The null-conditional call and ?? replace both a missing function and a null
                // result with an empty array, so Length below never sees null.
                var allHypoxicBurdensMarkers = allMarkersFunction?.Invoke(statsInPeriod, position, sleepStage) ?? new Marker[0];
                return new
                {
                    AverageBurden = averageDuration,
                    NumberOfBursts = allHypoxicBurdensMarkers.Length,
                    AllBursts = allHypoxicBurdensMarkers
                };
            })
            {
                // Every variant shares the Respiratory category and the minutes-and-seconds unit.
                Definition = definition,
                Label = name,
                Description = description,
                Category = Strings.Respiratory,
                Unit  = "m:ss",
            };
        }

        /// <summary>
        /// Yields null when the recording has no signal collection; a null recording still throws.
        /// </summary>
        private static ISignal HypoxicBurdenSignal(IRecording recording)
        {
            return recording
                .Signals?[SignalTypes.Saturation];
        }

        /// <summary>
        /// Selects every marker in the analysis matching Desaturation, with no position or sleep
        /// filter; the four single-filter variants use this overload.
        /// </summary>
        private static Marker[] MarkerType(IStatsInPeriod statsInPeriod)
        {
            return statsInPeriod.InAnalysis.Markers[
                    Desaturation
                ]
                .Items
                .ToMarkers();
        }

        /// <summary>
        /// Narrows the analysis to all sleep through the helper before keeping markers that start
        /// in the given position.
        /// </summary>
        private static Marker[] MarkerType(IStatsInPeriod statsInPeriod, Expression position)
        {
            return DynamicParametersHelper.InSleep(statsInPeriod, FullTypes.Sleep.AllSleep)
                    .Markers[
                        Desaturation
                    ]
                    .StartingIn(position).Items
                    .ToMarkers();
        }

        /// <summary>
        /// With no sleep stages this returns an empty array rather than an unfiltered list;
        /// otherwise it reads the all-sleep part of the analysis through AsReference.
        /// </summary>
        private static Marker[] ScoredSleepMarkerType(IStatsInPeriod statsInPeriod, Expression position)
        {
            if (DynamicParametersHelper.HasNoSleepStages(statsInPeriod))
                return new Marker[0];

            return statsInPeriod.InAnalysis[FullTypes.Sleep.AllSleep].AsReference()
                .Markers[Desaturation]
                .StartingIn(position)
                .Items
                .ToMarkers();
        }

        /// <summary>
        /// The second StartingIn keeps a marker only if it starts in both the position and the
        /// stage. Without sleep stages the four combined variants report NumberOfBursts 0.
        /// </summary>
        private static Marker[] MarkerType(IStatsInPeriod statsInPeriod, Expression position, Expression sleepStage)
        {
            if (DynamicParametersHelper.HasNoSleepStages(statsInPeriod))
                return new Marker[0];

            return statsInPeriod.InAnalysis[FullTypes.Sleep.AllSleep].AsReference()
                .Markers[Desaturation]
                .StartingIn(position)
                .StartingIn(sleepStage)
                .Items
                .ToMarkers();
        }

        /// <summary>
        /// Combines the apnea and hypopnea Any expressions with |, so markers of either kind match;
        /// a new expression is built on each access.
        /// </summary>
        private static Expression Desaturation
        {
            get { return FullTypes.Apnea.Any | FullTypes.Hypopnea.Any; }
        }
    }
}
