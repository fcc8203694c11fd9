/*
 * A first-order high-pass filter that subtracts a running DC estimate from each sample. It
 * switches between a fast and a slow tracking rate with hysteresis. Process and Train both push
 * samples through ProcessSample, which updates the shared DC estimate and filter state. Train
 * discards the output, and Process returns it. The filter starts in the fast state, and Reset
 * returns it there.
 */
using System;

namespace BraneRix.DataEngine
{
    public class TwoStateHighPassFilter
    {
        /// <summary>
        /// Thresholds on the absolute high-pass output. Falling below the first moves fast to slow;
        /// rising above the second moves slow to fast.
        /// </summary>
        private readonly double _fastToSlowSwitchValue;
        private readonly double _slowToFastSwitchValue;

        private readonly double _slowHpFilterNumerator;
        private readonly double _slowHpFilterDenominator;
        private readonly double _fastHpFilterNumerator;
        private readonly double _fastHpFilterDenominator;

        private bool _usingFastHpFilter;
        private double _hpFilterNumerator;
        private double _hpFilterDenominator;
        private double _lastDcValue;
        
        public TwoStateHighPassFilter(int slowForgettingFactor, int fastForgettingFactor, double fastToSlowSwitchValue, double slowToFastSwitchValue)
        {
            // The weight for a factor k is 2^-k, and one minus that weight goes to the previous
            // estimate. A larger k tracks more slowly; for example, k = 4 gives 0.0625 and 0.9375.
            _slowHpFilterNumerator = Math.Pow(2, -slowForgettingFactor);
            _slowHpFilterDenominator = 1 - Math.Pow(2, -slowForgettingFactor);
            _fastHpFilterNumerator = Math.Pow(2, -fastForgettingFactor);
            _fastHpFilterDenominator = 1 - Math.Pow(2, -fastForgettingFactor);

            // Starts in the fast state, using the fast coefficients.
            _usingFastHpFilter = true;
            _hpFilterNumerator = _fastHpFilterNumerator;
            _hpFilterDenominator = _fastHpFilterDenominator;

            _fastToSlowSwitchValue = fastToSlowSwitchValue;
            _slowToFastSwitchValue = slowToFastSwitchValue;

            _lastDcValue = 0;
        }

        /// <summary>
        /// Runs samples through the filter only to settle the DC estimate and the fast/slow state
        /// before Process is called.
        /// </summary>
        public void Train(double[] inputSamples)
        {
            foreach (var sample in inputSamples)
            {
                ProcessSample(sample);
            }
        }

        public double[] Process(double[] inputSamples)
        {
            var outputSamples = new double[inputSamples.Length];
            for (var i = 0; i < inputSamples.Length; i++)
            {
                outputSamples[i] = ProcessSample(inputSamples[i]);
            }

            return outputSamples;
        }

        private double ProcessSample(double inputSample)
        {
            // Exponential average. With a weight of 0.0625, a DC estimate of 0 and an input of 10,
            // the new estimate is 0.625 and the output is 9.375.
            var dcValue = _hpFilterNumerator * inputSample + _hpFilterDenominator * _lastDcValue;

            var highPass = inputSample - dcValue;
            _lastDcValue = dcValue;

            // The state switches after the current output is computed, so the new coefficients
            // apply from the next sample onward.
            if (_usingFastHpFilter && Math.Abs(highPass) < _fastToSlowSwitchValue)
            {
                _usingFastHpFilter = false;
                _hpFilterNumerator = _slowHpFilterNumerator;
                _hpFilterDenominator = _slowHpFilterDenominator;
            }
            else if (!_usingFastHpFilter && Math.Abs(highPass) > _slowToFastSwitchValue)
            {
                _usingFastHpFilter = true;
                _hpFilterNumerator = _fastHpFilterNumerator;
                _hpFilterDenominator = _fastHpFilterDenominator;
            }

            return highPass;
        }

        public void Reset()
        {
            // Restores the fast state and a zero DC estimate, as the constructor sets them.
            _usingFastHpFilter = true;
            _hpFilterNumerator = _fastHpFilterNumerator;
            _hpFilterDenominator = _fastHpFilterDenominator;
            _lastDcValue = 0;
        }
    }
}
