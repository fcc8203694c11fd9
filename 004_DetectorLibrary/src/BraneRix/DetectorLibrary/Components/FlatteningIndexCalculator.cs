/*
 * Computes a flattening index for one hump of samples and returns it through an out value that
 * stays NaN when the hump is rejected. A hump must start and end below its peak, and after
 * trimming by TrimRatio its length must lie strictly between the minimum and maximum sample
 * durations. Its highest value feeds a running mean of recent peak heights kept across calls, and
 * only humps whose PeakValue exceeds ExclusionRatio times that mean are scored. The score is the
 * root mean square of relative deviation from the hump's mean, taken over its middle half or
 * weighted by a Hanning window, then compressed above 0.4.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using BraneRix.SignalProcessing;
    using BraneRix.SignalProcessing.Windowing;

    public class FlatteningIndexCalculator
    {
        private double meanPeak;
        private double scalingFactor;
        private int minimumSampleDuration;
        private int maximumSampleDuration;
        private double exclusionRatio;
        private double trimRatio;
        private double samplingRate;
        private bool windowMode;
        private CircularBuffer<double> peaks = new CircularBuffer<double>(40);

        /// <summary>
        /// Durations are truncated to samples: at 25 Hz, 0.5 s and 4 s give 12 and 100, so counts
        /// of 13 to 99 are scored.
        /// </summary>
        public FlatteningIndexCalculator(double minDuration, double maxDuration, double samplingRate, double exclusionRatio, double trimRatio, bool windowMode)
        {
            SetMinimumSampleDuration((int)(minDuration * samplingRate));
            SetMaximumSampleDuration((int)(maxDuration * samplingRate));
            SetExclusionRatio(exclusionRatio);
            SetTrimRatio(trimRatio);
            SetSamplingRate(samplingRate);
            SetWindowMode(windowMode);
            scalingFactor = SignalWindow.GetScalingFactor(WindowType.Hanning);
        }

        public int MinimumSampleDuration
        {
            get { return minimumSampleDuration; }
        }

        private void SetMinimumSampleDuration(int value)
        {
            minimumSampleDuration = value;
        }

        public int MaximumSampleDuration
        {
            get { return maximumSampleDuration; }
        }

        private void SetMaximumSampleDuration(int value)
        {
            maximumSampleDuration = value;
        }

        public double ExclusionRatio
        {
            get { return exclusionRatio; }
        }

        private void SetExclusionRatio(double value)
        {
            exclusionRatio = value;
        }

        public double TrimRatio
        {
            get { return trimRatio; }
        }

        private void SetTrimRatio(double value)
        {
            trimRatio = value;
        }

        public double SamplingRate
        {
            get { return samplingRate; }
        }

        private void SetSamplingRate(double value)
        {
            samplingRate = value;
        }

        public bool WindowMode
        {
            get { return windowMode; }
        }

        private void SetWindowMode(bool value)
        {
            windowMode = value;
        }

        public void Process(SamplesInRange samplesInRange, out double flatteningIndex)
        {
            flatteningIndex = double.NaN;
            if (samplesInRange.FirstValue < samplesInRange.PeakValue && samplesInRange.LastValue < samplesInRange.PeakValue)
            {
                samplesInRange.Trim(TrimRatio);
                if (samplesInRange.Count == 0)
                    return;
                var count = samplesInRange.Count;
                if (count > MinimumSampleDuration && count < MaximumSampleDuration)
                {
                    var val = samplesInRange.HighestValue;
                    // meanPeak starts at 0, so the first positive height always enters the buffer.
                    // A height at or below ExclusionRatio times the mean is left out, but the mean
                    // is still recomputed.
                    if (val > ExclusionRatio * meanPeak)
                        peaks.Add(val);
                    meanPeak = Maths.Mean(peaks.ToBuffer());
                    // This test uses PeakValue, while the buffer is fed HighestValue.
                    if (samplesInRange.PeakValue > ExclusionRatio * meanPeak)
                    {
                        if (WindowMode)
                        {
                            flatteningIndex = CalculateWindowedIndex(samplesInRange, WindowType.Hanning);
                            return;
                        }
                        flatteningIndex = CalculateIndex(samplesInRange);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the mean over all samples but the deviations only from position lower to upper,
        /// inclusive; for 10 samples that is positions 2 to 7, six samples.
        /// </summary>
        private double CalculateIndex(SamplesInRange samplesInRange)
        {
            var lower = (int) (0.25*samplesInRange.Count);
            var upper = (int) (0.75*samplesInRange.Count);
            var count = 0;
            var included = 0;
            double mean = 0;
            double sum = 0;
            foreach (var sample in samplesInRange)
            {
                var d = (double) sample;
                mean += d;
                count++;
            }
            mean /= count;
            count = 0;
            foreach (var sample in samplesInRange)
            {
                var value = (double) sample;
                if ((count >= lower) && (count <= upper))
                {
                    sum += Math.Pow((value/mean) - 1.0, 2.0);
                    included++;
                }
                count++;
            }
            return Compress(Math.Sqrt(sum/((double) included)));
        }

        /// <summary>
        /// The weights come from the Hanning window applied to a vector created as
        /// DoubleVector(Count, 1). Each relative deviation is weighted by twice the window value,
        /// capped at 1, so samples where the window is at least 0.5 count fully and the edges
        /// taper. The sum is scaled by 2.6 and averaged over all samples.
        /// </summary>
        private double CalculateWindowedIndex(SamplesInRange samplesInRange, WindowType wnd)
        {
            var signal = SignalWindow.ApplyWindow(new DoubleVector(samplesInRange.Count, 1), wnd);
            var count = 0;
            double mean = 0;
            double sum = 0;
            foreach (var sample in samplesInRange)
            {
                var d = (double) sample;
                mean += d;
                count++;
            }
            mean /= count;
            count = 0;
            foreach (var sample in samplesInRange)
            {
                var value = (double) sample;
                sum += Math.Pow(Math.Min((double) 1, 2*signal[count])*((((double) value)/mean) - 1.0), 2.0);
                count++;
            }
            return Compress(Math.Sqrt((sum*2.6)/((double) count)));
        }

        /// <summary>
        /// Above 0.4 the slope drops to one fifth: 0.9 becomes 0.4 + 0.5 / 5 = 0.5.
        /// </summary>
        private double Compress(double result)
        {
            if (result > 0.4)
                result = 0.4 + ((result - 0.4)/5);
            return result;
        }
    }
}
