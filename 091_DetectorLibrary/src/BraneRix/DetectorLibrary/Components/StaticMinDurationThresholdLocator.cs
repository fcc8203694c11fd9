/*
 * Finds runs of consecutive samples that pass a single threshold and reports only runs longer than
 * a minimum number of samples. Joining of close runs and the count filter are done by the base
 * class.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class StaticMinDurationThresholdLocator : StaticThresholdLocatorBase
    {
        double threshold;
        double maximumThreshold;
        readonly long minimumEventDuration;

        public StaticMinDurationThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumEventDurationCount, long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
        {
            this.Threshold = thresholdValue;
            // A NaN maximum makes the base TestThreshold skip its maximum check. Unless the
            // property is set later, IsAboveMaximumThreshold stays false and each marker's content
            // is true.
            this.MaximumThreshold = double.NaN;
            this.Operator = thresholdOperator;
            this.minimumEventDuration = minimumEventDurationCount;
            this.MinimumCount = minimumCount;
            this.MaximumCount = maximumCount;
            this.JoinCount = joinCount;
            this.UseAbsoluteValue = useAbsoluteValue;
        }
        public StaticMinDurationThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumEventDurationCount, long minimumCount, long maximumCount, long joinCount)
            : this(thresholdValue, thresholdOperator, minimumEventDurationCount, minimumCount, maximumCount, joinCount, false)
        {
        }

        public double Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        public double MaximumThreshold
        {
            get { return maximumThreshold; }
            set { maximumThreshold = value; }
        }
        public long MinimumEventDuration
        {
            get { return minimumEventDuration; }
        }

        /// <summary>
        /// CurrentIndex carries over between calls, so a run can span several data chunks. Each run
        /// is reported only once a failing sample ends it.
        /// </summary>
        public override void Process(double[] data)
        {
            // look for something above or below the threshold with a minimum duration
            for (int i = 0; i < data.Length; i++)
            {
                // A NaN sample counts as failing and ends any open run.
                if (TestThreshold(data[i], Threshold, MaximumThreshold) && !double.IsNaN(data[i]))
                {
                    if (!IsInMarker)
                    {
                        StartIndex = CurrentIndex;
                    }

                    IsInMarker = true;
                }
                else
                {
                    // The run ends at the current, failing sample, so its length is CurrentIndex -
                    // StartIndex, and it must strictly exceed MinimumEventDuration. Example:
                    // MinimumEventDuration 3, run starting at 5 and ended by a failing sample at 9
                    // gives length 4, so a marker (5, 4) is added. A run of exactly 3 samples is
                    // dropped. A run still open at Finalize is added by the base class without
                    // this check.
                    if (IsInMarker && (CurrentIndex - StartIndex) > MinimumEventDuration)
                    {
                        AddMarker(new ContentRange<bool>(StartIndex, CurrentIndex - StartIndex, !IsAboveMaximumThreshold));
                    }

                    StartIndex = CurrentIndex;
                    IsInMarker = false;
                    IsAboveMaximumThreshold = false;
                }

                CurrentIndex++;
            }

            ProcessQueue();
        }
    }
}
