using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components {
    /// <summary>
    /// <para>Locates oxygenation ranges based on a 4% desaturation and a subsequent plateau.</para>
    /// </summary>
    public class OxygenationLocator : IValueRangeLocator, ISamplesProcessor {

        #region Constants
        /// <summary>Minimum required rise for an oxygenation range, default 4.0%:</summary>
        public const double DefaultMinimumRise = 4d;

        /// <summary>Longest plateau duration for an oxygenation range, default 25.0 seconds:</summary>
        public const double DefaultLongestPlateauDuration = 25d;

        /// <summary>Minimum rise duration for an oxygenation range, default 3.0 seconds:</summary>
        public const double DefaultShortestOxygenationDuration = 3d;
        #endregion

        #region Fields

        /// <summary>SpO2 minimum rise required:</summary>
        readonly double minimumRise;

        /// <summary>Duration of longest plateau form count on the plateau, default 25 seconds*samplerate+1:</summary>
        readonly int longestPlateauDuration;

        /// <summary>Duration of shortest plateau after a fall, 3 seconds*samplerate+1 at most the longest plateau duration</summary>
        readonly int shortestPlateauDuration;

        /// <summary>Minimum duration of rise required, default 3 seconds*samplerate+1:</summary>
        readonly int shortestRiseDuration;

        private long sampleIndexOffset;
        private int fallCount;
        private List<SamplesInRange> ranges;
        private SamplesInRange currentRange;
        #endregion

        #region Events

        /// <summary>
        /// <para>Fired when an oxygenation range is found.</para>
        /// <para>The <see cref="EventArgs{T}"/>.Data value contains the change in SpO2 value (Max-Min)</para>
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound;

        /// <summary>
        /// Fired when the range locator is finalized and has finished its last data processing.
        /// </summary>
        public event EventHandler Finalized;
        #endregion

        #region Constructors
        public OxygenationLocator(double samplingRate, double minimumRise, double shortestOxygenationDuration, double longestPlateauDurationSeconds) {
            this.minimumRise = minimumRise;
            // Counts in samples are the seconds times the sampling rate plus one, truncated; for
            // example, 25 s at 1 Hz gives 26 samples.
            this.longestPlateauDuration = (int)(samplingRate * longestPlateauDurationSeconds + 1);
            // This uses the default three seconds rather than the constructor's rise duration, and
            // it is capped at the longest plateau.
            this.shortestPlateauDuration = Math.Min(longestPlateauDuration, (int)(samplingRate * DefaultShortestOxygenationDuration + 1));
            this.shortestRiseDuration = (int)(samplingRate * shortestOxygenationDuration + 1);
            Initialize(0);
        }
        #endregion

        #region Methods
        private void FindMarkers() {
            // With no handler attached the pending ranges are dropped, so a handler added later
            // sees nothing from earlier data.
            if (this.MarkerFound == null) {
                ranges.Clear();
                return;
            }

            while (ranges.Count > 0) {
                // Remove unwanted ranges
                if (!ranges[0].IsRising) {
                    // A marker must start with a rising range, so leading flat or falling ranges
                    // are discarded one at a time.
                    ranges.RemoveAt(0);
                    continue;
                }

                BraneRix.ComponentModel.Pair<int, double> desatRise = GetDeSatRise();
                if (desatRise.First < 0) {
                    // If desaturation rise threshold was not found, discard the saturation range
                    ranges.RemoveAt(0);
                    continue;
                }

                #region Calculate the marker

                // The span runs from the start of the first rising range to the end of the range
                // where the threshold was reached, inclusive.
                long range = ranges[desatRise.First].LastIndex - ranges[0].FirstIndex + 1;
                // The comparison is strict, so a span exactly equal to the shortest rise duration
                // is not reported.
                if (range > shortestRiseDuration) {

                    // Range indices are relative to this locator, so the start index given to
                    // Initialize is added to produce recording indices.
                    int firstIndex = (int)this.sampleIndexOffset + ranges[0].FirstIndex;
                    DataIndexRange<double> marker = new DataIndexRange<double>(
                        desatRise.Second, firstIndex, firstIndex + (int)range - 1);

                    this.MarkerFound(this, new EventArgs<DataIndexRange<double>>(marker));
                }
                // All ranges up to and including the threshold range are consumed whether or not a
                // marker was fired.
                ranges.RemoveRange(0, desatRise.First + 1);
                #endregion
            }
        }

        /// <summary>
        /// Returns a pair of index and rise that represents the first desaturation 
        /// rise that is above the threshold
        /// </summary>
        /// <returns>Pair of index to desaturation height</returns>
        private BraneRix.ComponentModel.Pair<int, double> GetDeSatRise() {
            int index = -1;
            // The result is -1 when no range raises the peak; when the threshold is never reached,
            // index stays -1 even though resultRise may hold a smaller rise.
            double resultRise = -1;
            double firstValue = ranges[0].FirstValue;
            double peakValue = firstValue;

            for (int i = 0; i < ranges.Count; i++) {

                // If there is a local minimum between first value and range's last value, or the value 
                // drops 2 % or more below the peak, break since the subsequent signal is not continuously rising.
                if (ranges[i].LastValue <= firstValue || ranges[i].LastValue <= peakValue - 2) {
                    break;
                }

                if (ranges[i].LastValue > peakValue) {
                    peakValue = ranges[i].LastValue;
                    resultRise = SamplesInRange.CalculateRise(firstValue, ranges[i].LastValue);

                    // Calculate rise and test it against threshold (with rounding feature as it might be down to xx.xxx %)
                    if (resultRise >= this.minimumRise - 0.1) {

                        // Store resulting rise and index to last desaturation sample.
                        index = i;
                    }
                }
            }
            return new BraneRix.ComponentModel.Pair<int, double>(index, resultRise);
        }

        private bool IsCompleted() {
            if (currentRange.IsRising) {
                this.fallCount = 0;
            } else if (currentRange.IsFalling) {
                this.fallCount++;
            }

            // The value is taken from the range's Fall property and is true when that value is 2
            // or more.
            bool risingTooMuch = (this.currentRange.Fall >= 2);
            bool plateauDuration1 = currentRange.IsFlat && currentRange.Count > this.longestPlateauDuration;
            // After a fall, a shorter plateau is enough to complete the range.
            bool plateauDuration2 = currentRange.IsFlat && this.fallCount > 0 && currentRange.Count > this.shortestPlateauDuration;
            bool tooManyConsecuriveFallings = (this.fallCount >= 2);

            if (risingTooMuch || plateauDuration1 || plateauDuration2 || tooManyConsecuriveFallings) {
                return true;
            }
            // A range with a value below 50 % is completed as well.
            return currentRange.FirstValue < 50 || currentRange.LastValue < 50;
        }
        #endregion

        #region IRangeLocator Members
        /// <summary>
        /// Initialize the locator;
        /// </summary>
        /// <param name="startIndex">original index of first sample that will be processed</param>
        public void Initialize(int startIndex) {
            this.sampleIndexOffset = startIndex;
            this.fallCount = 0;
            this.ranges = new List<SamplesInRange>();
            this.currentRange = null;
        }

        /// <summary>
        /// Fired when the range locator is finalized and has finished its last data processing.
        /// </summary>
        public void Finalize(int stopIndex) {
            // Only a trailing rising range is kept at the end; a falling or flat tail is not added
            // before the last search.
            if (this.currentRange != null && this.currentRange.IsRising) {
                this.ranges.Add(currentRange);
            }
            FindMarkers();
            if (Finalized != null) {
                this.Finalized(this, new System.EventArgs());
            }
        }
        #endregion

        #region ISamplesProcessor Members
        /// <summary>
        /// Process the data samples
        /// </summary>
        /// <param name="data">Data samples</param>
        public void Process(double[] data) {
            foreach (double value in data) {
                // Values are rounded to whole percent, so changes smaller than 0.5 do not break a
                // flat range.
                double roundedValue = Math.Round(value, 0);
                if (this.currentRange == null) {
                    this.currentRange = new SamplesInRange(roundedValue);
                    continue;
                }

                // The second sample only sets the direction of the range, so it is always added.
                if (this.currentRange.Count == 1) {
                    this.currentRange.Add(roundedValue);
                    continue;
                }

                // Add values to current constant SpO2 range where the value is stable or is rising or falling
                if ((this.currentRange.IsFlat && roundedValue == this.currentRange.LastValue) ||
                    (this.currentRange.IsRising && roundedValue > this.currentRange.LastValue) ||
                    (this.currentRange.IsFalling && roundedValue < this.currentRange.LastValue)) {

                    this.currentRange.Add(roundedValue);
                    continue;
                }

                // A completed range is not stored in ranges; it only triggers a search of the
                // ranges gathered so far.
                if (IsCompleted()) {
                    FindMarkers();
                } else {
                    this.ranges.Add(currentRange);
                }
                // Each new range starts from the last value of the previous range, so neighbouring
                // ranges share their boundary sample.
                this.currentRange = new SamplesInRange(currentRange.LastValue, roundedValue, currentRange.LastIndex);
            }
        }
        #endregion
    }
}
