using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Collections.Generic;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Internal algorithm for managing the collection of Signals to ensure they are all of a similar epoch duration.
    /// Also provides the basic algorithm for reading a data value at a given row index and column within the sheet.
    /// </summary>
    internal class SignalGridManager
    {
        #region Member Variables...
        /// <summary>
        /// All managed signals share one epoch duration, and the first epoch signal accepted sets
        /// it.
        /// </summary>
        private List<ISignal> _signals;
        private DateTime _startTimeCache;
        private TimeSpan _epochDuration;
        private TimeSpan _scoringEpochDuration;
        private Period _activePeriod;
        private Period _recordingPeriod;
        private DateTime _startTime;
        private DateTime _stopTime;
        private Periods _invalidPeriods;
        private bool _useEpochDuration = true;
        #endregion

        #region Construction and Destruction...

        /// <summary>
        /// Default constructor taking in the initial time range to use.
        /// </summary>
        /// <param name="activePeriod">Default range with which to display data</param>
        /// <param name="recordingPeriod">Recording recordingPeriod that the engine needs to be aware off</param>
        public SignalGridManager(Period activePeriod, Period recordingPeriod)
        {
            _signals = new List<ISignal>();
            _epochDuration = TimeSpan.Zero;
            _scoringEpochDuration = TimeSpan.Zero;
            // The epoch duration is still zero here, so the bounds copy the active period
            // unchanged.
            SetTimeRange(activePeriod, recordingPeriod);
        }

        /// <summary>
        /// Used to change the time range the data manager will be using.
        /// </summary>
        /// <param name="activePeriod">Range to switch to on the datasheet</param>
        /// <param name="recordingPeriod">Recording period</param>
        public void SetTimeRange(Period activePeriod, Period recordingPeriod)
        {
            _activePeriod = activePeriod;
            _recordingPeriod = recordingPeriod;
            // Once an epoch duration is known, the bounds are snapped down to epoch boundaries.
            if (_epochDuration.TotalSeconds > 0)
            {
                InitializeStartAndStopTimes();
            }
            else
            {
                _startTime = _activePeriod.From;
                _stopTime = _activePeriod.To;
            }
            // Row and time conversions read this cache, so it is refreshed whenever the bounds or
            // the signal set change.
            _startTimeCache = StartTime;
        }

        /// <summary>
        /// Computes the start and stop times (widened to epoch boundaries) given the recording recordingPeriod and active recordingPeriod.
        /// </summary>
        private void InitializeStartAndStopTimes()
        {
            if (_epochDuration.TotalSeconds > 0)
            {
                long excessTicks_from = 0;
                long excessTicks_to = 0;

                // The scoring epoch is used only when UseEpochDuration is off and a scoring
                // duration is set. With 30 s epochs, a From of 10:00:45 has 15 s excess and starts
                // at 10:00:30.
                if (!UseEpochDuration && _scoringEpochDuration.TotalSeconds > 0)
                {
                    excessTicks_from = (_activePeriod.From.Ticks % _scoringEpochDuration.Ticks);
                    excessTicks_to = (_activePeriod.To.Ticks % _scoringEpochDuration.Ticks);
                }
                else
                {
                    excessTicks_from = (_activePeriod.From.Ticks % _epochDuration.Ticks);
                    excessTicks_to = (_activePeriod.To.Ticks % _epochDuration.Ticks);
                }

                _startTime = _activePeriod.From.AddTicks(-excessTicks_from);
                // To is also rounded down, so a trailing partial epoch is dropped.
                _stopTime = _activePeriod.To.AddTicks(-excessTicks_to);
                _startTimeCache = StartTime;
            }
        }
        #endregion

        #region Methods...

        /// <summary>
        /// Adds a signal to be managed within this manager.
        /// Signals without an epoch duration, or with a different one, are not added.
        /// </summary>
        /// <param name="signal">Signal to manage.</param>
        public void Add(ISignal signal)
        {
            // only manage epoch signals
            if (signal is IEpochSignal)
            {
                var epochSignal = signal as IEpochSignal;
                // No epoch duration set, thus this signal will set the epoch duration.
                if (_epochDuration.TotalSeconds == 0)
                {
                    EpochDuration = epochSignal.EpochDuration;
                    _signals.Add(signal);
                }
                else if (epochSignal.EpochDuration == _epochDuration)
                    _signals.Add(signal);
                // StartTime depends on the managed signals, so the cache is refreshed after every
                // add.
                _startTimeCache = StartTime;
            }
        }

        /// <summary>
        /// Removes a signal to be managed within this manager.
        /// </summary>
        /// <param name="signal">Signal to manage.</param>
        public bool Remove(ISignal signal)
        {
            // Matching uses IsMatch rather than reference equality, and only the first match is
            // removed.
            ISignal sgn = _signals.Find(delegate (ISignal findSignal)
            {
                return signal.IsMatch(findSignal);
            });
            var ret = _signals.Remove(sgn);
            if (ret == true)
            {
                _startTimeCache = StartTime;
            }
            return ret;
        }

        #endregion

        #region Properties...
        /// <summary>
        /// Total number of signal's internal
        /// </summary>
        public int Count { get { return _signals.Count; } }

        /// <summary>
        /// Gets the earliest start time of the any of the signals managed by THIS instance.
        /// This can move depending on the number of signals managed.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                // Returns the earliest signal start, but never earlier than the snapped start
                // bound. With a bound of 10:00 and signals starting at 10:05 and 10:10, the result
                // is 10:05.
                if (_signals.Count == 0)
                    return _startTime;

                var start = _signals[0].StartTime;
                foreach (var s in _signals)
                {
                    if (start > s.StartTime)
                        start = s.StartTime;
                }
                if (start > _startTime)
                    return start;
                else
                    return _startTime;
            }
        }

        /// <summary>
        /// Gets the latest stop time of the any of the signals managed by THIS instance.
        /// This can move depending on the number of signals managed.
        /// </summary>
        public DateTime StopTime
        {
            // Returns the latest signal stop, capped at the snapped stop bound.
            get
            {
                if (_signals.Count == 0)
                    return _stopTime;

                var stop = _signals[0].StopTime;
                foreach (var s in _signals)
                {
                    if (stop < s.StopTime)
                        stop = s.StopTime;
                }
                if (stop < _stopTime)
                    return stop;
                else
                    return _stopTime;
            }
        }

        /// <summary>
        /// Indicates whether Signals managed by this instance are scored epochs
        /// </summary>
        public bool SynchronizeToScoringEpochs
        {
            // Only the first managed signal decides.
            get { return _signals.Count > 0 && _signals[0] is IEpochSignal && (_signals[0] as IEpochSignal).SynchronizeToScoring; }
        }

        /// <summary>
        /// Sets/Gets the epoch duration.
        /// </summary>
        public TimeSpan EpochDuration
        {
            get { return _epochDuration; }
            set
            {
                // Negative values are ignored. Zero is stored, but InitializeStartAndStopTimes
                // then does nothing and the earlier bounds stay.
                if (value.TotalSeconds >= 0)
                {
                    _epochDuration = value;
                    InitializeStartAndStopTimes();
                }
            }
        }

        /// <summary>
        /// Sets/Gets the scoring epoch duration.
        /// </summary>
        public TimeSpan ScoringEpochDuration
        {
            get { return _scoringEpochDuration; }
            set
            {
                if (value.TotalSeconds >= 0)
                {
                    _scoringEpochDuration = value;
                    InitializeStartAndStopTimes();
                }
            }
        }

        public bool UseEpochDuration
        {
            get { return _useEpochDuration; }
            set
            {
                // Bounds are recomputed only on an actual change.
                if (value != _useEpochDuration)
                {
                    _useEpochDuration = value;
                    InitializeStartAndStopTimes();
                }
            }
        }

        /// <summary>
        /// Gets the expected number of rows given the time range and epoch duration.
        /// </summary>
        public int RowCount
        {
            // Counts whole epochs and truncates the rest: one hour at 30 s gives 120 rows. A
            // non-positive span, or an epoch duration still zero, falls back to 100 rows.
            get
            {
                var t = StopTime - StartTime;
                if (t.TotalSeconds > 0 && EpochDuration.TotalSeconds > 0)
                    return (int)(t.TotalSeconds / EpochDuration.TotalSeconds);
                else
                    return 100;
            }
        }
        #endregion

        /// <summary>
        /// Determines if the signal is being managed at the moment.
        /// </summary>
        /// <param name="signal">Signal to compare of to the managed signals.</param>
        /// <returns>True if the signal is being managed already, false otherwise.</returns>
        public bool Contains(ISignal signal)
        {
            return (_signals.Find(delegate (ISignal findSignal)
            {
                return signal.IsMatch(findSignal);
            }) != null);
        }

        /// <summary>
        /// Retrieves the value for the given signal at the given row.
        /// </summary>
        /// <param name="signal">Signal to read from.</param>
        /// <param name="rowIdx">Row to read from.</param>
        public object GetValue(ISignal signal, int rowIdx)
        {
            // NaN is returned when there is no signal, no session covers the time, or the read
            // returns null. Several samples, or coherence data, come back as the array itself.
            double val = double.NaN;
            if (signal != null)
            {
                DateTime time = TimeFromRowIdx(rowIdx);
                ISession session = signal.Sessions.FromTime(time);
                if (session != null)
                {
                    long sampleIndex = session.DateToIndex(time);
                    double[] tmpVal = session.ReadSamples(sampleIndex, 1);
                    if (tmpVal != null)
                    {
                        if (tmpVal.Length == 1 && signal.Info.SourceType != SourceType.CoherenceData)
                        {
                            val = tmpVal[0];
                        }
                        else
                        {
                            return tmpVal;
                        }
                    }

                }
            }
            return val;
        }

        /// <summary>
        /// Returns the date time at the given row index.
        /// </summary>
        /// <param name="rowIdx">Row to retrieve a time for.</param>
        public DateTime TimeFromRowIdx(int rowIdx)
        {
            // Times are taken from the cached start, not the live StartTime. Row 4 at 30 s epochs
            // is the start plus 120 s.
            return _startTimeCache.AddSeconds(EpochDuration.TotalSeconds * rowIdx);
        }

        /// <summary>
        /// Returns the total seconds from the given row to the start of the sheet.
        /// </summary>
        /// <param name="rowIdx">Rox to get the seconds from.</param>
        /// <returns>Total seconds as a double.</returns>
        public double SecondsFromRowindex(int rowIdx)
        {
            // This equals EpochDuration times rowIdx seconds, rounded to the millisecond by
            // DateTime.AddSeconds.
            var span = _startTimeCache.AddSeconds(EpochDuration.TotalSeconds * rowIdx) - _startTimeCache;
            return span.TotalSeconds;
        }

        public int EpochNumberFromRowindex(int rowIdx)
        {
            // Counts scoring epochs from the recording start, rounded up: 95 s in at 30 s gives 4,
            // and exactly 90 s gives 3.
            return (int)(Math.Ceiling((TimeFromRowIdx(rowIdx) - _recordingPeriod.From).TotalSeconds / _scoringEpochDuration.TotalSeconds));
        }

        internal bool IsEmpty()
        {
            return _signals.Count == 0;
        }

        public void SetInvalidPeriods(Periods invalidPeriods)
        {
            _invalidPeriods = invalidPeriods;
        }

        /// <summary>
        /// With no invalid periods set, every row is valid. Otherwise the row's whole epoch span is
        /// checked for overlap.
        /// </summary>
        public bool IsValidRow(int rowIdx)
        {
            if (_invalidPeriods == null)
                return true;
            var timeAtRow = TimeFromRowIdx(rowIdx);
            var period = new Period(timeAtRow, EpochDuration);
            return !_invalidPeriods.Overlap(period);
        }
    }
}
