using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This module brings the loose and newly minted signal api functions into a common library.
    /// </summary>
    public static class  SignalExtensions
    {
        /// <summary>
        /// Determines whether the specified <see cref="ISignal"/> has filter.
        /// </summary>
        /// <param name="signal">The <see cref="ISignal"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="ISignal"/> has filter; otherwise, <c>false</c>.</returns>
        public static bool HasFilter(this ISignal signal)
        {
            if (signal is IDerivedSignal)
            {
                IDerivedSignal derived = (IDerivedSignal)signal;  
                // Only derived signals whose ID equals one of the two fixed IDs count as filters;
                // every other signal returns false.
                string cName = derived.GetSignalID();
                if (cName == ab.gx(465150141) || cName == ab.gx(465150109))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified signal is a derived signal.
        /// </summary>
        /// <param name="signal">The <see cref="ISignal"/> to check.</param>
        /// <returns><c>true</c> if the specified signal is derived signal; otherwise, <c>false</c>.</returns>
        public static bool IsDerivedSignal(this ISignal signal)
        {
            if (signal is IDerivedSignal)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the XML description.
        /// </summary>
        /// <param name="signal">The signal.</param>
        public static string GetXMLDescription(this BraneRix.ComponentModel.ISignal signal)
        {

            IPersistsXML ips = signal as IPersistsXML;
            if (ips != null)
            {
                // The XML is written into a string buffer and read back as text; closing the
                // writer first flushes it.
                TextWriter str = new StringWriter();
                XmlWriter writer = new XmlTextWriter(str);
                ips.Save(writer);
                writer.Close();
                return str.ToString();
            }
            else
                return string.Format(ab.gx(465150151), signal.Label, signal.Type);
        }

        /// <summary>
        /// Finds the epochs within a period whose samples satisfy all conditions and which satisfy all epoch conditions.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="period">The period.</param>
        /// <param name="conditions">The conditions.</param>
        /// <param name="epochConditions">The epoch conditions.</param>
        public static IEnumerable<IEpoch> AsEpochsIn(this ISignal signal, Period period, IEnumerable<Func<double, bool>> conditions, IEnumerable<Func<IEpoch, bool>> epochConditions)
        {
            EpochCursor epoch;
            // Each session is scanned on its own, so an epoch never reaches across a session
            // boundary.
            ISession[] sessions = signal.Sessions.InPeriod(period);
            List<IEpoch> matchingEpochs = new List<IEpoch>();
            foreach (ISession session in sessions)
            {
                // Indices before the session start are clamped to zero so a period that starts
                // early still reads from the first sample.
                epoch = new EpochCursor(Math.Max(0L, session.DateToIndex(period.From)));
                // This is used as a count of samples to read, capped at the samples remaining in the session.
                long last = Math.Min(session.NumberOfSamples - epoch.StartIndex, session.DateToIndex(period.To) + 1 - epoch.StartIndex);
                double[] samples = session.ReadSamples(epoch.StartIndex, last, ReadOptions.None);

                foreach (double d in samples)
                {
                    double value = d;

                    bool satisfied = true;
                    foreach (Func<double, bool> condition in conditions)
                    {
                        satisfied = condition(value);
                        if (!satisfied)
                            break;
                    }
                    // A failing sample closes the current run. The run is kept only if complies
                    // accepts it, which needs at least two values.
                    if (!satisfied)
                    {
                        if (complies(epoch.Current, epochConditions))
                        {
                            UpdateEpochPeriod(epoch, session);
                            matchingEpochs.Add(epoch.Current);
                            // The next cursor starts just past the failing sample: a run of 5 that
                            // starts at index 10 ends with a failure at 15, so the next starts at
                            // 16.
                            epoch = new EpochCursor(epoch.StartIndex + epoch.Current.Count + 1);
                        }
                        else if (epoch.Current.Count == 0)
                        {
                            // When there is no open run, the start moves forward one sample so it
                            // stays at the index of the next value read.
                            epoch.StartIndex = epoch.StartIndex + 1;
                        }
                        else
                        {
                            epoch = new EpochCursor(epoch.StartIndex + epoch.Current.Count + 1);
                        }
                    }
                    else
                        epoch.Current.AddValue(value);
                }
                // A run still open at the end of the samples is checked and kept in the same way.
                if (complies(epoch.Current, epochConditions))
                {

                    UpdateEpochPeriod(epoch, session);
                    matchingEpochs.Add(epoch.Current);
                }
            }
            return matchingEpochs;
        }

        static void UpdateEpochPeriod(EpochCursor epoch, ISession session)
        {
            DateTime startDate = session.IndexToDate(epoch.StartIndex);
            // The stop date is the index just past the last value, so the period covers the whole
            // of the final sample.
            DateTime stopDate = session.IndexToDate(epoch.StartIndex + epoch.Current.Count);
            epoch.Current.Period = new Period(startDate, stopDate);
        }

        static bool complies(IEpoch epoch, IEnumerable<Func<IEpoch, bool>> epochConditions)
        {
            // Epochs with zero or one sample are always rejected, whatever the conditions are.
            return epoch.Count > 1 && epochConditions.All(epochcondition => epochcondition(epoch));
        }
        /// <summary>
        /// Finds the periods.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="condition">The condition.</param>
        public static Periods FindPeriods(this ISignal signal, Func<double, bool> condition)
        {
            return signal.FindPeriodsIn(Period.Any, condition);
        }

        /// <summary>
        /// Finds the periods in.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="period">The period.</param>
        /// <param name="conditions">The conditions.</param>
        public static Periods FindPeriodsIn(this BraneRix.ComponentModel.ISignal signal, Period period, IEnumerable<Func<IEpoch, bool>> conditions)
        {
            Periods returnValue = new Periods();

            ISession[] sessionsInPeriod = signal.Sessions.InPeriod(period);
            foreach (ISession session in sessionsInPeriod)
            {

                // The whole session is reduced to one epoch over the period, and all conditions
                // are tested against it.
                IEpoch epoch = session.Compress(period);
                bool satisfied = true;
                foreach (Func<IEpoch, bool> condition in conditions)
                {
                    satisfied = condition(epoch);
                    if (!satisfied)
                        break;
                }
                if (satisfied)
                {
                    // The requested period is added once for each session that passes, not the
                    // part of the session that overlaps it.
                    returnValue.Add(period);
                }

            }
            return returnValue;

        }
        /// <summary>
        /// Finds the periods in.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="periods">The periods.</param>
        /// <param name="conditions">The conditions.</param>
        public static Periods FindPeriodsIn(this ISignal signal, Periods periods, IEnumerable<Func<IEpoch, bool>> conditions)
        {
            // With an empty periods collection this returns null, not an empty Periods.
            Periods returnValue = null;
            foreach (Period period in periods)
            {

                Periods subPeriods = signal.FindPeriodsIn(period, conditions);
                if (returnValue == null)
                    returnValue = subPeriods;
                else
                    returnValue.Add(subPeriods);
            }
            return returnValue;
        }
        /// <summary>
        /// Finds the periods in.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="periods">The periods.</param>
        /// <param name="conditions">The conditions.</param>
        public static Periods FindPeriodsIn(this ISignal signal, Periods periods, IEnumerable<Func<double, bool>> conditions)
        {
            // Every condition is searched separately and the results are combined with AndWith, so
            // a period survives only if it meets all conditions; an empty list of conditions gives
            // null.
            Periods returnValue = null;
            foreach (Func<double, bool> condition in conditions)
            {
                if (returnValue == null)
                    returnValue = signal.FindPeriodsIn(periods, condition);
                else
                    returnValue.AndWith(signal.FindPeriodsIn(periods, condition));
            }
            return returnValue;

        }
        /// <summary>
        /// Finds the periods in.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="periods">The periods.</param>
        /// <param name="condition">The condition.</param>
        public static Periods FindPeriodsIn(this BraneRix.ComponentModel.ISignal signal, Periods periods, Func<double, bool> condition)
        {
            Periods returnValue = new Periods();

            foreach (Period period in periods)
            {
                returnValue.Add(signal.FindPeriodsIn(period, condition));
            }
            return returnValue;
        }

        /// <summary>
        /// Finds the periods in.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="period">The period.</param>
        /// <param name="condition">The condition.</param>
        public static Periods FindPeriodsIn(this BraneRix.ComponentModel.ISignal signal, Period period, Func<double, bool> condition)
        {
            Periods returnValue = new Periods();
            // Every session is asked, not only the sessions that overlap the period; limiting the
            // search to the period is left to the session.
            foreach (ISession session in signal.Sessions.Items)
            {

                returnValue.Add(session.FindPeriodsIn(period, condition));

            }
            return returnValue;
        }

        /// <summary>
        /// Determines whether the specified detail strings is match.  Maps an alias reference.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="other">The other.</param>
        public static bool IsMatch(this ISignal src, ISignal other)
        {
            // A null on either side never matches.
            if (src == null || other == null)
                return false;
            bool rv = src.Type.IsMatch(other.Type);
            if (rv)
            {
                // Labels are compared ignoring case with the current culture. Two derived signals
                // must also share their signal ID and have equal Properties.
                rv = string.Compare(src.Label, other.Label, StringComparison.CurrentCultureIgnoreCase) == 0;
                if (rv && (src is IDerivedSignal) && (other is IDerivedSignal))
                {
                    if (((IDerivedSignal)src).GetSignalID() != ((IDerivedSignal)other).GetSignalID())
                    {
                        rv = false;
                    }
                    else
                        rv = (((IDerivedSignal)src).Properties.Equals(((IDerivedSignal)other).Properties));

                }

            }
            return rv;
        }
        /// <summary>
        /// Compares to.  If the source and other are derived signals, compares the properties.  If they are not, compares the types.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="other">The other.</param>
        public static int CompareTo(this ISignal src, ISignal other)
        {
            // A null argument gives -1 whichever side is null, so this order is not symmetric for
            // nulls.
            if (src == null || other == null)
                return -1;
            int rv = src.Type.CompareTo(other.Type);
            if (rv == 0)
            {
                rv = string.Compare(src.Label, other.Label, StringComparison.CurrentCultureIgnoreCase);
                if (rv == 0 && (src is IDerivedSignal) && (other is IDerivedSignal))
                {
                    if (((IDerivedSignal)src).GetSignalID() != ((IDerivedSignal)other).GetSignalID())
                    {
                        // Derived signals that differ only in ID or Properties always give -1,
                        // never 1, so the result cannot be used as a consistent sort order.
                        rv = -1;
                    }
                    else
                        rv = (((IDerivedSignal)src).Properties.Equals(((IDerivedSignal)other).Properties)) ? 0 : -1;

                }

            }
            return rv;
        }

        /// <summary>
        /// Gets the missing periods.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="enclosing">The enclosing.</param>
        public static Periods GetEmptyPeriodsWithin(this BraneRix.ComponentModel.ISignal signal, Period enclosing)
        {
            // The gaps are the parts of the enclosing period that no session covers.
            return signal.Sessions.ToPeriods().Inverted(enclosing);
        }

        /// <summary>
        /// Estimates the minimum and maximum values from samples in the middle of each session.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="from">The from.</param>
        /// <param name="to">To.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public static void GetEstimatedMinMax(this ISignal signal, DateTime from, DateTime to, out double min, out double max)
        {
            // If no samples are read, min stays at double.MaxValue and max stays at
            // double.MinValue.
            min = double.MaxValue;
            max = double.MinValue;

            double value;
            var samples = signal.Sessions.Items
                .Select(session => session.ReadSamples(Math.Max(0L, session.NumberOfSamples / 2 - 250), Math.Min(500L, session.NumberOfSamples), ReadOptions.None));
            foreach (double _val in samples.SelectMany(samplex => samplex))
            {
                value = _val;
                if (value < min)
                    min = value;
                if (value > max)
                    max = value;
            }
            return;
        }

        /// <summary>
        /// Resolves a derived signal to its parent sources.  If it has more than one parent,
        /// the first parent is used.
        /// </summary>
        /// <param name="signal">The signal.</param>
        public static ISignal GetSource(this ISignal signal)
        {
            if (signal is ISourceSignal)
            {
                ISourceSignal src = signal as ISourceSignal;
                // A source signal with no sources resolves to itself; otherwise the first source
                // is followed recursively until a signal with no sources is reached.
                if (src.Sources.Length <= 0)
                {
                    return signal;
                }
                return GetSource(src.Sources[0]);
            }
            return signal;
        }

        /// <summary>
        /// Calculates a minimum and a maximum using a simple scheme to account for outliers.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="from">The from.</param>
        /// <param name="to">To.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public static void GetSampledMinMax(this ISignal signal, DateTime from, DateTime to, out double minimum, out double maximum)
        {
            List<double> maxs, mins;
            ISession[] sessions = signal.Sessions.InPeriod(new Period(from, to));
            if (sessions.Length > 0)
            {
                long sampleCount;

                maxs = new List<double>();
                mins = new List<double>();
                double min;
                double max, val;
                long ii;
                double[] data;
                foreach (ISession session in sessions)
                {
                    // Blocks of 10 seconds of samples are read once every 100 seconds: at 50 Hz
                    // that is 500 samples every 5000.
                    sampleCount = (long)(session.SamplingRate * 100);
                    // At least one sample is read even when the sampling rate is below 0.1 Hz.
                    long last = Math.Max(1, (long)(session.SamplingRate * 10));

                    long start, stop;

                    start = session.DateToIndex(from);
                    stop = session.DateToIndex(to);
                    for (ii = start; ii < stop; ii += sampleCount)
                    {
                        data = session.ReadSamples(ii, last, ReadOptions.None);
                        if (data.Length > 0)
                        {
                            min = double.MaxValue;
                            max = double.MinValue;

                            // NaN samples are skipped only when the signal reports invalid
                            // samples; an all-NaN block then adds MaxValue and MinValue to the
                            // lists.
                            if (signal.HasInvalidSamples)
                            {
                                foreach (double v in from double sample in data
                                                     where !Double.IsNaN(sample)
                                                     select sample)

                                {
                                    val = v;
                                    min = Math.Min(val, min);
                                    max = Math.Max(val, max);
                                }
                            }
                            else
                            {

                                foreach (double v in data)
                                {
                                    val = v;
                                    min = Math.Min(val, min);
                                    max = Math.Max(val, max);
                                }
                            }

                            mins.Add(min);
                            maxs.Add(max);
                        }
                    }
                }
                maxs.Sort();
                mins.Sort();
                if (maxs.Count > 0 && mins.Count > 0)
                {
                    // Taking the 98th and 2nd percentile of the block extremes drops outliers:
                    // with 50 blocks the indices are 49 and 1.
                    maximum = maxs[(int)(0.98 * maxs.Count)];
                    minimum = mins[(int)(0.02 * mins.Count)];

                    return;
                }
            }

            // The range -1 to 1 is returned when no session overlaps the period or no block could
            // be read.
            minimum = -1;
            maximum = 1;
        }

        /// <summary>
        /// Provides access to an XML-based signal description.
        /// </summary>
        public static string GetDescription(this ISignal signal)
        {
            IPersistsXML ips = signal as IPersistsXML;
            if (ips != null)
            {
                TextWriter str = new StringWriter();
                XmlWriter writer = new XmlTextWriter(str);
                ips.Save(writer);
                writer.Close();
                return str.ToString();
            }
            else
                return string.Format(ab.gx(465150151), signal.Label, signal.Type);
        }

        /// <summary>
        /// Creates a collection of Periods based upon the Session types in this collection.
        /// The session endPoints are used to create Periods.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="extension">An extension to attach to each period of a session without samples.</param>
        public static Periods ToExtendedPeriods(this ISignal signal, TimeSpan extension)
        {
            Period period;
            Periods returnValue = new Periods();

            foreach (ISession sess in signal.Sessions.Items)
            {

                period = new Period(sess.StartTime, sess.StopTime);
                if (sess.NumberOfSamples == 0)
                {
                    // A session with no samples still gets a period, of the given extension length
                    // from its start.
                    period = new Period(period.From, period.From + extension);
                }
                returnValue.Add(period);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the period of each session of the signal.
        /// </summary>
        public static Period[] ToExplicitPeriods(this ISignal signal)
        {
            ISession[] sessns = signal.Sessions.Items;
            return sessns.Select(GetPeriod).ToArray();
        }

        static Period GetPeriod(ISession s)
        {
            return new Period(s.StartTime, s.StopTime);
        }

        /// <summary>
        /// Gets the minimum and maximum values.
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">To.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        public static void GetMinMax(this ISignal signal, DateTime from, DateTime to, out double minimum, out double maximum)
        {
            minimum = double.MaxValue;
            maximum = double.MinValue;
            double val;
            ISession[] sessions = signal.Sessions.InPeriod(new Period(from, to));
            if (sessions.Length > 0)
            {
                long start;

                foreach (ISession session in sessions)
                {
                    start = session.DateToIndex(from);
                    long stop = session.DateToIndex(to);
                    // Both end indices are included, so the count is stop - start + 1.
                    double[] data = session.ReadSamples(start, stop - start + 1, ReadOptions.None);
                    foreach (double value in data)
                    {
                        val = value;

                        // NaN samples are skipped. If every sample is NaN, the results stay at
                        // MaxValue and MinValue rather than NaN.
                        if (!Double.IsNaN(val))
                        {
                            maximum = Math.Max(maximum, val);
                            minimum = Math.Min(minimum, val);
                        }
                    }
                }
            }
            else
            {
                // NaN marks the case where no session overlaps the period, which callers test with
                // IsNaN.
                minimum = double.NaN;
                maximum = double.NaN;
            }
        }

        /// <summary>
        /// Calculates the bound peak to peak amplitude based upon the period provided.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="marker">The <see cref="Marker"/> bounding the period.</param>
        /// <param name="maxNumberOfSamplesAllowed">The maximum number of samples allowed to trigger a data load.</param>
        /// <returns>A double value representing the difference between minimum and maximum sample.</returns>
        public static double GetPeakToPeakValue(this ISignal signal,
            Marker marker,
            int maxNumberOfSamplesAllowed)
        {
            double calculatedPeak = double.NaN;

            // Confirm we have values
            if ((signal == null) || (marker == null))
            {
                return calculatedPeak;
            }

            // Get the sessions that fit in the marked period
            ISession[] sessions = signal.Sessions.InPeriod(marker.Period);

            // Make sure there are sessions in the period
            if (sessions.Length <= 0)
            {
                return calculatedPeak;
            }
            
            // Calculate the number of samples in the session to determine what it would take to load it into memory/
            long numberOfSamples = (long)(marker.Period.Duration.TotalSeconds * sessions[0].SamplingRate);

            // If above threshold of samples already in memory
            if (numberOfSamples >= maxNumberOfSamplesAllowed)
            {
                return calculatedPeak;
            }

            // Calculate the max/mins to get the overall pk-pk values for the period in the signals
            double min = Double.NaN;
            double max = Double.NaN;
            // The end is widened by 10 ms, so a sample that falls just at the marker end is
            // included.
            signal.GetMinMax(marker.Period.From, marker.Period.To.AddMilliseconds(10), out min, out max);
            // Only the case with no sessions gives NaN here. An all-NaN read leaves MaxValue and
            // MinValue, and the result is then Infinity.
            if (!double.IsNaN(min))
            {
                // Calculate the peak to peak number.
                calculatedPeak = Math.Abs(max - min);
            }

            // Return our peak to peak value
            return calculatedPeak;
        }

        /// <summary>
        /// Finds a signal in an array with a matching type and label.
        /// </summary>
        /// <param name="signals">A collection of signals.</param>
        /// <param name="signal">A signal to search for.</param>
        public static ISignal Find(this ISignal[] signals, ISignal signal)
        {
            ISignal found = null;
            if (signal == null)
                return found;
            return signals.FirstOrDefault(s => s != null && s.IsMatch(signal));
        }

        /// <summary>
        /// A function that determines the minimum time span referencing any signal in the collection.
        /// </summary>
        /// <param name="signals">The collection of signals.</param>
        public static DateTime GetStartTime(this IEnumerable<ISignal> signals)
        {
            DateTime startTime = DateTime.MaxValue;
            
            // Signals with no samples are ignored; if none has samples the result is
            // DateTime.MaxValue.
            foreach (ISignal signal in signals.Where(s => s.NumberOfSamples != 0)
                                              .Where(s => s.StartTime < startTime))
            {
                startTime = signal.StartTime;
            }
            
            return startTime;
        }

        /// <summary>
        /// A function that determines the maximum time span referencing any signal in the collection.
        /// </summary>
        /// <param name="signals">The collection of signals.</param>
        public static DateTime GetStopTime(this IEnumerable<ISignal> signals)
        {
            DateTime stopTime = DateTime.MinValue;

            // Signals with no samples are ignored; if none has samples the result is
            // DateTime.MinValue.
            foreach (ISignal signal in signals.Where(s => s.NumberOfSamples != 0)
                                              .Where(s => s.StopTime > stopTime))
            {
                stopTime = signal.StopTime;
            }

            return stopTime;
        }


        /// <summary>
        /// Reads the samples.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="period">The period.</param>
        /// <example>let myData = signal.ReadSamples(new Period(from, to));</example>
        public static double[] ReadSamples(this ISignal signal, Period period)
        {
            return signal.ReadSamples(period.From, period.Duration);
        }

        /// <summary>
        /// Reads the samples.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="from">From.</param>
        /// <param name="duration">The duration.</param>
        /// <example>let myData = signal.ReadSamples(from, to);</example>
        public static double[] ReadSamples(this ISignal signal, DateTime from, TimeSpan duration)
        {
            // A negative duration gives an empty array; any gap between sessions is left as zeros
            // in the output.
            if (duration.TotalSeconds < 0)
                return new double[0];
            // Output length is the rounded duration times the rate: 2.5 s at 100 Hz gives 250
            // samples.
            double[] exportSamples = new double[(int)Math.Round(duration.TotalSeconds * signal.SamplingRate)];
            ISession[] sessions;
            DateTime filledStart;
            DateTime endOfData;
            long fstStart, fstEnd;
            long numSamples;
            double[] sessionSamples;

            sessions = signal.Sessions.FromTimeRange(from, from + duration, false);
            foreach (ISession session in sessions)
            {

                filledStart = session.StartTime >= from ? session.StartTime : from;
                endOfData = session.StopTime < (from + duration) ? session.StopTime : (from + duration);

                fstStart = session.DateToIndex(filledStart);
                fstEnd = session.DateToIndex(endOfData);
                numSamples = fstEnd - fstStart;
                sessionSamples = session.ReadSamples(fstStart, numSamples, ReadOptions.ZeroFillInvalidData);
                // Offset of this session's data in the output, truncated: 1.237 s at 100 Hz gives
                // 123.
                int startIndex = (int)((filledStart - from).TotalSeconds * signal.SamplingRate);

                // BlockCopy counts bytes, so the indices are scaled by 8, the size of a double.
                Buffer.BlockCopy(sessionSamples, 0, exportSamples, startIndex * 8, sessionSamples.Length * 8);

            }
            return exportSamples;
        }

        /// <summary>
        /// Reads the most recent samples of the latest session.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="sampleSize">The number of samples to read.</param>
        public static double[] ReadOnlineSamples(this ISignal signal, int sampleSize)
        {
            int nSessions = signal.Sessions.Count;
            if (nSessions == 0)
                return new double[0];

            ISession latestSession = signal.Sessions.Items[nSessions - 1];
            long nAllSamples = latestSession.NumberOfSamples;
            // When the session holds fewer samples than asked for, everything it has is returned
            // starting at index 0.
            long startIndex = Math.Max(0, nAllSamples - sampleSize);
            long readSize = Math.Min(sampleSize, nAllSamples - startIndex);
            return latestSession.ReadSamples(startIndex, readSize, ReadOptions.ZeroFillInvalidData);
        }

        /// <summary>
        /// Holds an epoch being built together with the session index of its first sample.
        /// </summary>
        private sealed class EpochCursor
        {
            private Epoch current;
            private long startIndex;

            public EpochCursor(long startIndex)
            {
                StartIndex = startIndex;
                Current = new Epoch();
            }

            public Epoch Current
            {
                get
                {
                    return current;
                }
                set
                {
                    current = value;
                }
            }

            public long StartIndex
            {
                get
                {
                    return startIndex;
                }
                set
                {
                    startIndex = value;
                }
            }
        }

    }
}
