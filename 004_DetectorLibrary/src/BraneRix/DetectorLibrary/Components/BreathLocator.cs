/*
 * Finds signed runs in a sample stream, groups nearby runs of the same sign, and reports the runs
 * that pass a duration rule through SamplesInRangeFound. Process grows the current run until a
 * sample opposes its peak's sign. AddSamplesInBuffer then either appends the closed run to the
 * buffer or flushes the buffer first. A flush classifies each buffered run by how many of its
 * samples reach half its peak magnitude, and raises the event for runs that the chosen
 * ValidationPredicate accepts. Initialize sets the starting index and clears state; Finalize
 * drains whatever remains.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DetectorLibrary.Components
{
    public class BreathLocator : ISamplesInRangeLocator
    {
        public enum ValidationRule
        {
            ExcludeTooShort = 1,
            ExcludeTooLong = 2,
            ExcludeTooShortLong = 3
        }

        public const double DefaultShortestDuration = 0;
        public const double DefaultLongestDuration = 6;
        public const double DefaultJoinInterval = 1;
        private double samplingRate;
        private int startIndex;
        private int shortestCountAllowed;
        private int longestCountAllowed;
        private int joinCountAllowed;
        private ValidationPredicate validationRuleSpecification;
        private SamplesInRange samplesInRangeCur;
        private List<SamplesInRange> samplesInRangeBuffer;
        public event EventHandler<SamplesInRangeEventArgs> SamplesInRangeFound;

        public BreathLocator(ValidationRule rule, double samplingRate)
            : this(rule, samplingRate, DefaultShortestDuration, DefaultLongestDuration, DefaultJoinInterval)
        {
        }

        /// <summary>
        /// Durations become sample counts through GetIndexFromOriginOfTime; with the defaults at 10
        /// samples per second, shortest is 1, longest 61 and join 11.
        /// </summary>
        public BreathLocator(ValidationRule rule, double samplingRate, double shortestDuration, double longestDuration, double joinInterval)
        {
            this.samplingRate = samplingRate;

            shortestCountAllowed = GetIndexFromOriginOfTime(samplingRate, shortestDuration);
            longestCountAllowed = GetIndexFromOriginOfTime(samplingRate, longestDuration);
            joinCountAllowed = GetIndexFromOriginOfTime(samplingRate, joinInterval);

            samplesInRangeBuffer = new List<SamplesInRange>();

            switch (rule)
            {
                case ValidationRule.ExcludeTooShort:
                    {
                        validationRuleSpecification = ExcludeTooShort;
                        break;
                    }
                case ValidationRule.ExcludeTooLong:
                    {
                        validationRuleSpecification = ExcludeTooLong;
                        break;
                    }
                case ValidationRule.ExcludeTooShortLong:
                    {
                        validationRuleSpecification = ExcludeTooShortLong;
                        break;
                    }
                // Any value outside the three named members, such as 0, falls back to accepting
                // every range.
                default:
                    {
                        validationRuleSpecification = IncludeAll;
                        break;
                    }
            }
        }

        /// <summary>
        /// Computes round(time × rate) + 1, so even a zero duration gives a count of 1.
        /// </summary>
        private static int GetIndexFromOriginOfTime(double samplingRate, double time)
        {
            return (int)Math.Round(time * samplingRate) + 1;
        }

        public void Initialize(int startIndex)
        {
            this.startIndex = startIndex;
            samplesInRangeCur = null;
            samplesInRangeBuffer.Clear();
        }

        public void Process(double[] samples)
        {
            foreach (var sample in samples)
            {
                var sampleValue = (double)sample;

                // The sample that triggers a sign change closes the run but is placed in no run.
                // The index still advances, so the next run begins one index after that sample.
                if (IsSignChange(sampleValue))
                {
                    AddSamplesInBuffer();
                }
                else if (samplesInRangeCur == null)
                {
                    samplesInRangeCur = new SamplesInRange(sampleValue, startIndex);
                }
                else
                {
                    samplesInRangeCur.Add(sampleValue);
                }
                startIndex++;
            }
        }

        private bool IsSignChange(double sampleValue)
        {
            return samplesInRangeCur != null
                && ((sampleValue < 0 && (samplesInRangeCur.PeakValue >= 0))
                || (sampleValue > 0 && (samplesInRangeCur.PeakValue < 0)));
        }

        private void AddSamplesInBuffer()
        {
            // An empty buffer simply takes the closed run, so no flush happens while nothing is
            // buffered.
            if (samplesInRangeBuffer.Count == 0)
            {
                if (samplesInRangeCur != null)
                {
                    samplesInRangeBuffer.Add(samplesInRangeCur);
                }
            }
            else if (samplesInRangeCur == null)
            {
                // With no open run, the existing group is validated and reported.
                ProcessSamplesInRangeBuffer();
            }
            else
            {
                var samplesInRangeLastProcessed = samplesInRangeBuffer[samplesInRangeBuffer.Count - 1];
                // Despite its name, this is true when both peaks share a sign, with a peak of 0
                // matching either sign.
                var isSignChange = (samplesInRangeLastProcessed.PeakValue >= 0 && samplesInRangeCur.PeakValue >= 0)
                    || (samplesInRangeLastProcessed.PeakValue <= 0 && samplesInRangeCur.PeakValue <= 0);
                // Joining means the run stays in the current group: that happens when it has the
                // same sign and its distance from the last buffered run is at most
                // joinCountAllowed. Otherwise the group is flushed and the run starts a new one.
                // Joined runs are still validated and reported one by one.
                var shouldJoin = isSignChange && (SamplesInRange.DistanceBetween(samplesInRangeLastProcessed, samplesInRangeCur) <= joinCountAllowed);
                if (!shouldJoin)
                {
                    ProcessSamplesInRangeBuffer();
                }
                samplesInRangeBuffer.Add(samplesInRangeCur);
            }
            samplesInRangeCur = null;
        }

        private void ProcessSamplesInRangeBuffer()
        {
            // Each run is judged on its own and in arrival order, so events follow increasing
            // index.
            foreach (var samplesInRange in samplesInRangeBuffer)
            {
                var outcome = ProcessSamplesInRange(samplesInRange);
                if (validationRuleSpecification(outcome))
                {
                    OnSamplesInRangeFound(samplesInRange);
                }
            }
            samplesInRangeBuffer.Clear();
        }

        /// <summary>
        /// Closes any open range and flushes the buffer, validating and reporting each stored range.
        /// </summary>
        public void Finalize(int stopIndex)
        {
            // AddSamplesInBuffer may only store the open run, when the buffer is empty or the run
            // joins the group. The explicit flush after it is what reports the remaining ranges.
            AddSamplesInBuffer();
            ProcessSamplesInRangeBuffer();
        }

        private Outcome ProcessSamplesInRange(SamplesInRange samplesInRange)
        {
            // Example: a peak of −8 gives a threshold of 4, so samples of −5 and 4 count while −3
            // does not.
            var halfPeakValue = Math.Abs(samplesInRange.PeakValue / 2.0);
            bool lambda(double value)
            {
                return Math.Abs(value) >= halfPeakValue;
            }
            var countMatchingPeak = samplesInRange.CountMatchingSamples(lambda);
            // The limits apply to the number of qualifying samples rather than the run length. A
            // long run with only a brief spike near its peak can therefore be TooShort.
            if (countMatchingPeak < shortestCountAllowed)
            {
                return Outcome.TooShort;
            }
            if (countMatchingPeak > longestCountAllowed)
            {
                return Outcome.TooLong;
            }
            return Outcome.OK;
        }

        private void OnSamplesInRangeFound(SamplesInRange samplesInRange)
        {
            if (SamplesInRangeFound != null)
            {
                var ea = new SamplesInRangeEventArgs(samplesInRange);
                SamplesInRangeFound(this, ea);
            }
        }

        private enum Outcome
        {
            OK = 0,
            TooShort = 1,
            TooLong = 2
        }

        /// <summary>
        /// Chosen once in the constructor; maps an Outcome to whether the range is reported.
        /// </summary>
        private delegate bool ValidationPredicate(Outcome outcome);

        private static bool ExcludeTooShort(Outcome outcome)
        {
            return outcome != Outcome.TooShort;
        }

        private static bool ExcludeTooLong(Outcome outcome)
        {
            return outcome != Outcome.TooLong;
        }

        private static bool ExcludeTooShortLong(Outcome outcome)
        {
            return outcome == Outcome.OK;
        }

        private static bool IncludeAll(Outcome outcome)
        {
            // Accepts every outcome.
            return true;
        }
    }
}
