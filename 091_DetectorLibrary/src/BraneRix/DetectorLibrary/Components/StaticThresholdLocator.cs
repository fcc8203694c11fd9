/*
 * Reports every maximal run of consecutive samples that pass one threshold as a marker, regardless
 * of its length. The base class then joins nearby runs and filters them by count.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class StaticThresholdLocator : StaticThresholdLocatorBase
    {
        double threshold;
        double maximumThreshold;

        public StaticThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
        {
            this.Threshold = thresholdValue;
            // A NaN maximum disables the maximum check in TestThreshold unless MaximumThreshold is
            // set later.
            this.MaximumThreshold = double.NaN;
            this.Operator = thresholdOperator;
            this.MinimumCount = minimumCount;
            this.MaximumCount = maximumCount;
            this.JoinCount = joinCount;
            this.UseAbsoluteValue = useAbsoluteValue;
        }
        public StaticThresholdLocator(double thresholdValue, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long joinCount)
            : this(thresholdValue, thresholdOperator, minimumCount, maximumCount, joinCount, false)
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

        /// <summary>
        /// Runs can cross chunk boundaries because IsInMarker, StartIndex and CurrentIndex persist
        /// between calls.
        /// </summary>
        public override void Process(double[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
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
                    if (IsInMarker)
                    {
                        // The end is exclusive: passing samples at 3, 4 and 5 with a failing
                        // sample at 6 give the marker (3, 3). Content is false only when some
                        // sample in the run went beyond MaximumThreshold.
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
