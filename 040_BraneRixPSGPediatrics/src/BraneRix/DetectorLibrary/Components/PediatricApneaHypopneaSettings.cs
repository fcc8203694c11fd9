/*
 * Holds the tunable limits for scoring pediatric apneas and hypopneas and builds a default set
 * from the nested Aasm constants. Durations arrive as seconds and are kept as TimeSpan values,
 * while drops are kept as fractions. A static helper tests whether an event is followed by any
 * period from an existing set, using a fixed window measured from the event's start and end.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Period = Lorvitor.ComponentModel.Period;

namespace BraneRix.DetectorLibrary.Components
{
    public class PediatricApneaHypopneaSettings
    {
        /// <summary>
        /// The link window starts 3 s after the event starts and ends 15 s after it ends, so an
        /// event from 100 s to 120 s is checked against 103 s to 135 s.
        /// </summary>
        private const double MinDurationFromStartToDesat = 3.0;
        private const double MaxDurationFromEndToDesat = 15.0;
        private static class Aasm
        {
            public const int MinimumNumberOfMissedBreaths = 2;
            public const double LongestDuration = 120;
            public const double ApneaDropRatio = 0.90;
            public const double HypopneaDropRatio = 0.30;
            public const double DesatDrop = 3;
            public const bool CentralHasMinimumDuration = true;
            public const double ShortestCentralDuration = 20;
            public const bool LinkedToDesat = true;
            public const bool LinkedToArousal = true;
            public const bool ScoreDuringMovement = false;
        }

        public static PediatricApneaHypopneaSettings Default
        {
            get
            {
                // The 50 passed as the lowest saturation value is a literal, not an Aasm constant.
                // The arousal flag goes before the desat flag to match the constructor's parameter
                // order.
                return new PediatricApneaHypopneaSettings(Aasm.MinimumNumberOfMissedBreaths, Aasm.LongestDuration, Aasm.ApneaDropRatio, Aasm.HypopneaDropRatio, Aasm.DesatDrop, 50, Aasm.CentralHasMinimumDuration, Aasm.ShortestCentralDuration, Aasm.LinkedToArousal, Aasm.LinkedToDesat, Aasm.ScoreDuringMovement);
            }
        }

        public int MinimumNumberOfMissedBreaths { get; set; }

        public TimeSpan LongestDuration { get; set; }

        public double ApneaDropRatio { get; set; }

        public double HypopneaDropRatio { get; set; }

        public double DesatDrop { get; set; }

        public double LowestSaturationValue { get; set; }

        public bool CentralHasMinimumDuration { get; set; }

        public TimeSpan ShortestCentralDuration { get; set; }

        public bool LinkToDesat { get; set; }

        public bool LinkToArousal { get; set; }

        /// <summary>
        /// True when either link is on, and false only when both are off.
        /// </summary>
        public bool IsLinked { get { return LinkToDesat || LinkToArousal; } }

        public bool ScoreDuringMovement { get; set; }

        /// <summary>
        /// Drop ratios are fractions of the baseline, so 0.90 means a 90% drop. Both duration
        /// arguments are seconds.
        /// </summary>
        public PediatricApneaHypopneaSettings(int minimumNumberOfMissedBreaths, double longestDuration, double apneaDropRatio, double hypopneaDropRatio, double desatDropForHypopnea,
         double lowestSaturationValue, bool centralHasMinimumDuration, double shortestCentralDuration, bool linkToArousal, bool linkToDesat, bool scoreDuringMovement)
        {
            MinimumNumberOfMissedBreaths = minimumNumberOfMissedBreaths;
            LongestDuration = TimeSpan.FromSeconds(longestDuration);
            ApneaDropRatio = apneaDropRatio;
            HypopneaDropRatio = hypopneaDropRatio;
            DesatDrop = desatDropForHypopnea;
            LowestSaturationValue = lowestSaturationValue;
            CentralHasMinimumDuration = centralHasMinimumDuration;
            ShortestCentralDuration = TimeSpan.FromSeconds(shortestCentralDuration);
            LinkToArousal = linkToArousal;
            LinkToDesat = linkToDesat;
            ScoreDuringMovement = scoreDuringMovement;
        }

        /// <summary>
        /// Only the window shifted from the period is tested for overlap, never the period itself.
        /// </summary>
        public static bool PeriodIsLinkedToExistingPeriods(Period period, Periods existing)
        {
            return existing.Overlap(new Period(period.From + TimeSpan.FromSeconds(MinDurationFromStartToDesat),
             period.To + TimeSpan.FromSeconds(MaxDurationFromEndToDesat)));
        }
    }
}
