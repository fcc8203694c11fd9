/*
 * Splits a stream of samples into runs of one sign and reports each run through RangeFound as an
 * index range, valued by the run's peak when its length lies within a sample-count window and by
 * zero otherwise. Callers call Initialize with the start index, feed blocks to Process, then call
 * Finalize to flush the last open run and raise Finalized. The open run and the running index
 * persist between Process calls, so a run can span blocks.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using System.Linq;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.Components
{
    public class BeltEffortPreProcessor
    {
        /// <summary>
        /// Run-length bounds in samples: a run shorter than this, or longer than
        /// beltAValleyMinimumPeriod, is reported with value 0.
        /// </summary>
        private readonly int beltExtremaMinimumPeriod;
        private readonly int beltExtremaMaximumPeriod;
        private readonly int beltAValleyMinimumPeriod;
        private readonly double sampleRate;
        private readonly List<SamplesInRange> samplesInRangeCandidates;
        private SamplesInRange previousRange;
        /// <summary>
        /// Absolute index of the next sample; carried across Process calls and reset only by
        /// Initialize.
        /// </summary>
        private int thisSampleIndex;
        private SamplesInRange currentSegment;
        private SamplesInRange nextSegment;

        public BeltEffortPreProcessor(double samplingRate)
        {
            sampleRate = samplingRate;
            // Math.Round rounds halves to even: at 10 Hz, 0.75 s gives 7.5, rounded to 8, plus one
            // is 9 samples; 5 s gives 51.
            beltExtremaMinimumPeriod = PeriodToSampleCount(samplingRate, 0.75);
            beltAValleyMinimumPeriod = PeriodToSampleCount(samplingRate, 5);
            beltExtremaMaximumPeriod = PeriodToSampleCount(samplingRate, 1.5);
            samplesInRangeCandidates = new List<SamplesInRange>();
        }

        private static int PeriodToSampleCount(double sampleRate, double seconds)
        {
            return (int)Math.Round((seconds) * (sampleRate)) + 1;
        }

        public event EventHandler Finalized;

        private void OnSampleFound(object sender, SamplesInRangeEventArgs e)
        {
            var newRange = e.Value;
            CompleteRange(nextSegment);
            nextSegment = newRange;
        }

        private void CompleteRange(SamplesInRange candidate)
        {
            if (candidate != null)
            {
                // Flattens the candidate to a constant range at the magnitude of its peak, so a
                // negative run reports a positive value.
                var match = SamplesInRange.Constant(Math.Abs(candidate.PeakValue), candidate.FirstIndex, candidate.LastIndex);
                SendCompletedSample(match);
            }
        }

        private void SendCompletedSample(SamplesInRange range)
        {
            if (RangeFound != null)
            {
                // Example: if the previous range ended at 99 and this one starts at 105, a
                // zero-valued range over 100..104 goes out first; adjacent ranges get no filler.
                if (previousRange != null && range.FirstIndex > previousRange.LastIndex + 1)
                {
                    var eventRange = new DataIndexRange<double>(0, previousRange.LastIndex + 1, range.FirstIndex - 1);
                    RangeFound(this, new EventArgs<DataIndexRange<double>>(eventRange));
                }
                RangeFound(this, new EventArgs<DataIndexRange<double>>(DataIndexRangeFor(range)));
                previousRange = range;
            }
        }

        private DataIndexRange<double> DataIndexRangeFor(SamplesInRange range)
        {
            return new DataIndexRange<double>(MarginForSegment(range) * range.PeakValue,range.FirstIndex, range.LastIndex);
        }
        private double MarginForSegment(SamplesInRange range)
        {
            // At 10 Hz a 5-sample run gives 0, a 20-sample run 1.0 and a 60-sample run 0; lengths
            // 9 and 51 keep the peak.
            if (range.Count < beltExtremaMinimumPeriod)
            {
                return 0;
            }
            if (range.Count > beltAValleyMinimumPeriod)
            {
                return 0.0;
            }
            return 1.0;
        }

        private void CompleteRangeCandidates()
        {
            foreach (var samplesInRange in samplesInRangeCandidates)
            {
                SendRangeCandidate(samplesInRange);
            }
            samplesInRangeCandidates.Clear();
        }

        private void SendRangeCandidate(SamplesInRange candidate)
        {
            if (RangeFound != null)
            {
                RangeFound(this, new EventArgs<DataIndexRange<double>>(DataIndexRangeFor(candidate)));
            }
        }

        private void Process()
        {
            if (currentSegment != null)
            {
                samplesInRangeCandidates.Add(currentSegment);
            }
            CompleteRangeCandidates();
            currentSegment = null;
        }

        private bool PeakSign(double value)
        {
            // A zero peak counts as positive, so a negative sample splits it; a sample of exactly
            // 0 never splits a run.
            return currentSegment != null &&
                   ((value < 0 && currentSegment.PeakValue >= 0 || (value > 0 && currentSegment.PeakValue < 0)));
        }

        public event EventHandler<EventArgs<DataIndexRange<double>>> RangeFound;

        public void Finalize(int stopIndex)
        {
            Process();
            Finalized?.Invoke(this, new System.EventArgs());
        }

        public void Initialize(int startIndex)
        {
            // Call before Process so emitted indices start at startIndex; it also drops run and
            // gap state from an earlier pass.
            thisSampleIndex = startIndex;
            currentSegment = null;
            samplesInRangeCandidates.Clear();
            previousRange = null;
        }

        public void Process(double[] samples)
        {
            foreach (var sample in samples)
            {
                if (PeakSign(sample))
                {
                    Process();
                }

                if (currentSegment == null)
                {
                    currentSegment = new SamplesInRange(sample, thisSampleIndex);
                }
                else
                {
                    currentSegment.Add(sample);

                }
                thisSampleIndex++;
            }
        }
    }
}
