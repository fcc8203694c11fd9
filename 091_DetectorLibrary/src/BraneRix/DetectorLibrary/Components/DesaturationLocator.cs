/*
 * Finds desaturation events in a stream of saturation samples and raises MarkerFound with each one
 * as a sample range whose Value is the fall. Process rounds samples to whole numbers and splits
 * them into flat, rising or falling runs. Closed runs queue in _fallings until a run shows
 * recovery or a value below 50; ReportFoundSamples then turns the queue into events and empties
 * it. Initialize sets the offset added to reported indexes and clears all state. Finalize flushes
 * a trailing falling run and raises Finalized.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class DesaturationLocator : IValueRangeLocator, ISamplesProcessor
    {
        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound;

        public const double DefaultMinimumFall = 3;

        public const double DefaultLongestPlateauDuration = 45;

        public const double DefaultShortestDesaturationDuration = 3;

        private readonly double _minimumFall;
        private readonly int _maximumDuration;
        private readonly int _maximumDurationForSmallFalls;
        private readonly int _minSamples;
        private long _baseIndex;
        private int _consecutiveRises;
        private List<SamplesInRange> _fallings;
        private SamplesInRange _workingSet;

        public DesaturationLocator(double samplingRate, double minimumFall, double shortestDesaturationDuration,
            double longestPlateauDurationSeconds)
        {
            _minimumFall = minimumFall;
            // Limits are sample counts plus one. At 1 Hz with the defaults, the plateau limit is
            // 46, the limit after a rise is min(46, 4) = 4, and an event must span more than 4
            // samples.
            _maximumDuration = (int) (samplingRate * longestPlateauDurationSeconds + 1);
            _maximumDurationForSmallFalls = Math.Min(_maximumDuration, (int) (samplingRate * 3 + 1));
            _minSamples = (int) (samplingRate * shortestDesaturationDuration + 1);

            Initialize(0);
        }

        /// <summary>
        /// With no subscriber the queue is discarded. Otherwise leading non-falling runs are
        /// dropped, and the span up to the deepest qualifying low is reported if longer than
        /// _minSamples, then removed. When no low qualifies, only the first run is dropped before
        /// retrying.
        /// </summary>
        private void ReportFoundSamples()
        {
            if (MarkerFound == null)
            {
                _fallings.Clear();
                return;
            }

            while (_fallings.Count > 0)
            {
                if (_fallings[0].IsFalling == false) // Rise at beginning
                {
                    _fallings.RemoveAt(0);
                    continue;
                }

                var marker = GetSamplesWithMaximumFall();
                if (marker.First < 0) // No event detected
                {
                    _fallings.RemoveAt(0);
                    continue;
                }

                var duration = _fallings[marker.First].LastIndex - _fallings[0].FirstIndex + 1;
                if (duration > _minSamples)
                {
                    var startIndex = (int) _baseIndex + _fallings[0].FirstIndex;
                    var desaturation = new DataIndexRange<double>(marker.Second, startIndex,
                        startIndex + duration - 1);

                    MarkerFound(this, new EventArgs<DataIndexRange<double>>(desaturation));
                }

                _fallings.RemoveRange(0, marker.First + 1);
            }
        }

        /// <summary>
        /// Stops at a run ending at or above the start value, or at least 2 above the lowest end so
        /// far, and skips runs ending above that lowest end. Each new low's position is kept when
        /// its fall reaches _minimumFall minus 0.1. Otherwise index stays -1.
        /// </summary>
        private BraneRix.ComponentModel.Pair<int, double> GetSamplesWithMaximumFall()
        {
            var index = -1;
            var maxFall = -1.0;

            var startValue = _fallings[0].FirstValue;
            var lastHighest = startValue;
            for (var i = 0; i < _fallings.Count; i++)
            {
                if (_fallings[i].LastValue >= startValue || _fallings[i].LastValue >= lastHighest + 2)
                {
                    break;
                }

                if (_fallings[i].LastValue > lastHighest)
                {
                    continue;
                }

                lastHighest = _fallings[i].LastValue;
                maxFall = SamplesInRange.CalculateFall(startValue, _fallings[i].LastValue);
                if (maxFall >= _minimumFall - 0.1)
                {
                    index = i;
                }
            }

            return new BraneRix.ComponentModel.Pair<int, double>(index, maxFall);
        }

        /// <summary>
        /// True ends the current candidate: a rise of 2 or more, a flat run longer than the plateau
        /// limit, a flat run after a rise longer than the short limit, two rising runs in a row, or
        /// an end value below 50.
        /// </summary>
        private bool EvaluateCanTryAddingNewRange()
        {
            if (_workingSet.IsFalling)
            {
                _consecutiveRises = 0;
            }
            else if (_workingSet.IsRising)
            {
                _consecutiveRises++;
            }

            if (_workingSet.Rise >= 2
                || (_workingSet.IsFlat && _workingSet.Count > _maximumDuration)
                || (_workingSet.IsFlat && _consecutiveRises > 0 && _workingSet.Count > _maximumDurationForSmallFalls)
                || _consecutiveRises >= 2)
            {
                return true;
            }

            return _workingSet.FirstValue < 50 || _workingSet.LastValue < 50;
        }

        #region IValueRangeLocator

        public void Initialize(int startIndex)
        {
            _baseIndex = startIndex;
            _consecutiveRises = 0;
            _fallings = new List<SamplesInRange>();
            _workingSet = null;
        }

        public void Process(double[] data)
        {
            foreach (var doubleSample in data)
            {
                var sample = Math.Round(doubleSample, 0);

                if (_workingSet == null)
                {
                    _workingSet = new SamplesInRange(sample);
                    continue;
                }

                if (_workingSet.Count == 1)
                {
                    _workingSet.Add(sample);
                    continue;
                }

                // A run grows while samples continue its direction: equal for flat runs, strictly
                // higher for rising ones, strictly lower for falling ones.
                if (!(_workingSet.IsFlat && sample != _workingSet.LastValue
                      || _workingSet.IsRising && sample <= _workingSet.LastValue
                      || _workingSet.IsFalling && sample >= _workingSet.LastValue))
                {
                    _workingSet.Add(sample);
                    continue;
                }

                if (EvaluateCanTryAddingNewRange())
                {
                    ReportFoundSamples();
                }
                else
                {
                    _fallings.Add(_workingSet);
                }

                // The next run starts from the previous run's last value and index, so
                // neighbouring runs share one sample.
                _workingSet = new SamplesInRange(_workingSet.LastValue, sample, _workingSet.LastIndex);
            }
        }

        public void Finalize(int stopIndex)
        {
            if (_workingSet != null && _workingSet.IsFalling)
            {
                _fallings.Add(_workingSet);
            }

            ReportFoundSamples();

            Finalized?.Invoke(this, new EventArgs());
        }

        public event EventHandler Finalized;
        #endregion IValueRangeLocator
    }
}
