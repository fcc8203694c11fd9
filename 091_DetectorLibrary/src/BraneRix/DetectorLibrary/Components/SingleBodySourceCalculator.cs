/*
 * Judges whether each labelled rip signal and a pleth signal come from the same body by their
 * spectral coherence. Process resamples each rip epoch and the pleth epoch onto a shared 20 Hz
 * grid with cubic splines. It averages the coherence spectrum of the two and folds that into a
 * running mean kept per label. Result reports SameBody once some label with at least
 * MinimumNumberOfEpochs epochs has a mean above the fixed threshold, while NumericalResult reports
 * the largest mean without that epoch check.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using Lorvitor.ComponentModel.Status;
    using BraneRix.SignalProcessing.Interpolation;
    using BraneRix.SignalProcessing.Spectral;
    using System.Linq;

    public class SingleBodySourceCalculator
    {
        private readonly double minimumCoherenceSum = 0.37;
        private readonly int ripSignalsNumberOfElements = 1024;
        private readonly int timeAxisLength;
        private readonly double timeAxisSamplingRate = 20;
        /// <summary>
        /// The running mean coherence and epoch count per label are both seeded with every key of
        /// ripSamplingRates, so Process needs each epoch label to be one of those keys.
        /// </summary>
        private readonly Dictionary<string, double> ripCoherenceSums = new Dictionary<string, double>();
        private readonly Dictionary<string, double> ripSamplingRates;
        private readonly Dictionary<string, int> ripSampleCounter = new Dictionary<string, int>();
        private readonly double plethSamplingRate;

        public SingleBodySourceCalculator(Dictionary<string, double> ripSamplingRates,
            double plethSamplingRate,
            double epochDuration)
        {
            this.ripSamplingRates = ripSamplingRates;
            foreach (var key in this.ripSamplingRates.Keys)
            {
                this.ripCoherenceSums.Add(key, 0.0);
                this.ripSampleCounter.Add(key, 0);
            }

            this.plethSamplingRate = plethSamplingRate;
            // For example, a 30 s epoch gives 600 grid points at 20 Hz.
            this.timeAxisLength = (int)(epochDuration * this.timeAxisSamplingRate);
        }

        public int MinimumNumberOfEpochs => 15;

        public SingleBodySourceStatus Result
        {
            get
            {
                // Only labels that reached the minimum number of epochs are considered.
                var qualified = this.ripCoherenceSums
                    .Where(x => this.ripSampleCounter[x.Key] >= this.MinimumNumberOfEpochs).ToList();
                if (!qualified.Any())
                {
                    return SingleBodySourceStatus.DifferentBody;
                }

                // The best qualified label must exceed 0.37 strictly; a mean of exactly 0.37
                // counts as DifferentBody.
                if (!(qualified.Max(x => x.Value) > this.minimumCoherenceSum))
                {
                    return SingleBodySourceStatus.DifferentBody;
                }
                return SingleBodySourceStatus.SameBody;
            }
        }

        public double NumericalResult
        {
            get
            {
                // Includes labels with too few epochs, and labels never processed contribute their
                // seed of 0.
                return this.ripCoherenceSums.Any() ? this.ripCoherenceSums.Max(z => z.Value) : 0;
            }
        }

        public void Process(List<EpochData> ripData, EpochData plethData)
        {
            if (ripData == null || plethData == null)
            {
                return;
            }
            if (!ripData.Any() || ripData.All(x => x.Signal == null) || !ArrayChecks.HasElements(plethData.Signal))
            {
                return;
            }

            foreach (var epochData in ripData)
            {
                if (epochData.Signal == null)
                {
                    continue;
                }
                // The earlier of the two start times becomes time zero, so both axes are in
                // seconds from it and the shared grid starts there.
                var absTime = epochData.StartTime < plethData.StartTime
                    ? epochData.StartTime
                    : plethData.StartTime;
                var timeAxis1 = CreateTimeAxis(absTime, epochData.StartTime,
                        this.ripSamplingRates[epochData.Label], 
                        epochData.Signal.Length);
                var timeAxis2 = CreateTimeAxis(absTime, plethData.StartTime,
                        this.plethSamplingRate,
                        plethData.Signal.Length);
                var timeAxis = CreateTimeAxis(this.timeAxisSamplingRate, this.timeAxisLength);
                var ripSignal = Interpolation(timeAxis1, epochData.Signal, timeAxis);
                var saoSignal = Interpolation(timeAxis2, plethData.Signal, timeAxis);
                double result;
                try
                {
                    var resultValues = CoherenceSpectrum.Calculate(ripSignal, saoSignal,
                        this.timeAxisSamplingRate, this.ripSignalsNumberOfElements);
                    result = resultValues.Average();
                }
                catch (Exception)
                {
                    // A failure aborts the remaining epochs of this call; epochs already handled
                    // keep their updated means.
                    return;
                }

                // Incremental mean: with the count now 3, a previous mean of 0.4 and a result of
                // 0.7, the new mean is 0.4*2/3 + 0.7/3 = 0.5.
                this.ripSampleCounter[epochData.Label] += 1;
                this.ripCoherenceSums[epochData.Label] = 
                    this.ripCoherenceSums[epochData.Label] * (this.ripSampleCounter[epochData.Label] - 1) /
                    this.ripSampleCounter[epochData.Label] + result / this.ripSampleCounter[epochData.Label];
            }
        }

        /// <summary>
        /// Rejects null, empty, and arrays whose values sum to zero, including nonzero values that
        /// cancel out.
        /// </summary>
        public static bool RipSignalOk(double[] ripSignal)
        {
            if (ripSignal == null)
            {
                return false;
            }

            if (ripSignal.Length == 0)
            {
                return false;
            }

            if (ripSignal.Sum() == 0.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both times are equal, so the axis starts at 0.
        /// </summary>
        public static double[] CreateTimeAxis(double samplingRate, int timeAxisLength)
        {
            return CreateTimeAxis(DateTime.MinValue, DateTime.MinValue, samplingRate, timeAxisLength);
        }

        /// <summary>
        /// Each point is the signal start's offset in seconds from absoluteStartTime plus i /
        /// samplingRate; for example, a start 2 s later at 10 Hz gives 2.0, 2.1, 2.2.
        /// </summary>
        public static double[] CreateTimeAxis(DateTime absoluteStartTime, DateTime signalStartTime, double samplingRate,
            int timeAxisLength)
        {
            var firstPoint = (signalStartTime - absoluteStartTime).TotalSeconds;
            var timeAxis = new double[timeAxisLength];
            for (var i = 0; i < timeAxisLength; ++i)
            {
                timeAxis[i] = firstPoint + i / samplingRate;
            }
            return timeAxis;
        }

        /// <summary>
        /// Builds the spline coefficients once from the original samples and evaluates them at each
        /// requested time; the result has timeVector's length.
        /// </summary>
        public static double[] Interpolation(double[] originalTimeVector, double[] originalVector, double[] timeVector)
        {
            var reducedInterpolation = CubicSpline.CreateCoefficients(originalTimeVector, originalVector);
            var resultVector = new double[timeVector.Length];
            for (var i = 0; i < timeVector.Length; ++i)
            {
                resultVector[i] = InterpolationUtilities.SplineInterpolation(reducedInterpolation, timeVector[i]);
            }
            return resultVector;
        }

        public enum RipTypes
        {
            Abdomen = 0,
            Thorax = 1
        }

        /// <summary>
        /// Label picks the sampling rate and the running mean that the epoch updates.
        /// </summary>
        public class EpochData
        {
            public EpochData(DateTime startTime, double[] signal, string label)
            {
                this.StartTime = startTime;
                this.Signal = signal;
                this.Label = label;
            }

            public DateTime StartTime { get; }

            public double[] Signal { get; }

            public string Label { get; }
        }
    }
}
