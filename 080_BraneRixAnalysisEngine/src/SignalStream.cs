/*
 * Presents one signal as a seekable stream of samples over a time window, split into analysis
 * ranges. The constructor gives every session with more than one sample a block of consecutive
 * absolute sample indexes, builds ranges from those sessions or from gap and artifact markers,
 * cuts them to the window and hands them to a RangeTracker that does all positioning. Callers see
 * relative positions inside the tracker's ranges. Reads turn these into absolute indexes and then
 * into offsets inside the current session, which ResolveSessions keeps in step whenever the
 * tracker moves. The filter methods swap the source signal and rebuild the session map.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.ScoringEngine.Core;
using Lorvitor;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.AnalysisEngine
{
    public class SignalStream : IStream
    {
        #region members
        private ISignal source;
        /// <summary>
        /// Keys are inclusive absolute index ranges, one per session with more than one sample,
        /// laid end to end in source order; rebuilt whenever the source signal is replaced.
        /// </summary>
        private SortedList<AnalysisRange, ISession> sessionMap;
        private ISession session;
        /// <summary>
        /// Session range holding the current position; Read subtracts its FirstIndex to get the
        /// offset inside the session.
        /// </summary>
        private AnalysisRange currentRange;
        private RangeTracker iterator;
        private double maxEpochDuration;
        private SessionConstraints sessionConstraints;
        /// <summary>
        /// Start of the requested window, used by PositionToTime when a session's first index lies
        /// outside the tracker's ranges.
        /// </summary>
        private DateTime earliestTime;

        /// <summary>
        /// NaN is the "not set" value; the cutoffs are kept so ApplyEcgArtifactFilter can build the
        /// same band filter again on the unfiltered source.
        /// </summary>
        private double lowCutoff = Double.NaN;
        private double highCutoff = Double.NaN;
        private ISignal unfilteredSource;
        private bool applyPowerlineFilter;
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters: BuildSessionMap must run before GenerateRanges, because the time-to-index
        /// lookups walk sessionMap, and ResolveSessions needs the tracker that GenerateRanges
        /// creates.
        /// </summary>
        internal SignalStream(ISignal signal, ISignal unfilteredSignal, double maxDuration, SessionConstraints constraints, DateTime earliest, DateTime latest, IFindResult artifacts = null, IFindResult gapMarkers = null)
        {
            source = signal;
            this.unfilteredSource = unfilteredSignal;
            session = null;
            sessionMap = null;
            currentRange = AnalysisRange.Empty;
            maxEpochDuration = maxDuration;
            sessionConstraints = constraints;
            earliestTime = earliest;
            artifacts = artifacts ?? new EventContainer();
            gapMarkers = gapMarkers ?? new EventContainer();

            // Sessions are clipped to the window from earliest to latest.
            Periods analysisSessions = signal.Sessions.ToPeriods();
            analysisSessions.AndWith(new Period(earliest, latest));

            //  Exclude very short sessions
            Periods sessions = new Periods();
            foreach (Period session in analysisSessions)
            {
                // A session is kept only if it lasts longer than two sample periods; at 256 Hz it
                // must exceed about 7.8 ms. Only the enclosing span of the kept sessions is used
                // below.
                if (session.Duration.TotalSeconds > 2.0 / signal.Info.SamplingRate)
                {
                    sessions.Add(session);
                }
            }

            BuildSessionMap();
            GenerateRanges(sessions.Enclosing.From, sessions.Enclosing.To, artifacts, gapMarkers);

            ResolveSessions();
        }

        /// <summary>
        /// Covers the whole signal and passes no unfiltered signal, so ApplyEcgArtifactFilter has
        /// no unfiltered source to use.
        /// </summary>
        public SignalStream(ISignal signal, double maxEpochDuration, SessionConstraints constraints)
            : this(signal, null, maxEpochDuration, constraints, signal.StartTime, signal.StopTime, new EventContainer(), new EventContainer()) { }
        #endregion

        #region public Properties
        public double MaxEpochDuration { get { return maxEpochDuration; } }

        public SessionConstraints NewSessionOn { get { return sessionConstraints; } }

        public SignalType SignalType { get { return source.Info.Type; } }

        public ISignal Source { get { return source; } }
        #endregion

        #region static members
        public static IStream FromSignal(ISignal signal, double maxDuration)
        {
            // Gap splitting is requested, but the gap marker set is empty, so the ranges come
            // straight from the sessions.
            return new SignalStream(signal, maxDuration, SessionConstraints.Gap);
        }

        public static IStream FromSignal(ISignal signal, double maxDuration, IFindResult artifacts)
        {
            // Artifact markers split the stream; each marked stretch is left out of the readable
            // ranges.
            return new SignalStream(signal, null, maxDuration, SessionConstraints.Gap | SessionConstraints.ArtifactStartStop, signal.StartTime, signal.StopTime, artifacts, new EventContainer());
        }
        #endregion

        #region IStream implementation

        public bool CanRead { get { return source != null; } }

        public bool CanSeek { get { return source != null; } }

        /// <summary>
        /// Follows the session resolved for the current position, so it can change as the stream
        /// moves into another session.
        /// </summary>
        public double SamplingRate { get { return session.SamplingRate; } }

        public long Position { get { return iterator.Position; } }

        public long Length { get { return iterator.Length; } }

        public SignalType Type { get { return source.Info.Type; } }

        public DateTime PositionToTime(long position)
        {
            KeyValuePair<AnalysisRange, ISession> range = GetSession(position);

            if (range.Value == null)
                throw new ArgumentException(Strings.PositionOutOfRange, "position");

            // Relative position of the session's first sample, or -1 when that sample lies outside
            // the tracker's ranges, for example when the window starts partway into the session.
            long startIndex = iterator.GetRelativePosition(range.Key.FirstIndex);

            if (startIndex == -1)
            {
                // The remainder aligns times to the session's sample grid: at 100 Hz with
                // earliestTime 0.025 s after the session start, 0.025 % 0.01 gives 0.005, so
                // position 10 maps to earliestTime + 0.1 − 0.005 s.
                double startAdjustment = 0;
                if (earliestTime > range.Value.StartTime)
                    startAdjustment = earliestTime.Subtract(range.Value.StartTime).TotalSeconds % (1 / range.Value.SamplingRate);
                return earliestTime.AddSeconds((double)position / range.Value.SamplingRate - startAdjustment);
            }
            else
            {
                // Samples since the session's first sample inside the ranges; with startIndex 500,
                // position 750 and 250 Hz this gives the session start plus 1 s.
                var lap = position - startIndex;
                var d = range.Value.StartTime;
                return d.AddSeconds(lap / range.Value.SamplingRate);
            }
        }

        public long TimeToPosition(DateTime time)
        {
            // A time in no session gives -1 here; CanSeekTo treats any negative result as
            // unreachable.
            long index = getSessionIndex(time);
            return iterator.GetRelativePosition(index);
        }

        /// <summary>
        /// Linear scan of the session map. The stop time is exclusive and the sample index is
        /// rounded down: at 200 Hz, a time 0.0126 s into a session starting at index 1000 gives
        /// 1000 + floor(2.52) = 1002. Times in no session return -1.
        /// </summary>
        private long getSessionIndex(DateTime time)
        {
            foreach (KeyValuePair<AnalysisRange, ISession> item in sessionMap)
            {
                if ((time >= item.Value.StartTime) && (time < item.Value.StopTime))
                {
                    TimeSpan position = time - item.Value.StartTime;
                    return item.Key.FirstIndex + (long)Math.Floor(position.TotalSeconds * item.Value.SamplingRate);
                }
            }

            return -1;
        }

        public Double[] Read()
        {
            // One epoch at the current session's rate, never fewer than one sample; a 30 s epoch
            // at 0.01 Hz gives floor(0.3) = 0, raised to 1.
            int itemSize = Math.Max(1,(int)Math.Floor(MaxEpochDuration * session.SamplingRate));
            return Read(itemSize);
        }

        public Double[] Read(int size)
        {
            if (size < 0)
                throw new ArgumentException(Strings.NegativeIndex, "size");

            if (size > 0)
            {
                // The tracker advances and returns the absolute indexes covered; subtracting
                // currentRange.FirstIndex turns them into an offset within the current session.
                AnalysisRange indexes = iterator.Seek(size);
                return session.ReadSamples(indexes.FirstIndex - currentRange.FirstIndex, indexes.Size);
            }
            else
                return new double[0];
        }

        public void Seek(DateTime time)
        {
            Seek(TimeToPosition(time));
        }

        public void Seek(long position)
        {
            iterator.SeekAbsolute(position);
            // Re-resolving after the jump makes the next Read use the session that holds the new
            // position.
            ResolveSessions();
        }

        public bool IsAtEnd { get { return Position >= Length; } }

        public void SkipToEnd()
        {
            iterator.SeekToEnd();
            ResolveSessions();
        }

        public event SessionStateEventHandler StartSession;

        public event SessionStateEventHandler EndSession;

        #endregion

        #region public methods

        //  Private Methods
        private KeyValuePair<AnalysisRange, ISession> GetSession(long position)
        {
            // Converts the caller's relative position to an absolute index; an index in no session
            // gives an empty range with a null session, which PositionToTime rejects.
            long index = iterator.GetAbsolutePosition(position);
            foreach (KeyValuePair<AnalysisRange, ISession> session in sessionMap)
            {
                if (session.Key.Contains(index))
                    return session;
            }

            return new KeyValuePair<AnalysisRange, ISession>(AnalysisRange.Empty, null);
        }

        private void ResolveSessions()
        {
            long index = iterator.GetAbsolutePosition(iterator.Position);

            // Searches only when the position has left the current range or no range has been set
            // yet (size 0). If no session holds the index, the previous session stays in use.
            if (!currentRange.Contains(index) || (currentRange.Size == 0))
            {
                //  Find session for current position
                foreach (KeyValuePair<AnalysisRange, ISession> session in sessionMap)
                {
                    if (session.Key.Contains(index))
                    {
                        currentRange = session.Key;
                        this.session = session.Value;
                    }
                }
            }
        }

        private void GenerateRanges(DateTime from, DateTime to, IFindResult artifacts, IFindResult gapMarkers)
        {
            // Handlers are attached before any ranges are added, so every range change the tracker
            // reports reaches them.
            iterator = new RangeTracker();
            iterator.NewRangeStarted += Iterator_NewRangeStarted;
            iterator.NewRangeStopped += Iterator_NewRangeStopped;

            //  Get starting ranges from sessions.
            List<AnalysisRange> ranges = createSessionMap(artifacts, gapMarkers);

            //  Intersect sessions with sub-group artifacts.
            ranges = AnalysisRange.And(sessionMap.Keys, ranges);

            // The window end is moved back one tick because session stop times are exclusive and
            // would otherwise map to -1.
            long start = getSessionIndex(from);
            long stop = getSessionIndex(to.AddTicks(-1));

            iterator.AddRanges(AnalysisRange.Cut(ranges, new AnalysisRange(start, stop)));
        }

        private void Iterator_NewRangeStopped(object sender, EventArgs e)
        {
            if (EndSession != null)
            {
                // Reports the relative position where the range ended, together with its time.
                var args = new StreamEventArgs(iterator.Position, PositionToTime(iterator.Position), source.Info.Type, this);
                EndSession.Invoke(this, args);
            }
        }

        private void Iterator_NewRangeStarted(object sender, EventArgs e)
        {
            if (StartSession != null)
            {
                var args = new StreamEventArgs(iterator.Position, PositionToTime(iterator.Position), source.Info.Type, this);
                StartSession.Invoke(this, args);
            }
            // Resolving after raising the event makes reads in the new range use that range's
            // session.
            ResolveSessions();
        }

        private void BuildSessionMap()
        {
            sessionMap = new SortedList<AnalysisRange, ISession>();
            long index = 0;

            // Sessions with zero or one sample get no indexes: sessions of 1000, 1 and 500 samples
            // map to [0,999] and [1000,1499].
            foreach (ISession session in source.Sessions.Items)
            {
                if (session.NumberOfSamples > 1)
                {
                    sessionMap.Add(new AnalysisRange(index, index + session.NumberOfSamples - 1), session);
                    index += session.NumberOfSamples;
                }
            }
        }

        private List<AnalysisRange> createSessionMap(IFindResult artifacts, IFindResult gapMarkers)
        {
            List<AnalysisRange> ranges = new List<AnalysisRange>();

            if (NewSessionOn.HasFlag(SessionConstraints.Gap)) createStartStopSessions(gapMarkers, ranges);
            if (NewSessionOn.HasFlag(SessionConstraints.ArtifactStartStop)) createStartStopSessions(artifacts, ranges);

            if (ranges.Count > 0)
            {
                // Marked stretches are merged, then inverted over the whole sample span, so the
                // result is the unmarked stretches between markers; without markers, the session
                // ranges are used as they are.
                ranges = AnalysisRange.Or(ranges);
                return AnalysisRange.Invert(ranges, 0, source.NumberOfSamples - 1);
            }
            else
            {
                ranges.AddRange(sessionMap.Keys);
                return ranges;
            }
        }

        private void createStartStopSessions(IFindResult artifacts, List<AnalysisRange> ranges)
        {
            foreach (Marker artifact in artifacts.ToMarkers())
            {
                // Marker ends are mapped to absolute indexes; the range begins one index before
                // the start's index.
                long from = getSessionIndex(artifact.Period.From);
                long to = getSessionIndex(artifact.Period.To);
                // A marker ending on a session's stop time (exclusive) or past the recording ends
                // at the sample before.
                if (to < 0)
                    to = getSessionIndex(artifact.Period.To.AddTicks(-1));
                if (to < 0 && artifact.Period.To >= source.StopTime)
                    to = source.NumberOfSamples - 1;
                // The marker range either joins the ranges it overlaps or is added alone.
                mergeOverlapping(new AnalysisRange(from - 1, to), ranges);
            }
        }

        /// <summary>
        /// Widens newRange to cover every range it overlaps, removes those ranges and adds the
        /// widened one: new [10,20] with existing [5,12] and [18,25] becomes [5,25]. Ranges that
        /// only overlap each other, not newRange, are left alone.
        /// </summary>
        private void mergeOverlapping(AnalysisRange newRange, List<AnalysisRange> ranges)
        {
            List<AnalysisRange> overlapping = new List<AnalysisRange>();
            long first = newRange.FirstIndex;
            long last = newRange.LastIndex;
            foreach (AnalysisRange range in ranges)
            {
                if (range.Overlaps(newRange))
                {
                    overlapping.Add(range);
                    first = Math.Min(range.FirstIndex, first);
                    last = Math.Max(range.LastIndex, last);
                }
            }

            foreach (AnalysisRange range in overlapping)
                ranges.Remove(range);

            ranges.Add(new AnalysisRange(first, last));
        }

        public Boolean CanSeekTo(DateTime currentStartTime)
        {
            // True only when the time falls inside a session and the tracker maps it to a
            // non-negative position.
            return TimeToPosition(currentStartTime) >= 0;
        }

        public void ApplyButterworthFilter(double? low, double? high, bool applyPowerlineFilter)
        {
            // Null cutoffs are stored as NaN; the settings are kept for ApplyEcgArtifactFilter.
            this.lowCutoff = low ?? double.NaN;
            this.highCutoff = high ?? double.NaN;
            this.applyPowerlineFilter = applyPowerlineFilter;

            ISignal filtered;
            try
            {
                filtered= new SignalDisplayFilter(source, lowCutoff, highCutoff, applyPowerlineFilter, false, false, false);
                // A filtered signal without sessions leaves the stream on its current source.
                if (filtered.Sessions.Count == 0) return;
                source = filtered;

                BuildSessionMap();
                // Clearing currentRange makes ResolveSessions search the new session map; the
                // tracker's ranges and position are kept.
                currentRange = AnalysisRange.Empty;
                ResolveSessions();
            }
            catch { }
                
        }

        public void ApplyEcgArtifactFilter()
        {
            SignalDisplayFilter filtered;
            try
            {
                // The band filter is built on the unfiltered source with the cutoffs from the last
                // ApplyButterworthFilter call, or the NaN defaults if it was never called, and is
                // combined with the current source by the adaptive filter.
                filtered = new SignalDisplayFilter(unfilteredSource, lowCutoff, highCutoff, applyPowerlineFilter, false, false, false);
                EcgAdaptiveFilterSignal adaptiveFiltered = new EcgAdaptiveFilterSignal(source, filtered);
                if (adaptiveFiltered.Sessions.Count == 0) return;
                source = adaptiveFiltered;

                BuildSessionMap();
                currentRange = AnalysisRange.Empty;
                ResolveSessions();
            }
            catch { }
        }
        #endregion
    }
}
