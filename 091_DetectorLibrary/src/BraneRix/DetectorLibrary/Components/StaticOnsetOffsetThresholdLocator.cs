/*
 * Finds events that start when a sample passes the onset threshold and stay open while samples
 * pass the offset threshold. An event closes only after the signal has failed the offset test for
 * TrailCount samples. Each closed event reaches the base class queue, and the base class applies
 * its count filter.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class StaticOnsetOffsetThresholdLocator : StaticThresholdLocatorBase
    {
        /// <summary>
        /// Index of the latest sample in the open event that passed the offset test. The reported
        /// event ends at this sample.
        /// </summary>
        long lastMarker;
        double onsetThreshold;
        double offsetThreshold;
        double maximumThreshold;
        readonly double trailCount;

        /// <summary>
        /// this class locates events by checking for an onset threshold at the start of an event and keeping the event open
        /// as long as the signal is above the offset threshold
        /// </summary>
        public StaticOnsetOffsetThresholdLocator(double onsetThreshold, double offsetThreshold, double maximumThreshold, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long trailCount, bool useAbsoluteValue)
        {
            this.OnsetThreshold = onsetThreshold;
            this.OffsetThreshold = offsetThreshold;
            this.MaximumThreshold = maximumThreshold;
            this.Operator = thresholdOperator;
            this.MinimumCount = minimumCount;
            this.MaximumCount = maximumCount;
            // JoinCount is fixed at 0, so AddMarker only merges a marker whose FirstIndex minus
            // the previous LastIndex is 0 or less.
            this.JoinCount = 0;
            this.trailCount = trailCount;
            this.UseAbsoluteValue = useAbsoluteValue;
        }
        public StaticOnsetOffsetThresholdLocator(double onsetThreshold, double offsetThreshold, double maximumThreshold, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long trailCount)
            : this(onsetThreshold, offsetThreshold, maximumThreshold, thresholdOperator, minimumCount, maximumCount, trailCount, false)
        {
        }

        public double OnsetThreshold
        {
            get { return onsetThreshold; }
            set { onsetThreshold = value; }
        }
        public double OffsetThreshold
        {
            get { return offsetThreshold; }
            set { offsetThreshold = value; }
        }
        public double MaximumThreshold
        {
            get { return maximumThreshold; }
            set { maximumThreshold = value; }
        }
        public double TrailCount
        {
            get { return trailCount; }
        }

        public override void Process(double[] data)
        {
            foreach (double value in data)
            {
                if (!IsInMarker)
                {
                    // look for onset threshold
                    if (TestThreshold(value, OnsetThreshold) && !double.IsNaN(value))
                    {
                        StartIndex = CurrentIndex;
                        lastMarker = StartIndex;
                        IsInMarker = true;
                    }
                }
                else
                {
                    // look for offset threshold
                    if (TestThreshold(value, OffsetThreshold, MaximumThreshold))
                    {
                        lastMarker = CurrentIndex;
                    }
                    else
                    {
                        // close trail
                        if (CurrentIndex - lastMarker >= TrailCount)
                        {
                            AddMarker(new ContentRange<bool>(StartIndex, lastMarker - StartIndex + 1, !IsAboveMaximumThreshold));
                            lastMarker = StartIndex;
                            IsInMarker = false;
                            IsAboveMaximumThreshold = false;
                        }
                    }
                }

                CurrentIndex++;
            }

            ProcessQueue();
        }
    }
}
