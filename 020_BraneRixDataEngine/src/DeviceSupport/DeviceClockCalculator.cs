/*
 * Estimates a straight-line mapping from device time to PC time. AddClockSample stores pairs as
 * milliseconds since 1970, only when they are more than 2 s apart by device time, and starts
 * Calculate on a pool task when none is running. Calculate fits PC time against device time by
 * least squares once more than 25 pairs exist. It adopts a new slope and offset only after 50
 * fitted slopes are queued and their spread is below 1e-6, or the buffer holds more than 500
 * pairs, and only when that spread beats the best one accepted so far. ResetOffset archives the
 * current parameters for the period that ended and restarts the buffers.
 * TransformDeviceTimeToPcTime uses the archived parameters for times inside an archived period and
 * the current ones otherwise.
 */
using log4net;
using MathNet.Numerics;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class DeviceClockCalculator
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DeviceClockCalculator));

        private const int MinimumNumberOfSamplesForCalculation = 25;
        private const int MaximumNumberOfSamplesForCalculation = 500;
        private const double MaxDriftStd = 1e-06;
        private const double MinTimeBetweenSamples = 2.0;
        private readonly DateTime _unixStart = new DateTime(1970, 1, 1);
        private double _clockDrift;
        private DateTime _lastDeviceTime = DateTime.MinValue;
        private readonly List<double> _pcClocks = new List<double>();
        private readonly List<double> _deviceClocks = new List<double>();
        /// <summary>
        /// Keeps the 50 most recent fitted slopes; their standard deviation decides whether a fit
        /// is stable.
        /// </summary>
        private readonly FixedSizedQueue<double> _clockDrifts = new FixedSizedQueue<double>(50);
        /// <summary>
        /// A slope of 1.0 with a zero offset maps device time straight to PC time until a fit is
        /// accepted.
        /// </summary>
        private double _slope = 1.0;
        /// <summary>
        /// Each entry holds a period together with the slope and offset that were in force during
        /// it.
        /// </summary>
        private readonly List<Tuple<Period, double, double>> _parameterHistory = new List<Tuple<Period, double, double>>();
        /// <summary>
        /// Starting at MaxValue means the first stable fit always counts as an improvement.
        /// </summary>
        private double _driftStd = double.MaxValue;
        /// <summary>
        /// The two locks are separate, so readers of the drift do not wait for the buffer lock that
        /// samples and fits take.
        /// </summary>
        private readonly object _clocksArrayLock = new object();
        private readonly object _driftLock = new object();
        private double _unixTimeDiff;
        private volatile bool _isCalculating;

        public double ClockDrift
        {
            get
            {
                lock (_driftLock)
                {
                    return this._clockDrift;
                }
            }
        }

        public double ClockDriftStd
        {
            get
            {
                lock (_driftLock)
                {
                    return this._driftStd;
                }
            }
        }

        public string DeviceId { get; }

        public DeviceClockCalculator(string deviceId)
        {
            DeviceId = deviceId;
            this._clockDrift = 1.0;
        }

        public void AddClockSample(DateTime pcTime, DateTime deviceTime, bool waitForCalculation = false)
        {
            var sampleAdded = false;

            lock (_clocksArrayLock)
            {
                if (!CheckBufferIntegrity())
                {
                    RepairClockBuffers();
                }

                // The first sample only sets the reference time and is not stored, because its gap
                // is zero. Example: device times 0, 1, 2.5, 3 and 5 s store only 2.5 and 5.
                if (_lastDeviceTime == DateTime.MinValue)
                {
                    _lastDeviceTime = deviceTime;
                }

                if ((deviceTime - _lastDeviceTime).TotalSeconds > MinTimeBetweenSamples)
                {
                    _deviceClocks.Add((deviceTime - this._unixStart).TotalMilliseconds);
                    _pcClocks.Add((pcTime - this._unixStart).TotalMilliseconds);
                    _lastDeviceTime = deviceTime;
                    sampleAdded = true;
                }
            }

            // Only a stored sample triggers a fit. While one is running, no new fit starts; the
            // next stored sample triggers again.
            if (sampleAdded && !this._isCalculating)
            {
                this._isCalculating = true;
                Task task = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        this.Calculate();
                    }
                    catch (Exception ex)
                    {
                        DeviceClockCalculator.Logger.Error("Error calculating clock drift", ex);
                    }
                    finally
                    {
                        this._isCalculating = false;
                    }
                });
                if (waitForCalculation)
                {
                    // Blocking here makes the caller see the result of this fit before returning.
                    task.Wait();
                }
            }
        }

        /// <summary>
        /// Checks that the device and pc clock buffers hold the same number of samples.
        /// </summary>
        /// <returns>true - in sync, false - out of sync</returns>
        private bool CheckBufferIntegrity()
        {
            return _deviceClocks.Count == _pcClocks.Count;
        }

        /// <summary>
        /// Cuts the longer buffer back to the length of the shorter one, dropping its newest
        /// entries. Example: 10 device times and 8 PC times lose device entries 8 and 9.
        /// </summary>
        private void RepairClockBuffers()
        {
            Logger.Warn(
                $"Clock drift buffers out of sync: device={_deviceClocks.Count} vs pc={_pcClocks.Count}. " +
                "Repairing.");

            List<double> largerBuffer, smallerBuffer;

            if (_deviceClocks.Count > _pcClocks.Count)
            {
                largerBuffer = _deviceClocks;
                smallerBuffer = _pcClocks;
            }
            else
            {
                largerBuffer = _pcClocks;
                smallerBuffer = _deviceClocks;
            }

            largerBuffer.RemoveRange(smallerBuffer.Count, largerBuffer.Count - smallerBuffer.Count);
        }

        private void Calculate()
        {
            if (_deviceClocks.Count <= MinimumNumberOfSamplesForCalculation)
            {
                return;
            }

            double offsetCalc;
            double driftCalc;
            lock (this._clocksArrayLock)
            {
                (offsetCalc, driftCalc) = Fit.Line(this._deviceClocks.ToArray(), this._pcClocks.ToArray());
            }

            _clockDrifts.Enqueue(driftCalc);
            double driftStdCalc;

            lock (_driftLock)
            {
                // Until the queue holds 50 slopes the spread is MaxValue, which can never beat
                // _driftStd, so no fit is adopted before then.
                driftStdCalc = _clockDrifts.IsFull() ? Maths.SD(_clockDrifts.ToArray(), 2) : Double.MaxValue;
            }

            // Waits for stable slopes, unless more than 500 pairs have piled up without reaching
            // them.
            if (driftStdCalc >= MaxDriftStd && _deviceClocks.Count <= MaximumNumberOfSamplesForCalculation)
            {
                return;
            }

            if (driftStdCalc < this._driftStd)
            {
                this._driftStd = driftStdCalc;
                if (this._slope == 1.0)
                {
                    // Logged only for the first accepted fit, while the slope is still 1.0.
                    Logger.DebugFormat("Applying clock calculation Drift : {0}, Offset :{1}", driftCalc, offsetCalc);
                }
                this._clockDrift = driftCalc;
                this._slope = driftCalc;
                // For this device id, the offset is chosen so the first stored device time maps to
                // itself. Example: with slope 1.001 and d0 = 1000 ms, the offset is -1, and d0
                // maps to 1001 - 1 = 1000.
                _unixTimeDiff = DeviceId == "TelmeTec.A1OnlineDevice"
                    ? (1.0 - this._slope) * _deviceClocks[0]
                    : offsetCalc;
            }
        }

        /// <summary>
        /// Saves current drift to parameter history and resets offset in the calculator
        /// </summary>
        public void ResetOffset(DateTime timeOfReset)
        {
            lock (_clocksArrayLock)
            {
                // Parameters are archived only when an offset has been applied. The first period
                // starts at MinValue, and each later one starts where the latest archived period
                // ended.
                if (_unixTimeDiff != 0)
                {
                    if (!_parameterHistory.Any())
                    {
                        _parameterHistory.Add(new Tuple<Period, double, double>(new Period(DateTime.MinValue, timeOfReset), _slope, _unixTimeDiff));
                    }
                    else
                    {
                        var maxTime = _parameterHistory.Max(a => a.Item1.To);
                        _parameterHistory.Add(new Tuple<Period, double, double>(new Period(maxTime, timeOfReset), _slope, _unixTimeDiff));
                    }
                }

                // Only the buffers and the parameters are reset; the queue of recent slopes and
                // ClockDrift keep their earlier values.
                _pcClocks.Clear();
                _deviceClocks.Clear();
                _slope = 1.0;
                _driftStd = Double.MaxValue;
                _unixTimeDiff = 0.0;
                _lastDeviceTime = DateTime.MinValue;
            }
        }

        public DateTime TransformDeviceTimeToPcTime(DateTime deviceTime)
        {
            var tuple = _parameterHistory.FirstOrDefault(a => a.Item1.Contains(deviceTime));
            var slope = tuple == null ? _slope : tuple.Item2;
            var offset = tuple == null ? _unixTimeDiff : tuple.Item3;

            // Example: with slope 1 and offset 500, the result is the device time shifted 0.5 s
            // later.
            return _unixStart.AddMilliseconds(slope * (deviceTime - _unixStart).TotalMilliseconds + offset);
        }
    }
}
