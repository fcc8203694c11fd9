/*
 * Finds periodic limb movements in a list of scored limb-movement periods. Initialize builds a set
 * of excluded periods from the active scoring and sorts the input by onset. Process then feeds one
 * movement per call into mergingLocator, skipping any movement that overlaps an excluded period.
 * Periods emitted by mergingLocator are stored in markedLMs and passed on to periodLocator, whose
 * emitted periods become Periodic markers in plms. GetResult finalizes both locators and returns
 * plms, and ScorePLMs adds rejected or ignored markers from the active scoring before handing
 * everything to a save delegate. Initialize must run before Process, ProcessAll or ScorePLMs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Periodic leg movements locator.
    /// </summary>
    public partial class PLMLocator
    {
        /// <summary>
        /// Periods emitted by mergingLocator; ScorePLMs uses them to decide which overlapping
        /// markers are outflagged and which are ignored.
        /// </summary>
        private readonly List<Period> markedLMs = new List<Period>();
        private IMarkers active;
        private readonly bool joinToOnePLm;
        private readonly bool excludeWake;
        private readonly bool excludeMovement;
        private readonly bool excludeCloseToRespEvents;
        private readonly double respInterEventInterval;

        private List<Period> lms;
        /// <summary>
        /// Union of the periods in which input movements are dropped; every public Initialize call
        /// rebuilds it.
        /// </summary>
        private Periods excludedLms = new Periods();
        private SignalType signalType;
        /// <summary>
        /// Output markers, appended by PeriodLocator_PeriodFound and cleared by the private
        /// Initialize.
        /// </summary>
        private readonly List<Marker> plms = new List<Marker>();

        private readonly MarkerMergeLocator mergingLocator;
        private readonly MarkerPeriodLocator periodLocator;
        /// <summary>
        /// Index of the next movement in lms that Process will handle.
        /// </summary>
        private int lmCounter;

        public PLMLocator(double minPLMInterval, double maxPLMInterval,
            int minLMCount, bool joinToOnePLm, bool excludeWake, bool excludeMovement,
            bool excludeCloseToRespEvents, double respInterEventInterval)
        {
            this.joinToOnePLm = joinToOnePLm;
            this.excludeWake = excludeWake;
            this.excludeMovement = excludeMovement;
            this.excludeCloseToRespEvents = excludeCloseToRespEvents;
            this.respInterEventInterval = respInterEventInterval;
            // The two locators form a chain: movements go into mergingLocator, its PeriodFound
            // results go into periodLocator, and periodLocator's results become PLM markers.
            mergingLocator = new MarkerMergeLocator(double.NaN, double.NaN,
                minPLMInterval, MarkerMergeLocator.PeriodComparisonMethod.OnsetToOnset);
            mergingLocator.Initialize();
            mergingLocator.PeriodFound += MergingLocator_PeriodFound;

            periodLocator = new MarkerPeriodLocator(0, -1, minPLMInterval,
                maxPLMInterval, minLMCount, 
                MarkerPeriodLocator.PeriodLocationMethod.OnsetToOnset);
            periodLocator.Initialize();
            periodLocator.PeriodFound += PeriodLocator_PeriodFound;
        }

        public PLMLocator(PLMToolSettings settings) : this(
            settings.MinimumLMInterval, settings.MaximumLMInterval,
            settings.MinimumNumberOfLMs, settings.JoinIntoOnePLM, settings.ExcludeWake,
            settings.ExcludeMovement, settings.ExcludeLMsCloseToRespEvents,
            settings.MinimumInterMovementInterval)
        {
        }

        private void MergingLocator_PeriodFound(object sender, PeriodEventArgs e)
        {
            markedLMs.Add(e.Period);
            periodLocator.Process(e.Period);
        }

        private void PeriodLocator_PeriodFound(object sender, PeriodEventArgs e)
        {
            plms.Add(new Marker(e.Period, FullTypes.LimbMovements.Periodic,
                signalType, null));
        }

        public void Initialize(List<Period> lms, SignalType signalType, IMarkers active)
        {
            // Clears results and resets both locators first, so one instance can be reused for
            // several inputs.
            Initialize();
            this.lms = lms;
            this.signalType = signalType;
            this.active = active;
            
            // Exclusions are rebuilt from scratch; with a null active scoring nothing is excluded.
            excludedLms = new Periods();
            if (active != null)
            {
                if (excludeWake)
                {
                    excludedLms.OrWith(new Periods(active.Find(Period.Any,
                        Period.Relation.Overlaps, FullTypes.Sleep.Wake).ToMarkers()
                        .Select(x => x.Period)));
                }
                if (excludeMovement)
                {
                    excludedLms.OrWith(new Periods(active.Find(Period.Any,
                        Period.Relation.Overlaps, Types.Activity)
                        .ToMarkers().Select(x => x.Period)));
                }
                if (excludeCloseToRespEvents)
                {
                    // GetWithinSeconds widens each respiratory event by respInterEventInterval
                    // seconds on both sides, so movements just before or after an event are
                    // excluded too.
                    excludedLms.OrWith(new Periods(active.Find(Period.Any,
                        Period.Relation.Overlaps, Types.Apnea |
                        Types.Hypopnea | Types.RERA).ToMarkers().Select(GetWithinSeconds)));
                }
            }

            // Sorts the caller's list in place by onset, since the locators receive movements in
            // this order.
            this.lms.Sort((x, y) => x.From.CompareTo(y.From));
        }

        private void Initialize()
        {
            markedLMs.Clear();
            plms.Clear();
            mergingLocator.Initialize();
            periodLocator.Initialize();
            lmCounter = 0;
        }

        public double Process()
        {
            // An empty or fully consumed list reports completion with 1, which ends ProcessAll's
            // loop.
            if (lmCounter >= lms.Count || !lms.Any())
            {
                return 1;
            }

            // Any exception while handling one movement is swallowed and the counter still
            // advances, so the scan carries on with the next movement.
            try
            {
                var lm = lms[lmCounter];
                if (!excludedLms.Any(x => x.Overlaps(lm)))
                {
                    mergingLocator.Process(lm);
                }
            }
            catch
            {
            }

            lmCounter++;
            // Progress is the fraction handled; with 4 movements, successive calls return 0.25,
            // 0.5, 0.75 and 1.
            return (double)lmCounter / lms.Count;
        }

        public List<Marker> GetResult()
        {
            // Finalizing pushes out any periods still held in the locators before plms is read.
            FinalizeAll();
            return plms;
        }

        /// <summary>
        /// Scores limb movements.
        /// </summary>
        public void ProcessAndScoreAll(List<Period> lms, SignalType signalType,
            IMarkers activeScoring, Action<Marker> saveMarkerDelegate, IProgress<double> progress = null)
        {
            Initialize(lms, signalType, activeScoring);
            // Reports the value one third after each of the three stages.
            progress?.Report(1.0 / 3);
            ProcessAll();
            progress?.Report(1.0 / 3);
            ScorePLMs(saveMarkerDelegate);
            progress?.Report(1.0 / 3);
        }

        public void ProcessAll()
        {
            // Starts at 0 so at least one Process call runs; the loop ends when Process returns 1.
            for (var progress = 0.0; progress < 1; progress = Process())
            {
            }
            FinalizeAll();
        }

        private void FinalizeAll()
        {
            mergingLocator.FinalizeAll();
            periodLocator.FinalizeAll();
        }

        public void ScorePLMs(Action<Marker> saveMarkerDelegate)
        {
            var rejected = new List<Marker>();

            if (active != null)
            {
                // limb movements
                Expression rejectExpression = FullTypes.LimbMovement.Twitch | FullTypes.LimbMovement.Default;
                Expression ignorePlmExpression = FullTypes.LimbMovement.PeriodicTwitch;
                if (!joinToOnePLm)
                {
                    rejectExpression = rejectExpression & signalType;
                    ignorePlmExpression = ignorePlmExpression & signalType;
                }
                // Local list that shadows the plms field; it starts with the detected PLM periods
                // and is extended below.
                var plms = GetResult().Select(x => x.Period).ToList();

                foreach (var period in plms)
                {
                    // Twitch or default movements that overlap a found PLM and also some marked
                    // movement are passed through OutflagPLM into the rejected list.
                    rejected.AddRange(active.Find(period, Period.Relation.Overlaps,
                        rejectExpression).ToMarkers().Where(ToCoupleScoring)
                        .Select(OutflagPLM).ToList());
                    // Periodic twitches that overlap a found PLM but no marked movement are passed
                    // through AsIgnoredAlone.
                    rejected.AddRange(active.Find(period, Period.Relation.Overlaps,
                        ignorePlmExpression).ToMarkers()
                        .Where(IgnorePLM).Select(AsIgnoredAlone).ToList());
                }
                // Periodic limb-movement periods already in the active scoring for this signal
                // type join the list, so the next step checks against both.
                plms.AddRange(active.Find(Period.Any, Period.Relation.Overlaps,
                    FullTypes.LimbMovements.Periodic & signalType).MarkerPeriods());
                // Periodic twitches anywhere that no listed period contains are also passed
                // through AsIgnoredAlone.
                rejected.AddRange(active.Find(Period.Any, Period.Relation.Overlaps, ignorePlmExpression)
                    .ToMarkers().Where(x => !plms.Any(period => period.Contains(x)))
                    .Select(AsIgnoredAlone).ToList());
            }

            if (saveMarkerDelegate != null)
            {
                // Saved in order: detected PLMs first, then rejected markers; nothing is rejected
                // when active is null.
                foreach (var marker in GetResult().Concat(rejected).ToList())
                {
                    saveMarkerDelegate.Invoke(marker);
                }
            }

            return;
        }

        private Period GetWithinSeconds(Marker marker)
        {
            // Example: with respInterEventInterval 10, an event from t to t+20 s becomes t−10 s to
            // t+30 s.
            return new Period(marker.Period.From.AddSeconds(-respInterEventInterval),
                marker.Period.To.AddSeconds(respInterEventInterval));
        }

        private bool ToCoupleScoring(Marker marker)
        {
            // True when the marker overlaps at least one marked movement; IgnorePLM below is its
            // exact negation.
            return markedLMs.Any(period => period.Overlaps(marker));
        }

        private bool IgnorePLM(Marker marker)
        {
            return markedLMs.All(period => !period.Overlaps(marker));
        }
    }
}
