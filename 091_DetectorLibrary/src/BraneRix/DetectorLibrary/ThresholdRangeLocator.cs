/*
 * Finds runs of samples that fall inside, or outside, a fixed value range and reports each run of
 * at least a minimum length through PeriodFound. It keeps its own state and has no joining or
 * maximum count. A run stays open across Process calls until a sample leaves the range or Finalize
 * is called.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using System;

namespace BraneRix.DetectorLibrary
{
    namespace Components
    {
        public class ThresholdRangeLocator : ISignalToMarkerLocator
        {
            public enum LocateOption
            {
                OutsideRange,
                /// <summary>
                /// WithinRange accepts values from minValue to maxValue inclusive. OutsideRange
                /// accepts values strictly below minValue or above maxValue.
                /// </summary>
                WithinRange
            }

            /// <summary>
            /// The open run, or null when no run is open. Its count is increased in place for each
            /// further matching sample.
            /// </summary>
            IndexRange currentLocation;
            /// <summary>
            /// Absolute index of the first sample of the next chunk. Within a chunk, sample i is at
            /// currentIndex + i.
            /// </summary>
            long currentIndex;
            LocateOption option;

            readonly double minValue;
            readonly double maxValue;
            readonly long minCount;

            EventHandler<EventArgs<IndexRange>> periodFound;

            public ThresholdRangeLocator(double minValue, double maxValue, long minCount, LocateOption option)
            {
                this.minValue = minValue;
                this.maxValue = maxValue;
                this.minCount = minCount;
                this.option = option;
            }

            public event EventHandler<EventArgs<IndexRange>> PeriodFound
            {
                add { periodFound += value; }
                remove { periodFound -= value; }
            }

            public void Initialize(long startIndex)
            {
                currentIndex = startIndex;
            }

            public void Process(double[] data)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // A NaN sample fails both forms of the test, so it always ends an open run.
                    bool valueInRange = option == LocateOption.WithinRange
                        ? (data[i] >= minValue && data[i] <= maxValue)
                        : (data[i] < minValue || data[i] > maxValue);

                    if (!valueInRange && (currentLocation != null))
                    {
                        CloseCurrentLocation();
                    }
                    else if (valueInRange)
                    {
                        if (currentLocation != null)
                        {
                            currentLocation.IncrementCount();
                        }
                        else
                        {
                            // Example: WithinRange 0 to 1 and minCount 2, with data 0.5, 0.7, 2
                            // starting at index 100. A run opens at 100, grows to a count of 2,
                            // and is emitted when the 2 at index 102 closes it.
                            currentLocation = new IndexRange(currentIndex + i, 1);
                        }
                    }
                }

                currentIndex += data.Length;
            }

            /// <summary>
            /// A run shorter than minCount, or any run when no handler is attached, is discarded.
            /// Either way the run is cleared.
            /// </summary>
            private void CloseCurrentLocation()
            {
                if ((periodFound != null) && (currentLocation.Count >= minCount))
                {
                    periodFound(this, new EventArgs<IndexRange>(currentLocation));
                }
                currentLocation = null;
            }

            /// <summary>
            /// Emits the run still open at the end. stopIndex is not used.
            /// </summary>
            public void Finalize(long stopIndex)
            {
                if (currentLocation != null)
                {
                    CloseCurrentLocation();
                }
            }
        }
    }
}
