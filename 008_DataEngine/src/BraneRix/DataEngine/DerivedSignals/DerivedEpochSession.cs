/*
 * Wraps a source session and presents it as one value per epoch, so SamplingRate is 1 / epoch
 * seconds and index n means the n-th epoch. CalcStartTimeOffset moves the start forward to the
 * next epoch boundary, or scoring-epoch boundary, counted in absolute ticks. It also records how
 * many source samples that move skips, and every setter reruns it. Subclasses implement
 * ReadSamples, and ReadEpochSamples turns an epoch index into a block of source samples for them.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Summary description for DerivedEpochSession.
    /// </summary>
    public abstract class DerivedEpochSession : ISession
    {
        protected ISession _session;
        protected TimeSpan _epochSize;

        protected DateTime _startTime;
        /// <summary>
        /// Source samples per epoch, which may be fractional. 256 Hz with 30-second epochs gives
        /// 7680.
        /// </summary>
        double _samplesPerEpoch;
        /// <summary>
        /// The number of source samples skipped between the source start and the aligned start.
        /// </summary>
        double _sampleOffset;
        bool _syncEpoch = true;
        bool _hasInvalidValues;

        bool _syncWithScoringEpoch = false;
        private TimeSpan _scoringEpochSize = TimeSpan.FromSeconds(BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration);

        protected DerivedEpochSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
        {
            // A null source session throws an ArgumentNullException.
            if (session == null)
                throw new ArgumentNullException(ResourceStrings.LocalizedString12());
            _hasInvalidValues = hasInvalidValues;

            _session = session;
            _epochSize = epochSize;
            CalcStartTimeOffset();
        }


        #region Public interface

        #region Properties

        public bool SyncnronizeEpoch
        {
            get { return _syncEpoch; }
            set
            {
                _syncEpoch = value;
                CalcStartTimeOffset();
            }
        }

        public TimeSpan EpochDuration
        {
            get { return _epochSize; }
            set
            {
                _epochSize = value;
                CalcStartTimeOffset();
            }
        }

        public bool SyncronizeToScoringEpoch
        {
            get { return _syncWithScoringEpoch; }
            set
            {
                _syncWithScoringEpoch = value;
                CalcStartTimeOffset();
            }
        }

        public TimeSpan ScoringEpochDuration
        {
            get { return _scoringEpochSize; }
            set
            {
                _scoringEpochSize = value;
                CalcStartTimeOffset();
            }
        }

        private void CalcStartTimeOffset()
        {
            if (_session == null)
                return;

            _samplesPerEpoch = _session.SamplingRate * _epochSize.TotalSeconds;

            if (_syncEpoch)
            {

                // A zero or negative epoch leaves the previous start time and offset unchanged.
                if (_epochSize.TotalSeconds <= 0)
                    return;

                long diff = 0;

                // Boundaries come from the scoring epoch only when that option is on and its
                // duration is positive. Otherwise the derived epoch is used.
                if (_syncWithScoringEpoch && _scoringEpochSize.TotalSeconds > 0)
                {
                    diff = _session.StartTime.Ticks % _scoringEpochSize.Ticks;
                }
                else
                {
                    diff = _session.StartTime.Ticks % _epochSize.Ticks;
                }

                 //make sure not zero (this sync/ing on epoch)
                long offset = 0;
                // A start already on a boundary gives a diff of 0 and no shift. Otherwise the
                // start moves forward. A 30-second epoch and a source starting 10 seconds past a
                // boundary give an offset of 20 seconds, which at 256 Hz is 5120 samples.
                if (diff > 0)
                {
                    if (_syncWithScoringEpoch && _scoringEpochSize.TotalSeconds > 0)
                        offset = _scoringEpochSize.Ticks - diff;
                    else
                        offset = _epochSize.Ticks - diff;
                }
                _startTime = _session.StartTime.AddTicks(offset);
                _sampleOffset = TimeSpan.FromTicks(offset).TotalSeconds * _session.SamplingRate;
            }
            else
            {
                // Without synchronisation the epochs begin at the source start with no offset.
                _startTime = _session.StartTime;
                _sampleOffset = 0;
            }
        }

        public double SamplesPerEpoch
        {
            get { return _samplesPerEpoch; }
        }

        public double SampleOffset
        {
            get { return _sampleOffset; }
        }
        #endregion

        #region ISession
        public virtual bool IsOnline
        {
            get { return _session.IsOnline; }
        }

        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// Reads a single, numbered epoch.
        /// </summary>
        /// <param name="index"></param>
        protected double[] ReadEpochSamples(long index, ReadOptions options)
        {
            return ReadEpochSamples(index, options, 0, 0);
        }

        /// <summary>
        /// Reads a single, numbered epoch with extra samples before and after it.
        /// </summary>
        protected double[] ReadEpochSamples(long index, ReadOptions options, int startPadding, int endPadding)
        {
            // The index is an epoch number, so the bound is the epoch count.
            if (index >= NumberOfSamples)
                return new double[0];

            // With 7680 samples per epoch and an offset of 5120, epoch 2 starts at source sample
            // 20480.
            double startdouble = index * SamplesPerEpoch + SampleOffset;

            double stopdouble = startdouble + SamplesPerEpoch;
            double ddoubleble = stopdouble - startdouble;

            // Below one source sample per epoch, the start is floored and a single sample is read.
            if (ddoubleble < 1)
            {
                startdouble = Math.Floor(startdouble);
                ddoubleble = 1;
            }

            // Padding widens the block on both sides. With startPadding 10 and endPadding 10, the
            // example above reads 7700 samples starting at 20470.
            double[] results = _session.ReadSamples((long)startdouble - startPadding, (long)ddoubleble + endPadding + startPadding, options);

            // For sessions built with hasInvalidValues, the block passes through
            // SignalConditioning.ProcessNaN before it is returned.
            if (_hasInvalidValues)
                SignalConditioning.ProcessNaN(ref results, 0.1, 0);

            return results;
        }

        #endregion

        #region ISession.Properties

        public virtual long NumberOfSamples
        {
            // Counts whole epochs between the aligned start and stop, rounded. A start of 12:00:30
            // and a stop of 12:10:00 with 30-second epochs give 19.
            get { return (long) Math.Round((StopTime - StartTime).TotalSeconds / _epochSize.TotalSeconds); }
        }

        public double SamplingRate
        {
            get { return 1 / _epochSize.TotalSeconds; }
        }

        public virtual DateTime StartTime
        {
            get { return _startTime; }
        }

        public virtual DateTime StopTime
        {
            get
            {
                // The stop is moved back to the previous boundary of the chosen epoch length. This
                // alignment applies whether or not SyncnronizeEpoch is set.
                long diff = 0;

                if (_syncWithScoringEpoch && _scoringEpochSize.TotalSeconds > 0)
                {
                    diff = _session.StopTime.Ticks % _scoringEpochSize.Ticks;
                }
                else
                {
                    diff = _session.StopTime.Ticks % _epochSize.Ticks;
                }

                return _session.StopTime.AddTicks(-diff);
            }
        }

        public TimeSpan Duration
        {
            get
            {
                TimeSpan result = StopTime - StartTime;
                // A session too short to hold one aligned epoch can have its aligned stop fall
                // before its start. The duration is then reported as zero.
                if (result < TimeSpan.Zero)
                    result = TimeSpan.Zero;
                return result;
            }
        }

        public TimeSpan TimeOffset
        {
            get { return _session.TimeOffset; }
            // Assignments are ignored; the value always comes from the source session.
            set { }
        }
        #endregion

        public long DateToIndex(DateTime time)
        {
            // Floors the result, so any time inside an epoch maps to that epoch. Times before the
            // start give negative indexes.
            return (long) Math.Floor((time - _startTime).TotalSeconds / _epochSize.TotalSeconds);
        }

        public DateTime IndexToDate(long index)
        {
            // Inverse of DateToIndex, giving the start time of each epoch.
            return _startTime.AddSeconds(index * _epochSize.TotalSeconds);
        }

        #endregion
    }
}
