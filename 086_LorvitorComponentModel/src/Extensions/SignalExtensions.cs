using log4net;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel.Extensions
{
    public static class SignalExtensions
    {
        private static ILog _logger = LogManager.GetLogger(typeof(SignalExtensions));

        #region Inner Types
        /// <summary>
        /// Used in the process of recognizing epochs based in one or more samples.
        /// </summary>
        private class ActiveEpoch
        {
            /// <summary>
            /// Tracks an epoch being built: FromIndex is the session index of its first sample, so
            /// the epoch's end index is FromIndex + Epoch.Count.
            /// </summary>
            public ActiveEpoch(long fromIndex)
            {
                FromIndex = fromIndex;
                Epoch = new Epoch();
            }

            public Epoch Epoch { get; private set; }

            public long FromIndex { get; set; }
        }
        #endregion

        public static bool HasFilter(this ISignal signal)
        {
            if (signal is IDerivedSignal)
            {
                var derived = (IDerivedSignal)signal;
                var id = derived.GetSignalID();
                return id == "BraneRix.FIRFilterSignal" || id == "BraneRix.PowerlineFilterSignal";
            }
            return false;
        }

        public static bool IsDerivedSignal(this ISignal signal)
        {
            if (signal is IDerivedSignal)
                return true;

            return false;
        }

        public static string GetXMLDescription(this ISignal signal)
        {
            if (signal is IPersistsXML)
            {
                var output = new StringWriter();
                XmlWriter writer = new XmlTextWriter(output);

                ((IPersistsXML)signal).Save(writer);

                writer.Close();

                return output.ToString();
            }

            return string.Format("<RawSignal><Label>{0}</Label><Type>{1}</Type></RawSignal>", signal.Info.Label, signal.Info.Type);
        }

        /// <summary>
        /// Creates an epoch from the intersection between a given period and the sessions in this signal.
        /// </summary>
        /// <param name="conditions">Conditions that must be true to each sample in order to be part of the epoch.</param>
        /// <param name="epochConditions">Conditions that must be true for the epoch itself (after getting its samples).</param>
        public static IEnumerable<IEpoch> AsEpochsIn(this ISignal signal, Period period,
            IEnumerable<Func<double, bool>> conditions, IEnumerable<Func<IEpoch, bool>> epochConditions)
        {
            // Only sessions overlapping the period are scanned; each session is handled on its
            // own, so an epoch never spans two sessions.
            var sessionsSelected = signal.Sessions.InPeriod(period);
            var result = new List<IEpoch>();

            // each iteration will generate one or more epoch
            foreach (var session in sessionsSelected)
            {
                // get an intermediate epoch, this will hold the match in this session
                // and 'FromIndex' is the index (relative to the file) of the first sample in the epoch
                var activeEpoch = new ActiveEpoch(Math.Max(0, session.DateToIndex(period.From)));

                // get the number of samples to read from the session
                var sampleCount = Math.Min(session.NumberOfSamples - activeEpoch.FromIndex, session.DateToIndex(period.To) + 1 - activeEpoch.FromIndex);

                // behaves like an event callback, each iteration is an actual sample in this session
                var samples = session.ReadSamples(activeEpoch.FromIndex, sampleCount, ReadOptions.None);
                // Samples are consumed in order, so FromIndex + Epoch.Count always points at the
                // sample being tested.
                foreach (var sample in samples)
                {
                    // test conditions, all of them must be true
                    var isPartOfEpoch = true;
                    // An empty condition list leaves isPartOfEpoch true, so every sample joins the
                    // epoch.
                    foreach (var condition in conditions)
                    {
                        isPartOfEpoch = condition(sample);
                        if (!isPartOfEpoch) break;
                    }

                    // either way if this sample is part of the epoch or not, we have to handle the active
                    // epoch
                    if (!isPartOfEpoch)
                    {
                        // if the epoch matches, add the epoch to the collection
                        if (EpochIsvalid(activeEpoch.Epoch, epochConditions))
                        {
                            SetEpochPeriod(activeEpoch, session);

                            result.Add(activeEpoch.Epoch);

                            // The next epoch starts after the failing sample's index;
                            // the failing sample itself is skipped.
                            activeEpoch = new ActiveEpoch(activeEpoch.FromIndex + activeEpoch.Epoch.Count + 1);
                        }
                        else
                        if (activeEpoch.Epoch.Count == 0)
                            activeEpoch.FromIndex += 1;
                        else // if not, create a new epoch
                            activeEpoch = new ActiveEpoch(activeEpoch.FromIndex + activeEpoch.Epoch.Count + 1);
                    }
                    else
                        activeEpoch.Epoch.Add(sample);
                }

                // make sure there are no left over epochs from the last session
                if (EpochIsvalid(activeEpoch.Epoch, epochConditions))
                {
                    // The epoch still open at the end of the session is kept only if it passes the
                    // same checks.
                    SetEpochPeriod(activeEpoch, session);

                    result.Add(activeEpoch.Epoch);
                }
            }

            return result;
        }

        private static void SetEpochPeriod(ActiveEpoch active, ISession session)
        {
            // The end date is the index one past the last sample, so the period covers the full
            // duration of the last sample.
            var fromDate = session.IndexToDate(active.FromIndex);
            var toDate = session.IndexToDate(active.FromIndex + active.Epoch.Count);

            active.Epoch.Period = new Period(fromDate, toDate);
        }

        private static bool EpochIsvalid(IEpoch epoch, IEnumerable<Func<IEpoch, bool>> epochConditions)
        {
            // Single-sample epochs are always rejected, whatever the epoch conditions say.
            return epoch.Count > 1 && epochConditions.All(condition => condition(epoch));
        }

        public static Periods FindPeriods(this ISignal signal, Func<double, bool> condition)
        {
            return signal.FindPeriodsIn(Period.Any, condition);
        }

        /// <summary>
        /// Finds the periods in which all conditions match. The <see cref="epochConditions"/> should be set when
        /// the match is expected to be between at least two samples.
        /// </summary>
        /// <remarks>
        /// For instance bruxism (PMAB) is characterized by bursts in the EMG signal. In order to find a burst we need
        /// to get an "epoch" between two samples right before and after. The <see cref="epochConditions"/> should
        /// then be configured for instance to exclude single samples (epochs greater than 2).
        /// </remarks>
        public static Periods FindPeriodsIn(this ISignal signal, Period period, IEnumerable<Func<IEpoch, bool>> conditions)
        {
            var result = new Periods();
            foreach (var session in signal.Sessions.InPeriod(period))
            {
                // The whole session within the period is compressed into one epoch; when all
                // conditions pass, the full requested period is added once per matching session.
                var epoch = session.Compress(period);

                var match = true;
                foreach (var condition in conditions)
                {
                    match = condition(epoch);
                    if (!match) break;
                }

                if (match)
                    result.Add(period);
            }

            return result;
        }

        public static Periods FindPeriodsIn(this ISignal signal, Periods periods, IEnumerable<Func<IEpoch, bool>> conditions)
        {
            // Returns null, not an empty Periods, when periods is empty.
            Periods result = null;

            foreach (var period in periods)
            {
                var partialResult = signal.FindPeriodsIn(period, conditions);
                if (result == null)
                    result = partialResult;
                else
                    result.Add(partialResult);
            }

            return result;
        }

        public static Periods FindPeriodsIn(this ISignal signal, Periods periods, IEnumerable<Func<double, bool>> conditions)
        {
            // Each condition is evaluated separately and the results are intersected, so a period
            // must satisfy every condition; returns null when no conditions are given.
            Periods result = null;

            foreach (var condition in conditions)
            {
                if (result == null)
                    result = signal.FindPeriodsIn(periods, condition);
                else
                    result.AndWith(signal.FindPeriodsIn(periods, condition));
            }

            return result;
        }

        /// <summary>
        /// Finds periods inside a bigger, possibly discontinuous period (multiple sessions).
        /// </summary>
        /// <param name="condition">Condition that must be true for all samples in the returned periods. This condition
        /// is tested per value, not other algorithms like filters.</param>
        /// <remarks>
        /// Old decoders used to return an extended period before and after matching samples; not anymore, this should
        /// make processing faster and this correction can be done at superior levels if the algorithm needs it.
        /// </remarks>
        public static Periods FindPeriodsIn(this ISignal signal, Periods periods, Func<double, bool> condition)
        {
            var result = new Periods();
            foreach (var period in periods)
                result.Add(signal.FindPeriodsIn(period, condition));

            return result;
        }

        public static Periods FindPeriodsIn(this ISignal signal, Period period, Func<double, bool> condition)
        {
            var result = new Periods();

            // get all sessions and start decoding the epochs
            foreach (var session in signal.Sessions.Items)
                result.Add(session.FindPeriodsIn(period, condition));

            return result;
        }

        public static bool IsMatch(this ISignal src, ISignal other)
        {
            if (src == null || other == null) return false;

            // Matching requires equal type, then a case-insensitive label in the current culture,
            // then for custom derived signals equal ID and properties.
            var result = src.Info.Type.IsMatch(other.Info.Type);
            if (result)
            {
                // Label comparison
                result = string.Compare(src.Info.Label, other.Info.Label, StringComparison.CurrentCultureIgnoreCase) == 0;

                // derived signal comparison
                if (result
                    && src is ICustomDerivedSignal
                    && other is ICustomDerivedSignal)
                {
                    if (((ICustomDerivedSignal)src).GetSignalID() != ((ICustomDerivedSignal)other).GetSignalID())
                        result = false;
                    else
                        result = ((ICustomDerivedSignal)src).Properties.Equals(((ICustomDerivedSignal)other).Properties) ? true : false;
                }
            }

            return result;
        }

        public static int CompareTo(this ISignal src, ISignal other)
        {
            // Not a real ordering: null and differing derived IDs or properties all give -1, so
            // only a result of 0 is meaningful.
            if (src == null || other == null) return -1;

            var result = src.Info.Type.CompareTo(other.Info.Type);
            if (result == 0)
            {
                // Label comparison
                result = string.Compare(src.Info.Label, other.Info.Label, StringComparison.CurrentCultureIgnoreCase);

                // derived signal comparison
                if (result == 0
                    && src is IDerivedSignal
                    && other is IDerivedSignal)
                {
                    if (((IDerivedSignal)src).GetSignalID() != ((IDerivedSignal)other).GetSignalID())
                        result = -1;
                    else
                    if (src is ICustomDerivedSignal 
                        && other is ICustomDerivedSignal)
                        result = ((ICustomDerivedSignal)src).Properties.Equals(((ICustomDerivedSignal)other).Properties) ? 0 : -1;
                    else
                        result = 0;
                }
            }

            return result;
        }

        public static Periods GetEmptyPeriodsWithin(this ISignal signal, Period enclosing)
        {
            return signal.Sessions.ToPeriods().Inverted(enclosing);
        }

        /// <summary>
        /// Returns an estimation of the min and max values based on a couple of session samples. This
        /// is enough to have a graph render scale suitable for a given enclosing period. This estimation does not
        /// consider the whole session but only a couple of samples around its middle.
        /// </summary>
        /// <param name="signal">Signal to get scale from.</param>
        public static void GetEstimatedMinMax(this ISignal signal, DateTime from, DateTime to, out double min, out double max)
        {
            // With no sessions the outputs stay at MaxValue and MinValue, so min > max.
            min = double.MaxValue;
            max = double.MinValue;

            // 70 samples are read from 250 samples before each session's midpoint; zero fill means
            // invalid data can pull the range toward 0.
            var sampleCount = 70; // covers two seconds @35Hz and almost a second (950ms) @ 75Hz

            // get samples from each session
            var samples = signal.Sessions.Items
                .Select(session => session.ReadSamples(Math.Max(0L, session.NumberOfSamples / 2 - 250), sampleCount, ReadOptions.ZeroFillInvalidData))
                .SelectMany(sessionSamples => sessionSamples);

            // get the minimum and maximum of all these samples
            foreach (var sample in samples)
            {
                if (sample < min) min = sample;
                if (sample > max) max = sample;
            }
        }

        /// <summary>
        /// Gets the source signal (a raw signal recorded from the subject).
        /// </summary>
        /// <remarks>
        /// Derived signals (such as filters) do have a source signal that must be followed in order
        /// finally get the source raw signal. The raw signals will return themselves.
        /// </remarks>
        public static ISignal GetSource(this ISignal signal)
        {
            if (signal is ISourceSignal)
            {
                // Follows the first source only, recursively, until a signal that is not a source
                // signal or has no sources.
                ISourceSignal derived = (ISourceSignal)signal;
                if (derived.Sources.Length == 0)
                    return signal;    // derived signal with no source?

                return derived.Sources[0].GetSource();
            }

            return signal;
        }

        public static void GetSampledMinMax(this ISignal signal, DateTime from, DateTime to, out double minimum, out double maximum)
        {
            var sessions = signal.Sessions.InPeriod(new Period(from, to));
            if (sessions.Length > 0)
            {
                var minimumList = new List<double>();
                var maximumList = new List<double>();

                foreach (var session in sessions)
                {
                    // 100 seconds in index position (independent of sampling rate)
                    var onehundredSecondsInIndexes = (long)(session.SamplingRate * 100);
                    // 10 seconds but it needs to have at least one index (for small sampling rates)
                    // Actually read 10 seconds interval and increments 100
                    var readIntervalInIndexes = Math.Max(1, (long)(session.SamplingRate * 10));

                    var fromIndex = session.DateToIndex(from);
                    var toIndex = session.DateToIndex(to);

                    for (long loopIndex = fromIndex; loopIndex < toIndex; loopIndex += onehundredSecondsInIndexes)
                    {
                        var intervalSamples = session.ReadSamples(loopIndex, readIntervalInIndexes, ReadOptions.None);

                        if (intervalSamples.Length > 0)
                        {
                            // The names are swapped: maxIntervalValue holds the window minimum and
                            // minIntervalValue the maximum, matching the lists they are added to.
                            double maxIntervalValue = double.MaxValue;
                            double minIntervalValue = double.MinValue;

                            if (signal.HasInvalidSamples)
                                foreach (var sample in intervalSamples.Where(sample => !double.IsNaN(sample)))
                                {
                                    maxIntervalValue = Math.Min(sample, maxIntervalValue);
                                    minIntervalValue = Math.Max(sample, minIntervalValue);
                                }
                            else
                                foreach (var sample in intervalSamples)
                                {
                                    maxIntervalValue = Math.Min(sample, maxIntervalValue);
                                    minIntervalValue = Math.Max(sample, minIntervalValue);
                                }

                            minimumList.Add(maxIntervalValue);
                            maximumList.Add(minIntervalValue);
                        }
                    }
                }
                // The 2nd and 98th percentiles of the window extremes are taken so that a few
                // spikes do not widen the scale; e.g. with 50 windows the indexes are 1 and 49.
                maximumList.Sort();
                minimumList.Sort();

                if (maximumList.Count > 0 && minimumList.Count > 0)
                {
                    maximum = maximumList[(int)(0.98 * maximumList.Count)];
                    minimum = minimumList[(int)(0.02 * minimumList.Count)];
                    return;
                }
            }
            // Falls back to -1..1 when no session overlaps or no window was read.
            minimum = -1;
            maximum = 1;
        }

        public static string GetDescription(this ISignal signal)
        {
            if (signal is IPersistsXML)
            {
                var output = new StringWriter();
                XmlWriter writer = new XmlTextWriter(output);

                ((IPersistsXML)signal).Save(writer);

                writer.Close();

                return output.ToString();
            }

            return string.Format("<RawSignal><Label>{0}</Label><Type>{1}</Type></RawSignal>", signal.Info.Label, signal.Info.Type);
        }

        /// <summary>
        /// Expands a signal periods. Note that the last session is expanded in the future; if expanded in the past it would then overlap
        /// with the other sessions.
        /// </summary>
        public static Periods ToExtendedPeriods(this ISignal signal, TimeSpan extension)
        {
            var extendedPeriods = new Periods();

            int i = 0;
            var sessions = signal.Sessions.Items;
            foreach (var session in sessions)
            {
                ++i;
                var period = new Period(session.StartTime, session.StopTime);
                var writableSignal = signal as IWritableSignal;

                // extend the active session if the signal is being recorded, otherwise
                // extend the last session.
                if (writableSignal != null && session == writableSignal.ActiveSession)
                    period = new Period(period.From, period.To + extension);
                else
                if (i == sessions.Length)
                    period = new Period(period.From, period.To + extension);

                extendedPeriods.Add(period);
            }

            return extendedPeriods;
        }

        public static Period[] ToExplicitPeriods(this ISignal signal)
        {
            return signal.Sessions.Items.Select(session => new Period(session.StartTime, session.StopTime)).ToArray();
        }

        public static void GetMinMax(this ISignal signal, DateTime from, DateTime to, out double minimum, out double maximum)
        {
            minimum = double.MaxValue;
            maximum = double.MinValue;

            var sessions = signal.Sessions.InPeriod(new Period(from, to));
            if (sessions.Length > 0)
            {
                // sweeps the samples
                foreach (var session in sessions)
                {
                    var fromIndex = session.DateToIndex(from);
                    var toIndex = session.DateToIndex(to);

                    // Count is inclusive of the To index; NaN samples are skipped. If every sample
                    // is NaN, min and max stay at MaxValue and MinValue.
                    foreach (var sample in session.ReadSamples(fromIndex, toIndex - fromIndex + 1, ReadOptions.None))
                        if (!double.IsNaN(sample))
                        {
                            maximum = Math.Max(maximum, sample);
                            minimum = Math.Min(minimum, sample);
                        }
                }
            }
            else
            {
                // NaN marks "no session in range" for callers such as GetPeakToPeakValue.
                minimum = double.NaN;
                maximum = double.NaN;
            }
        }

        public static double GetPeakToPeakValue(this ISignal signal, Marker marker, int maxNumberOfSamplesAllowed = int.MaxValue)
        {
            var result = double.NaN;
            if (signal == null || marker == null) return result;

            // signal is outside the marker period, return NaN
            var sessions = signal.Sessions.InPeriod(marker.Period);
            if (sessions.Length == 0) return result;

            // marker is too big compared with current sampling rate, return NaN
            if ((long)(marker.Period.Duration.TotalSeconds * sessions[0].SamplingRate) >= maxNumberOfSamplesAllowed)
                return result;

            double max, min;

            // this will look into a marker only session
            signal.GetMinMax(marker.Period.From, marker.Period.To.AddMilliseconds(10), out min, out max);
            if (!double.IsNaN(min)) result = Math.Abs(max - min);
            
            return result;
        }

        public static ISignal Find(this ISignal[] signals, ISignal signal)
        {
            ISignal result = null;
            if (signal == null) return result;

            return signals.FirstOrDefault(sheetSignal => SignalExtensions.CompareTo(sheetSignal, signal) == 0);
        }

        public static DateTime GetStartTime(this IEnumerable<ISignal> signals)
        {
            var startTime = DateTime.MaxValue;

            // Signals without samples are ignored; with none left, MaxValue is returned.
            foreach (var signal in signals.Where(signal => signal.NumberOfSamples != 0).Where(signal => signal.StartTime < startTime))
                startTime = signal.StartTime;

            return startTime;
        }

        public static DateTime GetStopTime(this IEnumerable<ISignal> signals)
        {
            var stopTime = DateTime.MinValue;

            // Signals without samples are ignored; with none left, MinValue is returned.
            foreach (var signal in signals.Where(signal => signal.NumberOfSamples != 0).Where(signal => signal.StopTime > stopTime))
                stopTime = signal.StopTime;

            return stopTime;
        }

        public static double[] ReadSamples(this ISignal signal, Period period)
        {
            return signal.ReadSamples(period.From, period.Duration);
        }

        public static double[] ReadSamples(this ISignal signal, DateTime from, TimeSpan duration)
        {
            // A negative duration yields an empty array; gaps between sessions stay zero in the
            // buffer.
            if (duration.TotalSeconds < 0) return new double[0];

            // The buffer size uses the signal's rate; e.g. 2 s at 128 Hz gives 256 samples.
            var numberOfSamples = (int)Math.Round(duration.TotalSeconds * signal.Info.SamplingRate);
            var sampleBuffer = new double[numberOfSamples];

            var sessions = signal.Sessions.FromTimeRange(from, from + duration, false);
            foreach (var session in sessions)
            {
                // get the app period the session covers
                var fromDate = session.StartTime >= from ? session.StartTime : from;
                var toDate = session.StopTime < from + duration ? session.StopTime : from + duration;
                var fromIndex = session.DateToIndex(fromDate);
                var partialCount = session.DateToIndex(toDate) - fromIndex;

                // read the samples from the session
                var samples = session.ReadSamples(fromIndex, partialCount, ReadOptions.ZeroFillInvalidData);

                // copy them to the global sample list
                var offset = (int)((fromDate - from).TotalSeconds * signal.Info.SamplingRate);
                Buffer.BlockCopy(samples, 0, sampleBuffer, offset * sizeof(double), Math.Min(samples.Length, sampleBuffer.Length - offset) * sizeof(double));
            }

            return sampleBuffer;
        }

        /// <summary>
        /// Reads all samples of the signal's only session; returns an empty array if the signal has not
        /// exactly one session. This is usually preferred when "bulk loading" samples.
        /// </summary>
        public static double[] ReadSingleSessionSamples(this ISignal signal)
        {
            if (signal.Sessions.Count != 1) return Array.Empty<double>();

            var session = signal.Sessions[0];
            // The size is derived from the duration and rounded; any shortfall from the read stays
            // zero.
            var numberOfSamples = (int)Math.Round(session.Duration.TotalSeconds * session.SamplingRate);
            var sampleBuffer = new double[numberOfSamples];

            var fromIndex = session.DateToIndex(session.StartTime);
            var partialCount = session.DateToIndex(session.StopTime) - fromIndex;

            // read the samples from the session
            var samples = session.ReadSamples(fromIndex, partialCount, ReadOptions.ZeroFillInvalidData);

            // copy them to the global sample list
            Buffer.BlockCopy(samples, 0, sampleBuffer, 0, Math.Min(samples.Length, sampleBuffer.Length) * sizeof(double));

            return sampleBuffer;
        }

        public static double[] ReadOnlineSamples(this ISignal signal, int sampleSize)
        {
            var sessionCount = signal.Sessions.Count;
            if (sessionCount == 0) return new double[0];

            var session = signal.Sessions.Items[sessionCount - 1];            
            var lastIndex = session.NumberOfSamples;            
            // Takes up to sampleSize of the newest samples from the last session only.
            var firstRealIndex = Math.Max(0, lastIndex - sampleSize);                     
            var realSampleSize = Math.Min(sampleSize, lastIndex - firstRealIndex);

            return session.ReadSamples(firstRealIndex, realSampleSize, ReadOptions.ZeroFillInvalidData);
        }

        public static bool CheckForTimeout(this ISignal signal, DateTime currentTime, TimeSpan timeoutDuration)
        {
            var lastSession = signal.Sessions.LastOrDefault();
            // A signal with no sessions always counts as timed out.
            if (lastSession == null)
                return true;

            return currentTime > lastSession.StopTime + timeoutDuration;
        }

        public static void WriteSamples(this IWritableSignal signal, double[] samples, DateTime timeStamp, TimeSpan newSessionInterval)
        {
            if (signal == null)
                return;
            if (signal.ActiveSession != null)

                if ((timeStamp - signal.StopTime).TotalSeconds < 60)
                {
                    timeStamp = signal.ActiveSession.UpdateTimeStamp(timeStamp);
                }
            TestAndCreateNewSession(signal, timeStamp, newSessionInterval);
            signal.ActiveSession.Write(samples);
        }
        public static void WriteSamples(this IWritableSignal signal, byte[] samples, DateTime timeStamp, TimeSpan newSessionInterval)
        {
            if (signal == null)
                return;

            if (signal.ActiveSession != null)
            {
                if ((timeStamp - signal.StopTime).TotalSeconds < 60)
                {
                    timeStamp = signal.ActiveSession.UpdateTimeStamp(timeStamp);
                }
            }
            TestAndCreateNewSession(signal, timeStamp, newSessionInterval);
            signal.ActiveSession.Write(samples);
        }

        private static void TestAndCreateNewSession(IWritableSignal signal, DateTime timeStamp, TimeSpan newSessionInterval)
        {
            if (signal.ActiveSession == null)
            {
                signal.CreateSession(timeStamp);
                _logger.DebugFormat("Creating new session for {0}, first session", signal.Info.Label);
            }
            else
            {
                var diff = timeStamp - signal.StopTime;
                // A gap strictly longer than newSessionInterval starts a new session; the first
                // write always creates one.
                if (diff > newSessionInterval)
                {
                    signal.CreateSession(timeStamp);
                    _logger.DebugFormat("Creating new session for {0}, diff {1}", signal.Info.Label, diff.TotalSeconds);
                }
            }
        }
    }
}
