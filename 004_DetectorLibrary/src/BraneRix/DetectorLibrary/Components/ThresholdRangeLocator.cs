/*
 * Reports each run of consecutive samples that lie inside [min, max], or strictly outside it with
 * OutsideRange, once the run ends and if it has at least minCount samples. Process grows a single
 * current range one sample at a time, placing it by the absolute index from Initialize plus the
 * position in the block. A failing sample or Finalize closes the range.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class ThresholdRangeLocator : ISignalToMarkerLocator
    {
        public enum LocateOption { OutsideRange, WithinRange }

        private IndexRange _currentRange;
        private long _index;
        private LocateOption _locateOption;

        private readonly double _minValue;
        private readonly double _maxValue;
        private readonly long _minCount;

        public ThresholdRangeLocator(double minValue, double maxValue, long minCount, LocateOption option)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _minCount = minCount;
            _locateOption = option;
        }

        public event EventHandler<EventArgs<IndexRange>> PeriodFound;

        public void Initialize(long startIndex)
        {
            _index = startIndex;
        }

        public void Process(double[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // NaN fails both tests, so it ends a run in either mode.
                bool forward = _locateOption == LocateOption.WithinRange ? (data[i] >= _minValue && data[i] <= _maxValue) : (data[i] < _minValue || data[i] > _maxValue);
                if (!forward && _currentRange != null)
                {
                    OnPeriodFound();
                }
                else if (forward)
                {
                    if (_currentRange != null)
                    {
                        _currentRange.IncrementCount();
                    }
                    else
                    {
                        // _index + i gives the absolute position, because _index advances by each
                        // block's length only after the loop.
                        _currentRange = new IndexRange(_index + i, 1);
                    }
                }
            }
            _index += data.Length;
        }

        private void OnPeriodFound()
        {
            if (PeriodFound != null && _currentRange.Count >= _minCount)
            {
                PeriodFound(this, new EventArgs<IndexRange>(_currentRange));
            }
            // The range is dropped even when it was too short or had no listener, so the next
            // passing sample starts a new one.
            _currentRange = null;
        }

        public void Finalize(long stopIndex)
        {
            if (_currentRange != null)
            {
                OnPeriodFound();
            }
        }
    }
}
