/*
 * Estimates a signal's real sampling rate and start offset from how its sample count grows over
 * wall-clock time. AddTimestamp records, per session and with at least five seconds between
 * points, the session's sample count at a timestamp. UpdateSamplingRate or
 * UpdateSamplingRateForAllSessions picks a session and hands it to UpdateSession. UpdateSession
 * fits a line through those points, optionally passes the result through a device clock
 * calculator, checks it against the percentage limit, and writes the new rate and start offset to
 * the signal. The point table is shared between the recording and update paths under one lock, and
 * the _isUpdating flag makes AddTimestamp drop points while an update runs.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class SamplingRateChannel
    {
        /// <summary>
        /// Every stored point is at least five seconds after the previous stored one, so 100 points
        /// span at least 99 × 5 = 495 seconds.
        /// </summary>
        private const int MinUpdateIntervalInSeconds = 5;
        /// <summary>
        /// More than 80 points must survive the outlier filter before a line is fitted.
        /// </summary>
        private const int MinNumberOfValidSamples = 80;
        private const int MinNumberOfSamplesToCalculate = 100;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SamplingRateChannel));
        /// <summary>
        /// Per session GUID, the sample count that session had at each accepted timestamp; written
        /// by AddTimestamp and read by UpdateSession, both under _lockObject.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<DateTime, double>> _sampleCounts = new Dictionary<Guid, Dictionary<DateTime, double>>();
        private readonly object _lockObject = new object();
        /// <summary>
        /// Treated as a percentage: 0.05 means the fitted rate may differ by at most 0.05 percent.
        /// </summary>
        private readonly double _maxSamplingRateCorrectionPercentage;
        /// <summary>
        /// Stored negated; UpdateSession uses it as the starting value of every start-offset
        /// correction.
        /// </summary>
        private readonly TimeSpan _knownOffset;
        /// <summary>
        /// Rate from the signal info at construction. IsChangeWithinBounds measures every applied
        /// rate against this value, so repeated corrections cannot move further than the limit from
        /// it.
        /// </summary>
        private readonly double _initialSamplingRate;

        /// <summary>
        /// Time of the last point that passed the five-second spacing check; starting at MinValue
        /// means the first call is not throttled.
        /// </summary>
        private DateTime _lastSample = DateTime.MinValue;
 
        public SamplingRateChannel(int channelNumber, IWritableSignal signal, double maxCorrection, TimeSpan knownOffset)
        {
            ChannelNumber = channelNumber;
            Signal = signal;
            _maxSamplingRateCorrectionPercentage = maxCorrection;
            _knownOffset = knownOffset.Negate();
            CurrentSamplingRate = signal.Info.SamplingRate;
            _initialSamplingRate = signal.Info.SamplingRate;
        }

        public double CurrentSamplingRate { get; private set; }
        public int ChannelNumber { get; set; }
        public IWritableSignal Signal { get; }
        public bool CorrectStartTime { get; set; }
        /// <summary>
        /// Stays false until a session first has enough filtered points. On that first occasion
        /// CalculateNewSamplingRateRatio only sets it and returns no result.
        /// UpdateSamplingRateForAllSessions sets it up front to skip that pause.
        /// </summary>
        public bool ReadyToUpdate { get; private set; }
        /// <summary>
        /// Looks only at the first session entry in the table, so it is true as soon as that entry
        /// holds one point.
        /// </summary>
        public bool HasSamples => _sampleCounts != null && _sampleCounts.Count > 0 && _sampleCounts.Values.First() != null && _sampleCounts.Values.First().Count > 0;

        /// <summary>
        /// Read by AddTimestamp outside the lock so points arriving while an update runs are
        /// dropped; volatile makes writes from the updating thread visible without the lock.
        /// </summary>
        volatile bool _isUpdating = false;

        public override string ToString()
        {
            if (Signal != null)
            {
                return Signal.ToString();
            }

            return base.ToString();
        }

        /// <summary>
        /// Works on the signal's active session. With applyChanges false the fit still runs, and
        /// can set ReadyToUpdate and CurrentSamplingRate, but the signal's rate is left alone and
        /// only a clock-derived start offset may be applied. Failures and exceptions are logged,
        /// not thrown.
        /// </summary>
        public void UpdateSamplingRate(DeviceClockCalculator clockCalculator, bool applyChanges = true)
        {
            try
            {
                // Set before waiting for the lock so AddTimestamp stops adding points at once; the
                // finally block clears it on every exit path.
                _isUpdating = true;
                lock (_lockObject)
                {                   
                     if (Signal.ActiveSession == null)
                    {
                        Logger.InfoFormat("Active session null, nothing to process when updating sampling rate for {0}",Signal?.Info!=null? Signal.Info.Label:"");
                        return;
                    }

                    if (!UpdateSession(clockCalculator, Signal.ActiveSession.Guid, applyChanges))
                    {                       
                        Logger.InfoFormat("Failed to updated sampling rate for {0}", Signal?.Info != null ? Signal.Info.Label : "");
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error((Signal?.Info != null ? Signal.Info.Label : "")+": Error updating sampling rate", ex);
            }
            finally
            {
                _isUpdating = false;
             }
        }

        /// <summary>
        /// Uses the session with the longest duration instead of the active one; on a tie the first
        /// such session in Signal.Sessions wins. ReadyToUpdate is set first so the fit can return a
        /// result on this very call.
        /// </summary>
        public void UpdateSamplingRateForAllSessions(DeviceClockCalculator clockCalculator)
        {
            try
            {
                ReadyToUpdate = true;
                ISession sessionWithMostSamples = null;
                TimeSpan longestSessionDuration = TimeSpan.MinValue;
                foreach (var session in Signal.Sessions)
                {
                    if (session.Duration > longestSessionDuration)
                    {
                        longestSessionDuration = session.Duration;
                        sessionWithMostSamples = session;
                    }
                }
                if ((sessionWithMostSamples != null)&&(longestSessionDuration != TimeSpan.MinValue))
                {
                    Logger.Info($"Updating sampling rate for {Signal.Info.Label} using longest session from {sessionWithMostSamples.StartTime} to {sessionWithMostSamples.StopTime}, duration {longestSessionDuration}");
                    if (!UpdateSession(clockCalculator, sessionWithMostSamples.Guid,true))
                    {
                        Logger.InfoFormat("Failed to updated sampling rate for {0}", Signal?.Info != null ? Signal.Info.Label : "");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error((Signal?.Info != null ? Signal.Info.Label : "") + ": Error updating sampling rate", ex);
            }
       }

        /// <summary>
        /// Returns false when the session has no recorded points, no longer exists, or the
        /// corrected rate is out of bounds. A true result can still mean nothing changed, for
        /// example when the fit returned no result.
        /// </summary>
        private bool UpdateSession(DeviceClockCalculator clockCalculator, Guid sessionId, bool applyChanges = true)
        {
            if (!_sampleCounts.TryGetValue(sessionId, out var sessionsSamples))
            {
                Logger.Info("Could not find sample count info for " + (Signal?.Info?.Name ?? "unknown") + " signal");
                return false;
            }

            var currentSession = Signal.Sessions[sessionId];
            if (currentSession == null)
            {
                Logger.Info("Could not find current session for " + (Signal?.Info?.Name ?? "unknown") + " signal");
                return false;
            }

            // Each start-offset correction starts from the negated known offset, and the clock or
            // fit terms below are added to it.
            var newStartTime = _knownOffset;
            // When another session lasts longer, this session's fit must not replace
            // CurrentSamplingRate, so the longest session decides the rate.
            var keepSamplingRate = Signal.Sessions.Any(session => session.Guid != currentSession.Guid && session.Duration > currentSession.Duration);

            var samplingRateInfo = CalculateNewSamplingRateRatio(sessionsSamples, keepSamplingRate,out var referenceTimestamp);
           
           if(samplingRateInfo != null && applyChanges)
            {
                double newSamplingRate;
                double clockDrift = 0;
                if (clockCalculator != null)
                {
                    // The fitted zero-count time (reference timestamp plus fitted offset) is
                    // passed through TransformDeviceTimeToPcTime, and its distance from the
                    // session's original start is added. The fitted rate is divided by ClockDrift;
                    // for example 256.0 with a drift of 1.0001 becomes about 255.9744.
                    newStartTime = newStartTime + (clockCalculator.TransformDeviceTimeToPcTime(referenceTimestamp + samplingRateInfo.StartTimeOffset) - currentSession.OriginalStartTime);
                    newSamplingRate = samplingRateInfo.SamplingRate / clockCalculator.ClockDrift;
                    clockDrift = clockCalculator.ClockDrift;
                   
                }
                else
                {
                    // Without a calculator, the fitted zero-count time is used unchanged.
                    newStartTime = newStartTime + (referenceTimestamp +samplingRateInfo.StartTimeOffset - currentSession.OriginalStartTime);
                    newSamplingRate = samplingRateInfo.SamplingRate;
                }

                // Checked after the drift division, against the initial rate rather than the
                // current one.
                if (!IsChangeWithinBounds(newSamplingRate))
                {
                    Logger.Info($"Samplingrate change is out of bounds. New samplingrate {newSamplingRate}, " +
                        $"expected {_initialSamplingRate}, max change : {_maxSamplingRateCorrectionPercentage}%, clockdrift :{clockDrift}");
                    return false;
                }


                Logger.DebugFormat("{0}: SamplingRate set to {1:N7} (was {2:N7}) - Current session offset {3}, applied offset : {4}, Calculated samplingrate {5}, Device start time : {6:HH:mm:ss.fff}, clockdrift : {7}",
Signal?.Info!=null? Signal.Info.Label : "",
                        newSamplingRate,
                        currentSession.SamplingRate,
                        currentSession.TimeOffset,
                        newStartTime,
                        samplingRateInfo.SamplingRate,
                        referenceTimestamp + samplingRateInfo.StartTimeOffset, clockDrift);
               
                Signal?.UpdateSamplingRate(newSamplingRate);
            }
            else
            {
                // When no rate is applied, the start offset still receives the calculator's shift
                // at the session's original start time.
                if(clockCalculator !=null)
                 newStartTime = newStartTime + (clockCalculator.TransformDeviceTimeToPcTime(currentSession.OriginalStartTime)-currentSession.OriginalStartTime);
            }
            // The offset is written only when start-time correction is enabled, the offset is
            // non-zero, and it differs from the active session's offset; that comparison uses the
            // active session even when sessionId names another one.
            if (CorrectStartTime && newStartTime != TimeSpan.Zero && (Signal.ActiveSession == null || Signal.ActiveSession.TimeOffset != newStartTime))
            {
                Logger.DebugFormat("Updating offset for {0}, value : {1:c}", Signal.Info.Label, newStartTime);
                SetSessionStartTime(newStartTime, sessionId);
            }

            return true;
        }

        /// <summary>
        /// Records the active session's current sample count at timeStamp. Points under five
        /// seconds after the last accepted one are dropped, and so are earlier timestamps, whose
        /// difference is negative. _lastSample moves forward before the session checks below, so a
        /// point they reject still starts a new five-second window.
        /// </summary>
        public void AddTimestamp(DateTime timeStamp)
        {
            if (_isUpdating || (timeStamp - _lastSample).TotalSeconds < MinUpdateIntervalInSeconds)
            {
                if(_isUpdating)
                {
                    Logger.DebugFormat("Samplingrate channel is updating dumping timestamp sample. {0}", Signal.Info.Label);
                }
                return;
            }
            _lastSample = timeStamp;

            lock (_lockObject)
            {
                if (Signal.Sessions.Count <= 0 || Signal.ActiveSession == null || Signal.ActiveSession.IsPreview)
                    return;
                
                var signalGuid = Signal.ActiveSession.Guid;
                var numberOfSamples = Signal.ActiveSession.NumberOfSamples;
             
                // A preview session, a missing active session or a zero count adds nothing.
                if (numberOfSamples == 0)
                    return;

                if (!_sampleCounts.ContainsKey(signalGuid))
                {
                    // new session
                    _sampleCounts.Add(signalGuid, new Dictionary<DateTime, double>());
                }

                // A repeated timestamp is overwritten only when the new count differs from the
                // last value enumerated from the table, not from the value already stored under
                // that key.
                if (!_sampleCounts[signalGuid].ContainsKey(timeStamp))
                {
                    _sampleCounts[signalGuid].Add(timeStamp, numberOfSamples);
                }
                else
                {
                    long lastSampleCount = (long)_sampleCounts[signalGuid].Values.LastOrDefault();
                    if (lastSampleCount != numberOfSamples)
                    {
                        _sampleCounts[signalGuid][timeStamp] = numberOfSamples;
                    }
                }
            }
        }

        /// <summary>
        /// Calls the signal only when the offset would actually move the session's start.
        /// </summary>
        void SetSessionStartTime(TimeSpan startTimeOffset, Guid sessionId)
        {
            var signal = Signal;
            if (signal == null) return;

            var session = Signal.Sessions[sessionId];
            if (session == null) return;

            var newStartTime = session.StartTime.Add(startTimeOffset);

            if (session.StartTime != newStartTime)
                signal.UpdateSessionStartTime(session, startTimeOffset);
        }

        /// <summary>
        /// Fits sample count against seconds since the first stored timestamp; the slope is the
        /// rate in samples per second. Returns null with a MinValue reference when there are fewer
        /// than 100 points, too few points survive filtering, on the first pass that reaches enough
        /// points, or when the slope is outside the limit.
        /// </summary>
        SamplingRateInfo CalculateNewSamplingRateRatio(IDictionary<DateTime, double> samples, bool keepSamplingRate, out DateTime referenceTimeStamp)
        {
            if (samples.Count < MinNumberOfSamplesToCalculate)
            {
                referenceTimeStamp = DateTime.MinValue;
                return null;
            }

            var timeStamps = samples.Keys.ToList();
            DateTime firstTimeStamp = timeStamps.First();

            // Keys and Values of the same dictionary enumerate in matching order, so x[i] and y[i]
            // belong to the same point.
            var x = timeStamps.Select(_ =>(_- firstTimeStamp).TotalSeconds).ToList();
            var y = samples.Values.ToList();

            var xDelta = x.GetDeltas().ToArray();
            var yDelta = y.GetDeltas().ToArray();

            // One rate per interval, count change divided by seconds; if the two delta arrays
            // differ in length the list stays empty.
            var samplingRates = new List<double>();
            if (xDelta.Length == yDelta.Length)
            {
                for (int i = 0; i < xDelta.Length; ++i)
                {
                    samplingRates.Add(yDelta[i] / xDelta[i]);
                }
            }

            var filteredX = new List<double>();
            var filteredY = new List<double>();
            
            var meanSr = samplingRates.Mean();
            var stdDev = Math.Sqrt(samplingRates.Variance());
           
             // Outlier filter: a point is kept only when the rate for its interval is positive and
             // lies within one standard deviation of the mean rate. The loop starts at 1, so the
             // first rate is never kept, and rate i is paired with point i + 1.
             for (int i = 1; i < samplingRates.Count; i++)
            {
                var xValue = x[i + 1];
                var yValue = y[i + 1];
                var samplingRate = samplingRates[i];

                if (samplingRate.Between(meanSr - stdDev, meanSr + stdDev, true) && samplingRate > 0)
                {
                    filteredX.Add(xValue);
                    filteredY.Add(yValue);
                }
            }

            // On success x and y are replaced by the kept points, so the regression ignores
            // rejected intervals.
            if (filteredX.Count > MinNumberOfValidSamples)
            {
                x = filteredX;
                y = filteredY;

                if (ReadyToUpdate == false)
                {
                    ReadyToUpdate = true;
                    referenceTimeStamp = DateTime.MinValue;
                    return null;
                }
            }
            else
            {
                Logger.DebugFormat("Not calculating regression for {0}, {1} samples, {2} filtered samples", Signal.Info.Label, x.Count, filteredX.Count);
                referenceTimeStamp = DateTime.MinValue;
                return null;
            }

            (double yIntercept, double slope) = MathNet.Numerics.Fit.Line(x.ToArray(), y.ToArray());

            // Percentage deviation from the signal's current nominal rate: with 256 expected, a
            // slope of 256.2 gives 0.078125 percent, above the default 0.05 limit.
            var difference = Math.Abs(slope - Signal.Info.SamplingRate) / Signal.Info.SamplingRate * 100.0;

            if (difference > _maxSamplingRateCorrectionPercentage)
            {
                Logger.DebugFormat("Not correcting samplingrate for {0}, calculated value {1}, more than {2} percent from expected value {3}",
                    Signal.Info.Label, slope, _maxSamplingRateCorrectionPercentage, Signal.Info.SamplingRate);
                referenceTimeStamp = DateTime.MinValue;
                return null;
            }

            if (!keepSamplingRate)
            {
                CurrentSamplingRate = slope;
            }

            // This is where the fitted line reaches a count of zero. With intercept 500 and slope
            // 100, timeOffset is 5 and StartTimeOffset is -5 seconds, five seconds before
            // referenceTimeStamp. The returned rate is CurrentSamplingRate, so when
            // keepSamplingRate is true it is the earlier value, not this slope.
            var timeOffset = yIntercept / slope;
            referenceTimeStamp = firstTimeStamp;
            return new SamplingRateInfo(CurrentSamplingRate, TimeSpan.FromSeconds(-timeOffset));
        }

        /// <summary>
        /// True only when the initial rate is positive and the new rate is within the limit,
        /// inclusive; with 256 and 0.05, any rate from 255.872 to 256.128 passes.
        /// </summary>
        bool IsChangeWithinBounds(double newSamplingRate)
        {
            return _initialSamplingRate > 0 && Math.Abs(newSamplingRate - _initialSamplingRate) / _initialSamplingRate * 100.0 <= _maxSamplingRateCorrectionPercentage;
        }
    }

    /// <summary>
    /// Result of one fit: the rate to apply and the fitted zero-count time relative to the
    /// reference timestamp.
    /// </summary>
    class SamplingRateInfo
    {
        public double SamplingRate { get; private set; }
        public TimeSpan StartTimeOffset { get; private set; }

        public SamplingRateInfo(double samplingRate, TimeSpan startTimeOffset)
        {
            SamplingRate = samplingRate;
            StartTimeOffset = startTimeOffset;
        }
    }
}
