/*
 * Confirms Cheyne-Stokes periods by combining three inputs filled by other code: ScoredPeriods,
 * ValidatedPeriods, and individual periods with a value each, added through AddIndividualPeriod.
 * Process handles one scored period per call. For each part that period shares with the validated
 * periods, ProcessPeriod picks a run of overlapping individual periods, and a marker spanning that
 * run is added to Scoring. Nothing is read from streams, and Process returns false as soon as
 * ScoredPeriods is used up, so the collections must be filled before this phase runs. Progress and
 * IsDone follow the count of scored periods handled.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class CheyneStokesExpertPhase : SignalAnalysisPhase
    {
        private readonly string _CSInputType;

        private int _CurrentIndex = 0;

        private Dictionary<long, double> _IndividualDecisions;   // uses ticks
        private Periods _IndividualPeriods;

        public CheyneStokesExpertPhase(string inputType)
        {
            _CSInputType = inputType;
            _IndividualPeriods = new Periods();
            _IndividualDecisions = new Dictionary<long, double>();
            ScoredPeriods = new Periods();
            ValidatedPeriods = new Periods();
        }
        public Periods ScoredPeriods { get; private set; }

        public Periods ValidatedPeriods { get; private set; }

        #region SignalAnalysisPhase Implementation

        public override bool Initialize()
        {
            return true;
        }

        public override bool Process()
        {
            if (_CurrentIndex < ScoredPeriods.Count)
            {
                Period scored = ScoredPeriods[_CurrentIndex];
                
                // Find all validated periods that match scored ones.
                foreach (Period validated in scored & ValidatedPeriods)
                {
                    // A null result means the overlap did not hold enough strong individual
                    // periods, so nothing is marked.
                    Periods individual = ProcessPeriod(validated);
                    if (individual != null)
                        MarkPeriod(new Period(individual[0].From, individual[individual.Count-1].To));
                }
                _CurrentIndex++;
                return true;
            }
            return false;
        }

        public void AddIndividualPeriod(Period period, double value)
        {
            _IndividualPeriods.Add(period);
            // A second period starting at the same tick overwrites the value stored for the first.
            _IndividualDecisions[period.From.Ticks] = value;
        }
        private Periods ProcessPeriod(Period period)
        {
            Periods contained = _IndividualPeriods.FindOverlapping(period);
            // More than 10 overlapping periods are returned whole without checking their values;
            // fewer than 3 give null.
            if (contained.Count > 10)
                return contained;
            if (contained.Count < 3)
                return null;

            int firstHypopneaIndex, lastHypopneaIndex, trueCount;
            Periods result = new Periods();
            bool startDip, endDip;

            // Need to check beginning and end
            Period first = contained.First & period;
            startDip = false;
            // The first period can start the run only if more than half of its duration lies
            // inside the examined period; otherwise the search skips it.
            if (first.Duration.TotalSeconds > 0.5 * contained.First.Duration.TotalSeconds)
            {
                startDip = true;
            }

            for (firstHypopneaIndex = (startDip ? 0 : 1); firstHypopneaIndex < contained.Count; firstHypopneaIndex++)
            {
                // A value of 0.8 or more marks a period as strong, both for the two end points and
                // for trueCount.
                if (_IndividualDecisions[contained[firstHypopneaIndex].From.Ticks] >= 0.8)
                    break;
            }
            // The end gets no overlap test; the search runs back to the last strong period and
            // reaches -1 if there is none.
            for (lastHypopneaIndex = contained.Count - 1; lastHypopneaIndex >= 0; lastHypopneaIndex--)
            {
                if (_IndividualDecisions[contained[lastHypopneaIndex].From.Ticks] >= 0.8)
                    break;
            }

            // This also catches the case with no strong period at all. E.g. values [0.9, 0.5,
            // 0.85, 0.3, 0.95] without the start overlap give first 2 and last 4, only two strong
            // periods, and null below. With the start overlap, first is 0 and three strong periods
            // return all five.
            if (lastHypopneaIndex <= firstHypopneaIndex)
            {
                return null;
            }

            trueCount = 0;
            for (int i = firstHypopneaIndex; i <= lastHypopneaIndex; i ++)
            {
                if (_IndividualDecisions[contained[i].From.Ticks] >= 0.8)
                {
                    trueCount++;
                }
                // Weak periods between the first and last strong ones are kept in the result.
                result.Add(contained[i]);
            }

            if (trueCount < 3)
                return null;

            return result;
        }
        
        public override double Progress
        {
            // With no scored periods, progress reports complete.
            get { return ScoredPeriods.Count == 0 ? 1.0 : ((double)_CurrentIndex / (double)ScoredPeriods.Count); }
        }
        public override void Finalizing()
        {
            
        }
        public override bool IsDone
        {
            get
            {
                return _CurrentIndex >= ScoredPeriods.Count;
            }
        }
        private void MarkPeriod(Period period)
        {
            if (period != null)
                Scoring.Add(new Marker(period, FullTypes.Breathing.CheyneStokes, Source.Source.Type));
        }
        private IStream Source
        {
            get
            {
                return Streams[_CSInputType];
            }
        }
        #endregion
    }
}
