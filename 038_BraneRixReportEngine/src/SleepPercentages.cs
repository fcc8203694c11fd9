/*
 * Works out, for each requested sleep marker type, its share of the recorded duration. Only types
 * with a positive share are kept, in a list sorted by type. SWS is queried together with SWS1 and
 * SWS2, so its figure covers all three stages. Each named property looks up one type and returns 0
 * for a type that was not requested or had no duration. Empty reports whether any type was kept.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;

namespace BraneRix.ReportEngine
{
    public class SleepPercentages
    {
        private readonly SortedList<MarkerType, double> _typesToPercentages;

        public SleepPercentages(IStatistics statistics, params MarkerType[] types)
        {
            _typesToPercentages = new SortedList<MarkerType, double>();

            foreach (var type in types)
            {
                var percentage = 0.0;
                // Because SWS is queried as the union with SWS1 and SWS2, requesting SWS and SWS1
                // together counts SWS1 time in both entries.
                if (type == FullTypes.Sleep.SWS)
                {
                    percentage = statistics.AsReference()[FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2].Periods.DurationPercentage;
                }
                else
                {
                    percentage = statistics.AsReference()[type].Periods.DurationPercentage;
                }

                // A zero share is never stored, so lookups cannot tell it from an unrequested
                // type. A type passed twice with a positive share makes Add throw, because
                // SortedList keys must be unique.
                if (percentage > 0)
                {
                    _typesToPercentages.Add(type, percentage);
                }
            }
        }

        public double Wake
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.Wake);
            }
        }

        public double ActiveWake
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.ActiveWake);
            }
        }

        public double Paradoxical
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.Paradoxical);
            }
        }

        public double SWS
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.SWS);
            }
        }
        public double SWS1
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.SWS1);
            }
        }
        public double SWS2
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.SWS2);
            }
        }


        public double Artifact
        {
            get
            {
                return GetPercentageFor(FullTypes.Sleep.Artifact);
            }
        }

        private double GetPercentageFor(MarkerType markerType)
        {
            // A missing key returns 0.0 instead of letting the indexer throw.
            if (_typesToPercentages.Keys.Contains(markerType))
            {
                return _typesToPercentages[markerType];
            }
            return 0.0;
        }

        public SortedList<MarkerType, double> TypesToPercentages
        {
            get
            {
                // This is the live list, so a caller that changes it also changes what the
                // properties return.
                return _typesToPercentages;
            }
        }

        public bool Empty
        {
            get
            {
                return _typesToPercentages.Count == 0;
            }
        }
    }
}
