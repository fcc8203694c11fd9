using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// The resampler resamples the signal data using the upsampling method.
    /// To process a packet, it first up-samples (upsampling constant of 20).
    /// Then it performs low-pass filtering of the signal using a FIR filter.
    /// Finally it does the down-sampling using the current sampling rate.
    /// So the algorithm has following steps:
    /// 1. Up-Sample the signal
    /// 2. Low-pass filter the up-sampled signal
    /// 3. Down-sample the signal.
    /// </summary>
    public class Resampler
    {
        private const int UPSAMPLING_CONSTANT = 20;
        private readonly IFilter _antiAliasingFilter;

        private const double MaximumPercentageChange = 30.0;

        private readonly double _expectedSamplingRate;
        private double _currentSamplingRate;
        private double _upsampledPosition;
        private bool _firstPacketAfterReset;

        /// <summary>
        /// Initializes a new instance of the <see cref="Resampler"/> class.
        /// </summary>
        public Resampler(double expectedSamplingRate)
        {
            // The taps are symmetric, so the filter has linear phase and a fixed group delay of
            // (Length - 1) / 2 upsampled samples, which Delay converts to time.
            _antiAliasingFilter = new FIRFilter(new DoubleVector(FilterCoefficients));

            _expectedSamplingRate = expectedSamplingRate;
            _currentSamplingRate = expectedSamplingRate;
            _upsampledPosition = 0;
            _firstPacketAfterReset = true;
        }

        /// <summary>
        /// Gets the current sampling rate of the resampler.
        /// </summary>
        public double CurrentSamplingRate => _currentSamplingRate;

        /// <summary>
        /// Gets the resampler delay.
        /// </summary>
        public TimeSpan Delay => TimeSpan.FromSeconds((FilterCoefficients.Length - 1) / (double)UPSAMPLING_CONSTANT / (double)2 / _currentSamplingRate);

        /// <summary>
        /// Determines whether the current sampling rate and the given sampling rate are within acceptable latitude.
        /// The first change does not consider the latitude. Afterwards the given value is accepted depending
        /// on the difference between the current and the expected sampling rate.
        /// </summary>
        /// <param name="newSamplingRate">The new sampling rate.</param>
        /// <returns>
        ///   <see langword="true" /> if the sampling rate change is valid; otherwise <see langword="false" />.
        /// </returns>
        public bool SamplingRateChangeValid(double newSamplingRate)
        {
            // Measured against the expected rate, not the current one, so repeated small changes
            // cannot drift beyond 30% in total. Example: expected 100, new 125 gives 25%, which is
            // valid; new 140 gives 40%, which is rejected unless this is the first packet after a
            // reset.
            var percentageChange = 100 * Math.Abs(_expectedSamplingRate - newSamplingRate) / _expectedSamplingRate;
            return _firstPacketAfterReset || percentageChange <= MaximumPercentageChange;
        }

        /// <summary>
        /// Updates the sampling rate.
        /// </summary>
        /// <param name="newSamplingRate">The new sampling rate.</param>
        public void UpdateSamplingRate(double newSamplingRate) => _currentSamplingRate = newSamplingRate;

        /// <summary>
        /// Resamples the samples passed using the upsampling method.
        /// </summary>
        /// <param name="originalSamples">The samples to resample.</param>
        /// <returns>An array of resampled values.</returns>
        public double[] GetResampledSamples(double[] originalSamples)
        {
            // An empty block returns early, so an empty first packet leaves the filter unprimed
            // until data arrives.
            if (originalSamples.Length == 0)
            {
                return new double[0];
            }

            if (_firstPacketAfterReset)
            {
                // Priming must happen before the first real block is filtered. Otherwise the
                // filter state starts at zero and the output begins with a transient.
                InitializeFilter(originalSamples.First());
                _firstPacketAfterReset = false;
            }

            //creates an array of upsampled samples which is the upsampling constant times the size of original samples
            var upsampledSignal = Upsample(originalSamples, UPSAMPLING_CONSTANT);

            //perform a low pass filter on the samples.
            var filter = _antiAliasingFilter.Process(new DoubleVector(upsampledSignal));

            var outputBuffer = new List<double>();

            //step size
            //this is the ratio of the output sample rate to input sample rate, depending on current sampling rate.
            var stepSize = UPSAMPLING_CONSTANT * _currentSamplingRate / _expectedSamplingRate;

            //initialize input counter position
            var position = (int)Math.Round(_upsampledPosition);

            //resample the signal up to the last value of the input signal.
            while (position < filter.Length)
            {
                outputBuffer.Add(filter[position]);
                _upsampledPosition += stepSize;

                //calculate the next upsample position (fractional) based on the decimation value.
                position = (int)Math.Round(_upsampledPosition);
            }
            // Carries the fractional overshoot into the next packet, so that output spacing stays
            // continuous across packet boundaries. Example: with a step of 20 and a 100-sample
            // filtered block, positions 0..80 are read, the accumulator ends at 100 and becomes 0.
            _upsampledPosition -= filter.Length;

            return outputBuffer.ToArray();
        }

        private void InitializeFilter(double firstSample)
        {
            var filterSize = _antiAliasingFilter.Size;
            var initializationSamples = new double[filterSize];

            // Places the first sample on every UPSAMPLING_CONSTANT-th slot, matching the
            // zero-stuffed layout from Upsample. This primes the filter history as if the signal
            // had been constant, so the first output does not ramp up from zero.
            for (var i = filterSize - UPSAMPLING_CONSTANT; i >= 0; i -= UPSAMPLING_CONSTANT)
            {
                initializationSamples[i] = firstSample;
            }

            _antiAliasingFilter.Process(new DoubleVector(initializationSamples));
        }

        /// <summary>
        /// Upsamples the specified original samples.
        /// </summary>
        /// <param name="originalSamples">The original samples.</param>
        /// <param name="upsamplingConstant">The upsampling constant.</param>
        /// <returns>An array of upsampled values.</returns>
        private static double[] Upsample(double[] originalSamples, int upsamplingConstant)
        {
            var numberOfSamples = originalSamples.Length;
            // Zero-stuffing inserts UPSAMPLING_CONSTANT - 1 zeros after each sample. The filter
            // both interpolates these and removes the images they create.
            var upsampledSamples = new double[upsamplingConstant * numberOfSamples];

            for (var i = 0; i < numberOfSamples; i++)
            {
                var index = upsamplingConstant * i;
                upsampledSamples[index] = originalSamples[i];
            }

            return upsampledSamples;
        }

        /// <summary>
        /// Resets the state of the resampler.
        /// </summary>
        public void Reset()
        {
            _currentSamplingRate = _expectedSamplingRate;
            _upsampledPosition = 0;
            // Clears the filter history. The next packet then re-primes it from its own first
            // sample, because _firstPacketAfterReset is set.
            _antiAliasingFilter.Reset();
            _firstPacketAfterReset = true;
        }

        private static readonly double[] FilterCoefficients =
        {
       -0.004043597646826, -0.008049650421342, -0.011918583967324, -0.015551526450808, -0.018852995666704,
       -0.021733667063898, -0.024113114305580, -0.025922402206417, -0.027106408472410, -0.027625756901399,
       -0.027458260810060, -0.026599800460503, -0.025064590034989, -0.022884825216620, -0.020109738154285,
       -0.016804119014084, -0.013046389448106, -0.008926331046417, -0.004542580203586, 0.000000000000000,
        0.006405232630274, 0.012781656919377, 0.018971125396736, 0.024815060002472, 0.030158697051372,
        0.034855524161720, 0.038771741107797, 0.041790554414425, 0.043816106171633, 0.044776843391621,
        0.044628156011764, 0.043354148208099, 0.040968455974545, 0.037514079350977, 0.033062254734741,
        0.027710445738099, 0.021579575076773, 0.014810651334891, 0.007560961220352, -0.000000000000001,
       -0.009767081870876, -0.019550932685505, -0.029110559367635, -0.038201252315407, -0.046580950105429,
       -0.054017018963505, -0.060293202799909, -0.065216459519731, -0.068623377548961, -0.070385867317839,
       -0.070415847718513, -0.068668696333553, -0.065145300586977, -0.059892628431810, -0.053002823616915,
       -0.044610913317413, -0.034891287031700, -0.024053158990007, -0.012335258223683, 0.000000000000000,
        0.014977652097430, 0.030125074614540, 0.045076580188858, 0.059453648541152, 0.072874132246967,
        0.084962353769828, 0.095359762089364, 0.103735744030271, 0.109798136583964, 0.113302969796279,
        0.114062989691227, 0.111954567570472, 0.106922691685668, 0.098983851366433, 0.088226750758928,
        0.074810916490041, 0.058963378307473, 0.040973693636569, 0.021187648972791, -0.000000000000001,
       -0.024670224779654, -0.050082378079708, -0.075667097034634, -0.100813273883427, -0.124879908967415,
       -0.147209870286220, -0.167145175979900, -0.184043278283232, -0.197293716585690, -0.206334437565336,
       -0.210667062720816, -0.209870423253526, -0.203611777673407, -0.191655270367503, -0.173867365478824,
       -0.150219181751386, -0.120785841239386, -0.085743110172324, -0.045361739804017, 0.000000000000002,
        0.052693196485212, 0.110059430906949, 0.171495167797285, 0.236294185567759, 0.303656766472906,
        0.372702458422196, 0.442486244756950, 0.512017725652103, 0.580282688532494, 0.646266248596673,
        0.708976596865367, 0.767468320181592, 0.820864265766438, 0.868375013258403, 0.909315180724659,
        0.943116010393001, 0.969333931321661, 0.987655053982977, 0.997895791122583, 0.999999999999999,
        0.997895791122583, 0.987655053982977, 0.969333931321661, 0.943116010393001, 0.909315180724659,
        0.868375013258403, 0.820864265766437, 0.767468320181592, 0.708976596865367, 0.646266248596673,
        0.580282688532494, 0.512017725652103, 0.442486244756950, 0.372702458422196, 0.303656766472906,
        0.236294185567759, 0.171495167797285, 0.110059430906949, 0.052693196485212, 0.000000000000002,
       -0.045361739804017, -0.085743110172324, -0.120785841239386, -0.150219181751386, -0.173867365478824,
       -0.191655270367503, -0.203611777673407, -0.209870423253526, -0.210667062720816, -0.206334437565336,
       -0.197293716585690, -0.184043278283232, -0.167145175979900, -0.147209870286220, -0.124879908967415,
       -0.100813273883427, -0.075667097034634, -0.050082378079708, -0.024670224779654, -0.000000000000001,
        0.021187648972791, 0.040973693636569, 0.058963378307473, 0.074810916490041, 0.088226750758928,
        0.098983851366433, 0.106922691685668, 0.111954567570472, 0.114062989691227, 0.113302969796279,
        0.109798136583964, 0.103735744030271, 0.095359762089364, 0.084962353769829, 0.072874132246967,
        0.059453648541152, 0.045076580188858, 0.030125074614540, 0.014977652097430, 0.000000000000000,
       -0.012335258223683, -0.024053158990007, -0.034891287031700, -0.044610913317413, -0.053002823616915,
       -0.059892628431810, -0.065145300586977, -0.068668696333553, -0.070415847718513, -0.070385867317839,
       -0.068623377548961, -0.065216459519731, -0.060293202799909, -0.054017018963505, -0.046580950105429,
       -0.038201252315407, -0.029110559367635, -0.019550932685505, -0.009767081870876, -0.000000000000001,
        0.007560961220352, 0.014810651334891, 0.021579575076773, 0.027710445738099, 0.033062254734741,
        0.037514079350977, 0.040968455974545, 0.043354148208099, 0.044628156011764, 0.044776843391621,
        0.043816106171633, 0.041790554414425, 0.038771741107797, 0.034855524161720, 0.030158697051372,
        0.024815060002472, 0.018971125396736, 0.012781656919377, 0.006405232630274, 0.000000000000000,
       -0.004542580203586, -0.008926331046417, -0.013046389448106, -0.016804119014084, -0.020109738154285,
       -0.022884825216620, -0.025064590034989, -0.026599800460503, -0.027458260810060, -0.027625756901399,
       -0.027106408472410, -0.025922402206417, -0.024113114305580, -0.021733667063898, -0.018852995666704,
       -0.015551526450808, -0.011918583967324, -0.008049650421342, -0.004043597646826
        };
    }
}
