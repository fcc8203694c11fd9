/*
 * Splits a stream of samples into runs of one sign, groups neighbouring same-sign runs that lie
 * within a join interval, and reports runs whose length passes the chosen rule through
 * SamplesInRangeFound. Process walks the samples one by one and closes the open run when a sample
 * has the opposite sign to its PeakValue. Closed runs wait in a provisional list until a run that
 * can't be joined arrives, then the whole list is judged and raised in order. Initialize resets
 * the run state and start index, and Finalize flushes whatever is still open or waiting.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.Components
{
    public partial class BreathLocator : ISamplesInRangeLocator
    {
        /// <summary>
        /// Values 1 to 3 pick a length filter in the constructor; any other value, InspiratorySign
        /// and MinimumPeakTimeDifference included, reports every run.
        /// </summary>
        public enum ValidationRule
        {
            ExcludeTooShort = 1,
            ExcludeTooLong,
            ExcludeTooShortLong,
            InspiratorySign, MinimumPeakTimeDifference
        }

        /// <summary>
        /// Decides from a run's length class whether that run is reported.
        /// </summary>
        private delegate bool RangeRule(LengthClass result);

        public const double DefaultShortestDuration = 0;
        public const double DefaultLongestDuration = 6;
        public const double DefaultJoinInterval = 1;

        private double _samplingRate;
        private int _localIndex;
        private int _shortestPeakToPeakIndex;
        private int _longestPeakToPeakIndex;
        private int _mergePeakToPeakIndex;
        private RangeRule _isSamplesInRangeDetected;

        private SamplesInRange _currentSamplesInRange;
        private List<SamplesInRange> _provisionalSamplesInRange;

        public event EventHandler<SamplesInRangeEventArgs> SamplesInRangeFound;

        public BreathLocator(ValidationRule rule, double samplingRate)
            : this(rule, samplingRate, DefaultShortestDuration, DefaultLongestDuration, DefaultJoinInterval)
        {
            // nothing to do here
        }

        public BreathLocator(ValidationRule rule, double samplingRate, double shortestDuration, double longestDuration, double joinInterval)
        {
            _samplingRate = samplingRate;
            // Durations are multiplied by the sampling rate into sample counts; at a rate of 10
            // the defaults give 1, 61 and 11.
            _shortestPeakToPeakIndex = ComputeEqvSampleNum(samplingRate, shortestDuration);
            _longestPeakToPeakIndex = ComputeEqvSampleNum(samplingRate, longestDuration);
            _mergePeakToPeakIndex = ComputeEqvSampleNum(samplingRate, joinInterval);

            _provisionalSamplesInRange = new List<SamplesInRange>();
            
            switch (rule)
            {
                case ValidationRule.ExcludeTooShort:
                    _isSamplesInRangeDetected = result => result != LengthClass.TooShort;
                    break;
                case ValidationRule.ExcludeTooLong:
                    _isSamplesInRangeDetected = result => result != LengthClass.TooLong;
                    break;
                case ValidationRule.ExcludeTooShortLong:
                    _isSamplesInRangeDetected = result => result == LengthClass.Valid;
                    break;
                default:
                    _isSamplesInRangeDetected = result => true;
                    break;
            }
        }

        private static int ComputeEqvSampleNum(double samplingRate, double duration)
        {
            // Rounds to whole samples and adds one, so both ends are counted, e.g. 6 * 10 = 60
            // becomes 61.
            return (int)Math.Round(duration * samplingRate) + 1;
        }

        public void Initialize(int startIndex)
        {
            // Start indices of new runs count from startIndex, carried across blocks, not from the
            // start of each block.
            _localIndex = startIndex;
            _currentSamplesInRange = null;
            _provisionalSamplesInRange.Clear();
        }

        public void Process(Double[] samples)
        {
            foreach (double sample in samples)
            {
                // A sample of the opposite sign closes the open run and is itself left out of
                // every run; the next sample opens a new one. A zero sample is never opposite, so
                // it joins the open run.
                if (IsOppositeSign(sample))
                {
                    FinalizeSamplesInCurrentRange();
                }
                else if (_currentSamplesInRange == null)
                {
                    _currentSamplesInRange = new SamplesInRange(sample, _localIndex);
                }
                else
                {
                    _currentSamplesInRange.Add(sample);
                }

                _localIndex++;
            }
        }

        private bool IsOppositeSign(double sample)
        {
            // Only the sign of the run's PeakValue is compared, and a zero PeakValue is treated as
            // positive.
            return _currentSamplesInRange != null && ((sample < 0 && _currentSamplesInRange.PeakValue >= 0) || (sample > 0 && _currentSamplesInRange.PeakValue < 0));
        }

        private void FinalizeSamplesInCurrentRange()
        {
            // The first closed run simply starts the provisional group.
            if (_provisionalSamplesInRange.Count == 0)
            {
                if (_currentSamplesInRange != null)
                {
                    _provisionalSamplesInRange.Add(_currentSamplesInRange);
                }
            }
            else if (_currentSamplesInRange == null)
            {
                // With no open run, as when Finalize follows a closing sample, the waiting group
                // is flushed.
                FinalizeBreathsInProvisionalRange();
            }
            else
            {
                // Join when both peaks share a sign (zero matches either) and the runs are at most
                // the join interval apart; otherwise the old group is flushed and the current run
                // starts a new one.
                if (((_provisionalSamplesInRange[_provisionalSamplesInRange.Count - 1].PeakValue >= 0 && _currentSamplesInRange.PeakValue >= 0) ||
                     (_provisionalSamplesInRange[_provisionalSamplesInRange.Count - 1].PeakValue <= 0 && _currentSamplesInRange.PeakValue <= 0)) &&
                    (SamplesInRange.DistanceBetween(_provisionalSamplesInRange[_provisionalSamplesInRange.Count - 1], _currentSamplesInRange) <= _mergePeakToPeakIndex))
                {
                    // nothing to do here
                }
                else
                {
                    this.FinalizeBreathsInProvisionalRange();
                }

                _provisionalSamplesInRange.Add(_currentSamplesInRange);
            }

            // Clearing the open run is what lets Process start a fresh run on the next sample.
            _currentSamplesInRange = null;
        }

        private void FinalizeBreathsInProvisionalRange()
        {
            foreach (SamplesInRange samples in _provisionalSamplesInRange)
            {
                // Each waiting run is judged on its own; grouping only decides when runs are
                // reported.
                LengthClass result = ValidateSamplesInRange(samples);
                
                if (_isSamplesInRangeDetected(result))
                {
                    RaiseSamplesInRangeFound(samples);
                }
            }

            _provisionalSamplesInRange.Clear();
        }

        public void Finalize(int stopIndex)
        {
            // Order matters: the open run must first join or flush the group before the rest is
            // flushed.
            FinalizeSamplesInCurrentRange();
            FinalizeBreathsInProvisionalRange();
        }

        private LengthClass ValidateSamplesInRange(SamplesInRange range)
        {
            // Length is the count of samples whose magnitude is at least half the peak's, wherever
            // they fall; e.g. peak -8 gives threshold 4, so -3, -5, -8, -4 count 3.
            double threshold = Math.Abs(range.PeakValue / 2.0);
            Predicate<double> matchingCondition = val => Math.Abs(val) >= threshold;

            int peaktoPeakDistance = range.CountMatchingSamples(matchingCondition);
            
            // Counts equal to either bound are Valid.
            if (peaktoPeakDistance < _shortestPeakToPeakIndex)
            {
                return LengthClass.TooShort;
            }
            
            if (peaktoPeakDistance > _longestPeakToPeakIndex)
            {
                return LengthClass.TooLong;
            }
            
            return LengthClass.Valid;
        }

        private void RaiseSamplesInRangeFound(SamplesInRange samples)
        {
            // With no subscriber, no event args are built.
            if (SamplesInRangeFound != null)
            {
                SamplesInRangeEventArgs args = new SamplesInRangeEventArgs(samples);
                SamplesInRangeFound(this, args);
            }
        }
    }
}
