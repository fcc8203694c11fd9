/*
 * Works like a plain static threshold locator, but a run of passing samples counts only if at
 * least one of its samples also passes a trigger threshold under the same operator. In Process, a
 * run that went past the maximum allowed value is also dropped. Kept runs go through the same join
 * logic: Join merges ranges whose gap is within the join count, EndJoin emits those that can no
 * longer grow, and Finalize flushes the rest. Only ranges whose count lies in [minimum, maximum)
 * reach PeriodFound.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class StaticTriggeredThresholdLocator : ISignalToMarkerLocator
    {
        public StaticTriggeredThresholdLocator(double triggerThreshold, double thresholdValue, double maximumAllowedValue, ThresholdOperator thresholdOperator,
            long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
        {
            _triggerThreshold = triggerThreshold;
            _thresholdValue = thresholdValue;
            // Passing NaN as maximumAllowedValue turns off the maximum check.
            _maximumAllowedValue = maximumAllowedValue;
            _thresholdOperator = thresholdOperator;
            _minimumCount = minimumCount;
            _maximumCount = maximumCount;
            _joinCount = joinCount;
            _useAbsoluteValue = useAbsoluteValue;
        }

        public StaticTriggeredThresholdLocator(double triggerThreshold, double thresholdValue, double maximumAllowedValue, ThresholdOperator thresholdOperator,
            long minimumCount, long maximumCount, long joinCount)
            : this(triggerThreshold, thresholdValue, maximumAllowedValue, thresholdOperator, minimumCount, maximumCount, joinCount, false)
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

        public double TriggerThreshold
        {
            get
            {
                return _triggerThreshold;
            }
            set
            {
                _triggerThreshold = value;
            }
        }

        public double MaximumThreshold
        {
            get
            {
                return _maximumAllowedValue;
            }
            set
            {
                _maximumAllowedValue = value;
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

        private double _triggerThreshold;
        private double _thresholdValue;
        private double _maximumAllowedValue;
        private ThresholdOperator _thresholdOperator;
        private long _minimumCount;
        private long _maximumCount;
        private long _joinCount;
        private bool _useAbsoluteValue;

        private bool _sampleContiguiss = false;
        private bool _maximumThresholdExceeded = false;
        /// <summary>
        /// Set once any sample of the current run passes the trigger test, and cleared when the run
        /// ends.
        /// </summary>
        private bool _crossedTriggerThreshold = false;

        private long _startIndex;
        private long _currentIndex;

        public event EventHandler<EventArgs<IndexRange>> PeriodFound;

        /// <summary>
        /// Candidate ranges not yet emitted; after each EndJoin it holds at most one, the range
        /// still open to joining.
        /// </summary>
        private List<IndexRange> ranges = new List<IndexRange>();

        /// <summary>
        /// Resets all three run flags and the index base; pending ranges are dropped without being
        /// reported.
        /// </summary>
        public void Initialize(long startIndex)
        {
            _sampleContiguiss = false;
            _crossedTriggerThreshold = false;
            _maximumThresholdExceeded = false;

            _startIndex = startIndex;
            _currentIndex = _startIndex;
            ranges.Clear();
        }

        public void Finalize(long stopIndex)
        {
            // Here a run that crossed the trigger is joined even if it went past the maximum; the
            // flag is only stored as the range content.
            if (_sampleContiguiss && _crossedTriggerThreshold)
            {
               Join(new ContentRange<bool>(_startIndex, _currentIndex - _startIndex, !_maximumThresholdExceeded));
            }

            EndJoin();
            if (ranges.Count > 0)
            {
                // After EndJoin at most one range remains, and it is emitted now because nothing
                // later can join it.
                EmitClosedRange(ranges[0]);
                ranges.Clear();
            }
        }

        private void EmitClosedRange(IndexRange range)
        {
            // Minimum inclusive, maximum exclusive, as in the plain locator.
            if (range.Count >= _minimumCount && range.Count < _maximumCount)
            {
                OnPeriodFound(range);
            }
        }

        public void Process(double[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (ToIsValidCandiss(data[i]) && !Double.IsNaN(data[i]))
                {
                    if (!_sampleContiguiss)
                    {
                        _startIndex = _currentIndex;
                    }

                    // The trigger is tested only on samples that already passed the base
                    // threshold, and only until it first succeeds. With Greater, threshold 1 and
                    // trigger 3, the run 1.5, 2, 3.5, 2 crosses at 3.5 and is kept, while 1.5, 2,
                    // 2 is dropped when it ends.
                    if (!_crossedTriggerThreshold)
                    {
                        _crossedTriggerThreshold = ToCrossedTriggerThreshold(data[i]);
                    }

                    _sampleContiguiss = true;
                }
                else
                {
                    // A finished run is joined only if it crossed the trigger and never passed the
                    // maximum; otherwise nothing is added, so the gap for the next run is still
                    // measured from the last kept range.
                    if (_sampleContiguiss && _crossedTriggerThreshold && !_maximumThresholdExceeded)
                    {
                        Join(new ContentRange<bool>(_startIndex, _currentIndex - _startIndex, !_maximumThresholdExceeded));
                    }
                    _startIndex = _currentIndex;
                    _sampleContiguiss = false;
                    _crossedTriggerThreshold = false;
                    _maximumThresholdExceeded = false;
                }

                _currentIndex++;
            }

            EndJoin();
        }

        private void Join(IndexRange range)
        {
            if (ranges.Count > 0)
            {
                IndexRange last = ranges[ranges.Count - 1] as IndexRange;
                // With joinCount 5, a kept range ending at 20 joins one starting at 25 but not one
                // starting at 26.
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
        /// Uses the same operator and absolute-value option as ToIsValidCandiss, but against
        /// _triggerThreshold and with no side effects.
        /// </summary>
        private bool ToCrossedTriggerThreshold(double value)
        {
            bool valideASD = false;
            if (_useAbsoluteValue)
            {
                value = Math.Abs(value);
            }
            switch (_thresholdOperator)
            {
                case ThresholdOperator.Greater:
                    valideASD = value > _triggerThreshold;
                    break;
                case ThresholdOperator.GreaterOrEqual:
                    valideASD = value >= _triggerThreshold;
                    break;
                case ThresholdOperator.Less:
                    valideASD = value < _triggerThreshold;
                    break;
                case ThresholdOperator.LessOrEqual:
                    valideASD = value <= _triggerThreshold;
                    break;
            }
            return valideASD;
        }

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
            // The same latch as in the plain locator: with Greater and a maximum of 10, a value of
            // 12 marks the run, so Process drops it when it ends.
            if (!double.IsNaN(_maximumAllowedValue))
            {
                switch (_thresholdOperator)
                {
                    case ThresholdOperator.Greater:
                    case ThresholdOperator.GreaterOrEqual:
                        _maximumThresholdExceeded = _maximumThresholdExceeded || value > _maximumAllowedValue;
                        break;
                    case ThresholdOperator.Less:
                    case ThresholdOperator.LessOrEqual:
                        _maximumThresholdExceeded = _maximumThresholdExceeded || value < _maximumAllowedValue;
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
                for (int i = 0; i < ranges.Count - 1; ++i)
                {
                    EmitClosedRange(ranges[i]);
                }
                // the last candidate range
                IndexRange last = ranges[ranges.Count - 1] as IndexRange;
                ranges.Clear();
                // The newest range stays open while the distance from the current run start, or
                // from the next index if no run is in progress, to its end is within the join
                // count.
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
