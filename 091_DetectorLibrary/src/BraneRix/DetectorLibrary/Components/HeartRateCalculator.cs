/*
 * Turns R tops located in incoming samples into heart-rate values, one per beat-to-beat interval.
 * Each top closes a PeriodWithValue from the previous top, valued at 60 over the interval in
 * seconds, so 0.8 s gives 75. Rates above 250 or below 20 become NaN. Only OutputType.Variability
 * replaces the value with its difference from the previous one. ValueAt consumes values from the
 * front, so its dates must not go backwards.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class HeartRateCalculator
    {
        public enum OutputType
        {
            Rate,
            Variability,
            BpmMedianMinus, Frequency
        }

        private delegate double VariabilityTransform(double raw);

        private readonly RTopLocator _rTopLocator;
        private readonly List<PeriodWithValue> _values;
        private TimeSpan _offset;
        private readonly DateTime _startTime;
        private double _lastBeatInterval;
        private readonly VariabilityTransform _dataProcessor;

        public HeartRateCalculator(DateTime startTime, double inputSamplingRate, int inputStartIndex,
            OutputType type)
        {
            _startTime = startTime;
            _rTopLocator = new RTopLocator(inputSamplingRate, inputStartIndex, 5e-05);
            _values = new List<PeriodWithValue>();

            _rTopLocator.RTopFound += HandleRTopLocated;
            if (type == OutputType.Variability)
            {
                _dataProcessor = BeatInterval;
            }
        }

        /// <summary>
        /// _lastBeatInterval starts at 0, so the first variability value equals the first rate. A
        /// NaN rate also makes the next variability value NaN.
        /// </summary>
        private double BeatInterval(double raw)
        {
            var res = raw - _lastBeatInterval;
            _lastBeatInterval = raw;
            return res;
        }

        private void HandleRTopLocated(object sender, RTopEventArgs e)
        {
            // The first interval is measured from offset zero.
            var heartRate = 60.0 / (e.Offset - _offset).TotalSeconds;

            if (heartRate > 250 || heartRate < 20)
            {
                heartRate = double.NaN;
            }

            if (_dataProcessor != null)
            {
                heartRate = _dataProcessor(heartRate);
            }

            _values.Add(new PeriodWithValue(_startTime + _offset, _startTime + e.Offset, heartRate));
            _offset = e.Offset;
        }

        public void Process(double[] samples)
        {
            _rTopLocator.Process(samples);
        }

        /// <summary>
        /// A date before the first value's start returns NaN and keeps the value queued.
        /// </summary>
        public double ValueAt(DateTime date)
        {
            var result = double.NaN;
            while (_values.Count > 0)
            {
                if (date < _values[0].From)
                {
                    break;
                }

                if (date < _values[0].To)
                {
                    result = _values[0].Value;
                    break;
                }

                _values.RemoveAt(0);
            }

            return result;
        }
    }
}
