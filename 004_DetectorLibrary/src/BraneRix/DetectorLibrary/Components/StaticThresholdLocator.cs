/*
 * Finds runs of consecutive samples that pass a fixed threshold test and reports them through
 * PeriodFound. Process turns each run of passing, non-NaN samples into an index range. Join merges
 * that range into the previous one when the gap is within the join count. EndJoin emits every
 * range that can no longer grow and keeps the newest open while a later run could still join it.
 * Initialize sets the absolute index of the first sample and clears state, and Finalize closes and
 * emits whatever is still pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class StaticThresholdLocator : ISignalToMarkerLocator
    {
        public StaticThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator,
            long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
        {
            _thresholdValue = thresholdValue;
            // NaN turns off the maximum-threshold check in ToIsValidCandiss until MaximumThreshold
            // is set.
            _maximumThresholdValue = double.NaN;
            _thresholdOperator = thresholdOperator;
            _minimumCount = minimumCount;
            _maximumCount = maximumCount;
            _joinCount = joinCount;
            _useAbsoluteValue = useAbsoluteValue;
        }

        public StaticThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator,
            long minimumCount, long maximumCount, long joinCount)
            : this(thresholdValue, thresholdOperator, minimumCount, maximumCount, joinCount, false)
        {
        }

        public ThresholdOperator Operator
        {
            get
            {
                return _thresholdOperator;
            }
        }

        public double Threshold
        {
            get
            {
                return _thresholdValue;
            }
            set
            {
                _thresholdValue = value;
            }
        }

        public double MaximumThreshold
        {
            get
            {
                return _maximumThresholdValue;
            }
            set
            {
                _maximumThresholdValue = value;
            }
        }

        public long MinimumDuration
        {
            get { return _minimumCount; }
        }

        public long MaximumDuration
        {
            get { return _maximumCount; }
        }

        public long JoinInterval
        {
            get { return _joinCount; }
        }

        private double _thresholdValue;
        private double _maximumThresholdValue;
        private ThresholdOperator _thresholdOperator;
        private long _minimumCount;
        private long _maximumCount;
        private long _joinCount;
        private bool _useAbsoluteValue;

        /// <summary>
        /// True while the last sample read belonged to a passing run that began at _startIndex;
        /// EndJoin reads it to choose where to measure the gap from.
        /// </summary>
        private bool _sampleContiguiss = false;
        /// <summary>
        /// Latched during a run when any sample lies beyond the maximum threshold; it is stored as
        /// the content of the run's ContentRange and cleared when a run ends.
        /// </summary>
        private bool _maximumThresholdExceeded = false;

        private long _startIndex;
        /// <summary>
        /// Absolute index of the next sample to read; a run's length is _currentIndex -
        /// _startIndex.
        /// </summary>
        private long _currentIndex;

        public event EventHandler<EventArgs<IndexRange>> PeriodFound;

        /// <summary>
        /// Candidate ranges not yet emitted; after each EndJoin it holds at most one, the range
        /// still open to joining.
        /// </summary>
        private List<IndexRange> ranges = new List<IndexRange>();

        /// <summary>
        /// Resets run state so indexes count from startIndex; ranges left from an earlier pass are
        /// dropped without being reported.
        /// </summary>
        public void Initialize(long startIndex)
        {
            _sampleContiguiss = false;
            _maximumThresholdExceeded = false;
            _startIndex = startIndex;
            _currentIndex = _startIndex;
            ranges.Clear();
        }

        public void Finalize(long stopIndex)
        {
            // A run that reaches the end of the data has no failing sample to close it, so it is
            // closed here first.
            if (_sampleContiguiss)
            {
                Join(new ContentRange<bool>(_startIndex, _currentIndex - _startIndex, !_maximumThresholdExceeded));
            }

            EndJoin();
            // EndJoin may keep the newest range open; no later run can join it now, so it is
            // emitted here, subject to the count limits, whatever its join gap.
            if (ranges.Count > 0)
            {
                EmitClosedRange(ranges[0]);
                ranges.Clear();
            }
        }

        private void EmitClosedRange(IndexRange range)
        {
            // Lower bound inclusive, upper exclusive: with minimum 10 and maximum 100, runs of 10
            // to 99 samples are reported and a run of exactly 100 is not.
            if (range.Count >= _minimumCount && range.Count < _maximumCount)
            {
                OnPeriodFound(range);
            }
        }

        public void Process(double[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // ToIsValidCandiss runs first on every sample, so it updates the maximum flag even
                // for a sample that then fails; the else branch clears that flag again.
                if (ToIsValidCandiss(data[i]) && !Double.IsNaN(data[i]))
                {
                    if (!_sampleContiguiss)
                    {
                        _startIndex = _currentIndex;
                    }
                    _sampleContiguiss = true;
                }
                else
                {
                    // A failing sample ends the run, whose length counts the samples from
                    // _startIndex up to but not including this one; the flags are cleared so the
                    // next run starts fresh.
                    if (_sampleContiguiss)
                    {
                        Join(new ContentRange<bool>(_startIndex, _currentIndex - _startIndex, !_maximumThresholdExceeded));
                    }
                    _startIndex = _currentIndex;
                    _sampleContiguiss = false;
                    _maximumThresholdExceeded = false;
                }

                _currentIndex++;
            }

            // Emitting after each block lets ranges that are already closed go out without waiting
            // for Finalize.
            EndJoin();
        }

        private void Join(IndexRange range)
        {
            if (ranges.Count > 0)
            {
                IndexRange last = ranges[ranges.Count - 1] as IndexRange;
                // The gap runs from the previous range's LastIndex to the new FirstIndex. With
                // joinCount 5, a range ending at 20 joins one starting at 25 but not one starting
                // at 26, and a joined pair is replaced by IndexRange.Union of the two.
                if (range.FirstIndex - last.LastIndex <= _joinCount)
                {
                    ranges[ranges.Count - 1] = IndexRange.Union(last, range);
                }
                else
                {
                    ranges.Add(range);
                }
            }
            else
            {
                ranges.Add(range);
            }
        }

        /// <summary>
        /// Tests the value, made absolute first when configured, under the operator; an operator
        /// outside the four listed, or a NaN value, fails. When a maximum is set it also latches
        /// _maximumThresholdExceeded: for Greater operators on a value above the maximum, for Less
        /// operators on a value below it.
        /// </summary>
        private bool ToIsValidCandiss(double value)
        {
            bool valideASD = false;
            if (_useAbsoluteValue)
            {
                value = Math.Abs(value);
            }
            switch (_thresholdOperator)
            {
                case ThresholdOperator.Greater:
                    valideASD = value > _thresholdValue;
                    break;
                case ThresholdOperator.GreaterOrEqual:
                    valideASD = value >= _thresholdValue;
                    break;
                case ThresholdOperator.Less:
                    valideASD = value < _thresholdValue;
                    break;
                case ThresholdOperator.LessOrEqual:
                    valideASD = value <= _thresholdValue;
                    break;
            }
            if (!double.IsNaN(_maximumThresholdValue))
            {
                switch (_thresholdOperator)
                {
                    case ThresholdOperator.Greater:
                    case ThresholdOperator.GreaterOrEqual:
                        _maximumThresholdExceeded = _maximumThresholdExceeded || value > _maximumThresholdValue;
                        break;
                    case ThresholdOperator.Less:
                    case ThresholdOperator.LessOrEqual:
                        _maximumThresholdExceeded = _maximumThresholdExceeded || value < _maximumThresholdValue;
                        break;
                }
            }
            return valideASD;
        }

        private void EndJoin()
        {
            // all closed candidate ranges but the last
            if (ranges.Count > 0)
            {
                // Each range before the last was followed by one that did not join, so it can no
                // longer grow.
                for (int i = 0; i < ranges.Count - 1; ++i)
                {
                    EmitClosedRange(ranges[i]);
                }
                // the last candidate range
                IndexRange last = ranges[ranges.Count - 1] as IndexRange;
                ranges.Clear();
                // The distance is measured from the start of the run in progress, or from the next
                // index if there is none. With joinCount 5 and a range ending at 20, a next index
                // of 24 keeps it open and 26 emits it.
                if ((_sampleContiguiss ? _startIndex : _currentIndex) - last.LastIndex > _joinCount)
                {
                    // the last is now closed
                    EmitClosedRange(last);
                }
                else
                {
                    // keep going
                    ranges.Add(last);
                }
            }
        }

        private void OnPeriodFound(IndexRange range)
        {
            if (PeriodFound != null)
            {
                PeriodFound(this, new EventArgs<IndexRange>(range));
            }
        }
    }
}
