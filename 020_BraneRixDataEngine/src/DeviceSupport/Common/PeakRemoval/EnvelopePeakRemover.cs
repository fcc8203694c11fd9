/*
 * Splits each sample into a slow part, which is a 25-point running median, and a fast residual,
 * which is the input minus that median. Positive residual peaks are damped by comparing the
 * largest positive and negative residuals in a 55-sample window. Delayers line up the median with
 * the input and the residual with the window centre. State carries across calls, so successive
 * arrays form one continuous stream until Reset.
 */
using System;
using log4net;

namespace BraneRix.DataEngine.DeviceSupport.Common.PeakRemoval
{
    public class EnvelopePeakRemover
    {
        private const int MedianFilterTaps = 25;
        private const int MaxFilterTaps = 55;
        
        private readonly MedianFilter _medianFilter;
        private readonly Delayer _medianFilterDelayer;
        private readonly RunningMaximumFinder _positiveMaxFilter;
        private readonly RunningMaximumFinder _negativeMaxFilter;
        private readonly Delayer _maxFilterDelayer;
        private readonly Delayer _medianFilterValueMaxFilterDelayer;

        private static readonly ILog _logger = log4net.LogManager.GetLogger(typeof(EnvelopePeakRemover));

        public EnvelopePeakRemover()
        {
            try
            {
                _medianFilter = new MedianFilter(MedianFilterTaps);
                // Twelve samples, half the median window, so the input lines up with the median of
                // the window around it.
                _medianFilterDelayer = new Delayer((MedianFilterTaps - 1) / 2);
                _positiveMaxFilter = new RunningMaximumFinder(MaxFilterTaps);
                _negativeMaxFilter = new RunningMaximumFinder(MaxFilterTaps);
                // Twenty-seven samples, half the max window, so each residual sits at the centre
                // of the 55 samples its maxima cover.
                _maxFilterDelayer = new Delayer((MaxFilterTaps - 1) / 2);
                _medianFilterValueMaxFilterDelayer = new Delayer((MaxFilterTaps - 1) / 2);
            }
            catch (Exception e)
            {
                _logger.Error("Error while initializing filter components", e);
                throw;
            }
        }

        /// <summary>
        /// (25 + 55) / 2 = 40 samples, the latency figure SamplingRateRegulator adds to its
        /// processing offset.
        /// </summary>
        public int Delay => (MedianFilterTaps + MaxFilterTaps) / 2;

        public void Reset()
        {
            _medianFilter.Reset();
            _medianFilterDelayer.Reset();
            _positiveMaxFilter.Reset();
            _negativeMaxFilter.Reset();
            _maxFilterDelayer.Reset();
            _medianFilterValueMaxFilterDelayer.Reset();
        }

        public (double[] LowFrequencyCompnentArray, double[] HighFrequencyComponentArray) Filter(double[] input)
        {
            double[] lowFrequencyComponentArray = new double[input.Length];
            double[] highFrequencyComponentArray = new double[input.Length];

            for (var i = 0; i < input.Length; ++i)
            {
                var medianFilterInput = _medianFilter.Filter(input[i]);
                var medianFilterInputDelayed = _medianFilterValueMaxFilterDelayer.Process(medianFilterInput);
                lowFrequencyComponentArray[i] = medianFilterInputDelayed;
                var medianFilterOutput = _medianFilterDelayer.Process(input[i]) - medianFilterInput;

                var isPositive = medianFilterOutput > 0.0d ? medianFilterOutput : 0.0d; 
                var isNegative = medianFilterOutput < 0.0d ? -medianFilterOutput : 0.0d; 

                var processedPositive = _positiveMaxFilter.Process(isPositive);
                var processedNegative = _negativeMaxFilter.Process(isNegative);

                var delayedValue = _maxFilterDelayer.Process(medianFilterOutput);

                // Only positive residuals are scaled, by the negative maximum over the positive
                // maximum. For example, a residual of 10 with a positive maximum of 10 and a
                // negative maximum of 2 gives about 2.0. The 0.01 term keeps the divisor positive.
                var localOutputValue = (delayedValue > 0.0d) ? delayedValue * processedNegative / (processedPositive + 0.01) : delayedValue;
                highFrequencyComponentArray[i] = localOutputValue;
            }

            return (lowFrequencyComponentArray, highFrequencyComponentArray);
        }
    }
}
