/*
 * Measures how flat a segment that rises to a peak and falls again is, relative to its mean.
 * Process leaves the output NaN when an end is not below the peak, when trimming empties the
 * segment, when the count falls outside the open duration bounds, or when the peak is not above
 * ExclusionRatio times a reference level. The reference is the mean of a 40-slot buffer of recent
 * segment highs, refreshed before the peak test, so the current segment counts toward its own
 * test. The result is compressed above 0.4.
 */
using System;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DetectorLibrary.Components
{
    public class FlatteningIndexCalculator
    {
        private readonly CircularBuffer<double> _formerValues = new CircularBuffer<double>(40);

        private double _scalingFactor;
        private double _referenceLevel;
        private int _minimumSampleDuration;
        private int _maximumSampleDuration;
        private double _exclusionRatio;
        private double _trimRatio;
        private double _samplingRate;
        private bool _windowMode;

        public FlatteningIndexCalculator(double minDuration, double maxDuration, double samplingRate,
            double exclusionRatio, double trimRatio, bool windowMode)
        {
            // Durations are truncated to samples. At 25 Hz, 1 s and 10 s give 25 and 250, so
            // Process accepts counts 26 to 249.
            MinimumSampleDuration = (int)(minDuration * samplingRate);
            MaximumSampleDuration = (int)(maxDuration * samplingRate);
            ExclusionRatio = exclusionRatio;
            TrimRatio = trimRatio;
            SamplingRate = samplingRate;
            WindowMode = windowMode;
            _scalingFactor = SignalWindow.GetScalingFactor(WindowType.Welch);
        }

        public int MinimumSampleDuration
        {
            get { return _minimumSampleDuration; }
            private set { _minimumSampleDuration = value; }
        }

        public int MaximumSampleDuration
        {
            get { return _maximumSampleDuration; }
            private set { _maximumSampleDuration = value; }
        }

        public double ExclusionRatio
        {
            get { return _exclusionRatio; }
            private set { _exclusionRatio = value; }
        }

        public double TrimRatio
        {
            get { return _trimRatio; }
            private set { _trimRatio = value; }
        }

        public double SamplingRate
        {
            get { return _samplingRate; }
            private set { _samplingRate = value; }
        }

        public bool WindowMode
        {
            get { return _windowMode; }
            private set { _windowMode = value; }
        }

        public void Process(SamplesInRange samplesInRange, out double flatteningIndex)
        {
            flatteningIndex = double.NaN;
            if (!(samplesInRange.FirstValue < samplesInRange.PeakValue) ||
                !(samplesInRange.LastValue < samplesInRange.PeakValue))
            {
                return;
            }
            
            samplesInRange.Trim(TrimRatio);
            if (samplesInRange.Count == 0)
            {
                return;
            }
            var count = samplesInRange.Count;

            if (!(count > MinimumSampleDuration) || !(count < MaximumSampleDuration))
            {
                return;
            }

            var maximumForValley = samplesInRange.HighestValue;
            // The reference starts at 0, so the first positive high is always stored.
            if (maximumForValley > ExclusionRatio * _referenceLevel)
            {
                _formerValues.Add(maximumForValley);
            }

            _referenceLevel = Maths.Mean((DoubleVector)_formerValues.ToBuffer());
            
            if (samplesInRange.PeakValue <= ExclusionRatio * _referenceLevel)
            {
                return;
            }

            if (WindowMode)
            {
               flatteningIndex = CalculateFlatteningIndexWindowed(samplesInRange, WindowType.Welch);
               return;
            }

            flatteningIndex = CalculateFlatteningIndex(samplesInRange);
        }

        /// <summary>
        /// The mean uses every sample, but the root-mean-square of relative deviations covers only
        /// positions from 25% to 75% of the count, truncated and inclusive: with 8 samples,
        /// positions 2 through 6.
        /// </summary>
        private double CalculateFlatteningIndex(SamplesInRange samplesInRange)
        {
            int i;
            double sum;
            int count;
            double total;

            var firstQuartile = (int)(0.25 * samplesInRange.Count);
            var lastQuartile = (int)(0.75 * samplesInRange.Count);

            i = 0;
            count = 0;
            sum = 0;
            total = 0;
            foreach (var sample in samplesInRange)
            {
                sum += sample;
                i++;
            }

            sum /= i;
            i = 0;

            foreach (var sample in samplesInRange)
            {
                if (i >= firstQuartile && i <= lastQuartile)
                {
                    total += Math.Pow(sample / sum - 1, 2);
                    count++;
                }

                i++;
            }

            return LimitScoreForHighBreathingAmplitude(
                Math.Sqrt(total / count));
        }

        /// <summary>
        /// Weights come from a Welch window applied to ones, doubled and capped at 1. Any position
        /// with a weight of 0.5 or more counts fully, and only the edges fade. The factor 2.6 then
        /// scales the mean square.
        /// </summary>
        private double CalculateFlatteningIndexWindowed(SamplesInRange samplesInRange, WindowType windowType)
        {
            int i;
            double sum;
            int count;
            double total;

            var scalers = SignalWindow.ApplyWindow((double[])new DoubleVector(samplesInRange.Count, 1), windowType);

            i = 0;
            count = 0;
            sum = 0;
            total = 0;
            foreach (var sample in samplesInRange)
            {
                sum += sample;
                i++;
            }

            sum /= i;
            i = 0;

            foreach (var sample in samplesInRange)
            {
                total += Math.Pow(Math.Min(1, 2 * scalers[i]) * (sample / sum - 1), 2);
                i++;
            }

            return LimitScoreForHighBreathingAmplitude(
                Math.Sqrt(total * 2.6 / i));
        }

        /// <summary>
        /// Values above 0.4 keep a fifth of their excess, so 0.9 becomes 0.5.
        /// </summary>
        private double LimitScoreForHighBreathingAmplitude(double flatteningIndex)
        {
            if (flatteningIndex > .4)
            {
                flatteningIndex = 0.4 + (flatteningIndex - 0.4) / 5;
            }

            return flatteningIndex;
        }
    }
}
