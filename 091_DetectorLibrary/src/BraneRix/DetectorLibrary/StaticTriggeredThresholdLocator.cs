/*
 * Finds runs of samples that pass a base threshold. A run is kept only if at least one of its
 * samples also passed a separate trigger threshold and none went beyond the maximum threshold.
 * Kept runs go through the base class joining and count filtering.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary
{
    namespace Components
    {
        public class StaticTriggeredThresholdLocator : StaticThresholdLocatorBase
        {
            /// <summary>
            /// Whether the current run has contained a sample passing TriggerThreshold. It is reset
            /// when the run ends.
            /// </summary>
            bool triggered;

            double threshold;
            double triggerThreshold;
            double maximumThreshold;

            public StaticTriggeredThresholdLocator(double triggerThreshold, double thresholdValue, double maximumAllowedValue, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long joinCount, bool useAbsoluteValue)
            {
                this.TriggerThreshold = triggerThreshold;
                this.Threshold = thresholdValue;
                this.MaximumThreshold = maximumAllowedValue;
                this.Operator = thresholdOperator;
                this.MinimumCount = minimumCount;
                this.MaximumCount = maximumCount;
                this.JoinCount = joinCount;
                this.UseAbsoluteValue = useAbsoluteValue;
            }
            public StaticTriggeredThresholdLocator(double triggerThreshold, double thresholdValue, double maximumAllowedValue, ThresholdOperator thresholdOperator, long minimumCount, long maximumCount, long joinCount)
                : this(triggerThreshold, thresholdValue, maximumAllowedValue, thresholdOperator, minimumCount, maximumCount, joinCount, false)
            {
            }

            public double Threshold
            {
                get { return threshold; }
                set { threshold = value; }
            }
            public double TriggerThreshold
            {
                get { return triggerThreshold; }
                set { triggerThreshold = value; }
            }
            public double MaximumThreshold
            {
                get { return maximumThreshold; }
                set { maximumThreshold = value; }
            }
            
            /// <summary>
            /// Also clears the trigger, so a trigger from an unfinished earlier run cannot qualify
            /// a run in the new session.
            /// </summary>
            public override void Initialize(long startIndex)
            {
                base.Initialize(startIndex);
                triggered = false;
            }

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

                        // The trigger is tested only on samples that already pass Threshold, using
                        // the same operator and absolute-value setting. This call passes no
                        // maximum, so it leaves IsAboveMaximumThreshold unchanged.
                        if (!triggered)
                        {
                            triggered = TestThreshold(data[i], TriggerThreshold);
                        }

                        IsInMarker = true;
                    }
                    else
                    {
                        // Example: Greater, Threshold 1, TriggerThreshold 5, MaximumThreshold 10.
                        // Samples 2, 3, 6, 2, 0 at indices 0 to 4 give the marker (0, 4),
                        // triggered at index 2. Samples 2, 3, 2, 0 are never triggered and are
                        // dropped. Samples 2, 12, 6, 0 pass the maximum and are dropped. Because
                        // of this check, markers added here always carry true as content.
                        if (IsInMarker && triggered && !IsAboveMaximumThreshold)
                        {
                            AddMarker(new ContentRange<bool>(StartIndex, CurrentIndex - StartIndex, !IsAboveMaximumThreshold));
                        }

                        StartIndex = CurrentIndex;
                        IsInMarker = false;
                        triggered = false;
                        IsAboveMaximumThreshold = false;
                    }

                    CurrentIndex++;
                }           

                ProcessQueue();
            }

            /// <summary>
            /// Repeats the base flush but only adds the open run if it was triggered. Here the
            /// maximum flag is not checked, so the added marker's content can be false.
            /// </summary>
            public override void Finalize(long stopIndex)
            {
                // fuddle for not yet closed onsets
                if (IsInMarker && triggered)
                {
                    AddMarker(new ContentRange<bool>(StartIndex, CurrentIndex - StartIndex, !IsAboveMaximumThreshold));
                }  

                ProcessQueue();

                if (Markers.Count > 0)
                {
                    TestAndScoreMarker(Markers[0]);
                    Markers.Clear();
                }
            }
        }
    }
}
