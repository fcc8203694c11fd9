/*
 * Steps through a time window in fixed-length epochs and returns, for each epoch, the samples of
 * every registered signal keyed by name. Signals are registered either from input streams, which
 * are opened at construction, or later through AddSignal. StartTime is rounded up and StopTime
 * rounded down to whole epochs. CurrentTime is StartTime plus ReadIndex epochs, so callers loop on
 * ReadSamples until IsAtEnd. Changing EpochDuration moves reading back to the first epoch.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public class SynchronousStreamReader
    {
        /// <summary>
        /// Count of epochs already read; CurrentTime derives from it.
        /// </summary>
        private int _readIndex;
        private TimeSpan _epochDuration;
        /// <summary>
        /// Sorted by name; a name added twice makes SortedList.Add throw.
        /// </summary>
        private SortedList<string, ISignal> _signals;
        private IInputStreams _streams;
        /// <summary>
        /// Requested window bounds; StartTime and StopTime narrow them to the registered signals.
        /// </summary>
        private DateTime _startTime;
        private DateTime _stopTime;

        /// <summary>
        /// Public form without streams, so signals must come from AddSignal.
        /// </summary>
        public SynchronousStreamReader (TimeSpan epochDuration, DateTime startTime, DateTime stopTime) : this (epochDuration, null, startTime, stopTime) 
        {
        }

        private SynchronousStreamReader (TimeSpan epochDuration, IInputStreams streams, DateTime starTtime, DateTime stopTime)
		{
            _startTime = starTtime;
            _stopTime = stopTime;
            _signals = new SortedList<string, ISignal>();
            _streams = streams;
            _readIndex = 0;
            _epochDuration = epochDuration;

            InitializeObject();
		}

        /// <summary>
        /// Opens each named stream whose entry is not null and registers its Source signal under
        /// the same name.
        /// </summary>
        private void InitializeObject()
        {
            if (_streams != null)
            {
                foreach (string name in _streams.Names)
                {
                    IStream stream = _streams[name];
                    if (stream != null)
                    {
                        _streams.Open(name);

                        _signals.Add(name, stream.Source);
                    }
                }
            }
        }

        public int ReadIndex
        {
            get
            {
                return _readIndex;
            }
            set
            {
                _readIndex = value;
            }
        }

        /// <summary>
        /// EpochDuration must be positive: StartTime and StopTime take its ticks as a modulo
        /// divisor, which throws for zero.
        /// </summary>
        public TimeSpan EpochDuration
        {
            get
            {
                return _epochDuration;
            }
            set
            {
                if (_epochDuration != value)
                {
                    _epochDuration = value;
                    _readIndex = 0;
                }
            }
        }

        /// <summary>
        /// Both bounds fall on epoch multiples once signals exist, so the ceiling only matters
        /// without them. From 00:00:30 to 08:00:00 with 30 s epochs gives 959.
        /// </summary>
        public int NumberOfEpochs
        {
            get
            {
                TimeSpan totalSpan = this.StopTime - this.StartTime;
                return (int)Math.Ceiling(totalSpan.TotalSeconds / this.EpochDuration.TotalSeconds);
            }
        }

        /// <summary>
        /// Reads the epoch at CurrentTime. A signal is included only when exactly one session
        /// overlaps the epoch, so epochs spanning a gap or two sessions drop it. It must also
        /// return at least half the expected count, using integer division: at 256 Hz and 30 s that
        /// is 3840 of 7680. Signals that fail these tests are simply absent from the result.
        /// ReadIndex advances even when nothing was read, but not when no signals are registered.
        /// </summary>
        public Dictionary<string, double[]> ReadSamples ()
		{
            Dictionary<string, double[]> data = new Dictionary<string, double[]>();

            if (_signals.Count > 0)
            {
                DateTime start = CurrentTime;
                DateTime stop = start.Add(_epochDuration);

                foreach (KeyValuePair <string, ISignal> kp in _signals)
                {
                    ISession[] sessions = kp.Value.Sessions.FromTimeRange(start, stop, false);

                    if (sessions.Length == 1)
                    {
                        // When streams are used, a signal is read only if its stream can seek to
                        // the epoch start.
                        if (_streams == null || _streams[kp.Key].CanSeekTo(start))
                        {
                            long startId = sessions[0].DateToIndex(start);
                            long endId = sessions[0].DateToIndex(stop);

                            int readCount = (int)(endId - startId);

                            double[] samples = sessions[0].ReadSamples(startId, readCount, ReadOptions.Filtered);

                            if (samples.Length >= (readCount / 2))
                            {
                                data.Add(kp.Key, samples);
                            }
                        }
                    }

                    // Afterwards each stream is moved to the epoch start; any exception from the
                    // stream is swallowed.
                    if (_streams != null )
                    {
                        try
                        {
                            if (_streams[kp.Key].CanSeekTo(start))
                            {
                                _streams[kp.Key].Seek(start);
                            }
                        }
                        catch
                        {
                            // Skip empty stream errors
                        }
                    }
                }

                _readIndex++;
            }

            return data;
		}

        public void AddSignal(string name, ISignal signal)
        {
            _signals.Add(name, signal);
        }

        /// <summary>
        /// With no signals there is nothing to read, so the reader reports its end at once.
        /// </summary>
        public Boolean IsAtEnd
        {
            get
            {
                if (_signals.Count > 0)
                {
                    if (CurrentTime >= StopTime)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Takes the later of the earliest signal start and the requested start, then rounds up to
        /// a multiple of the epoch counted from tick zero. With 30 s epochs, 22:14:10 becomes
        /// 22:14:30, and 22:14:30 stays. It is recomputed on each access, so adding signals can
        /// move it.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                if (_signals.Count > 0)
                {
                    DateTime earliestTime = DateTime.MaxValue;
                    foreach (KeyValuePair <string, ISignal> kp in _signals)
                    {
                        if (earliestTime > kp.Value.StartTime)
                        {
                            earliestTime = kp.Value.StartTime;
                        }
                    }

                    earliestTime = earliestTime > _startTime ? earliestTime : _startTime;
                    long remainder = earliestTime.Ticks % _epochDuration.Ticks;
                    long ticks = earliestTime.Ticks;

                    if (remainder > 0)
                    {
                        ticks -= remainder;
                        ticks += _epochDuration.Ticks;
                    }

                    return new DateTime(ticks);
                }

                return _startTime;
            }
        }

        /// <summary>
        /// Takes the earlier of the latest signal stop and the requested stop, rounded down to an
        /// epoch multiple, so with 30 s epochs 06:59:50 becomes 06:59:30.
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                if (_signals.Count > 0)
                {
                    DateTime latestTime = DateTime.MinValue;
                    foreach (KeyValuePair<string, ISignal> kp in _signals)
                    {
                        if (latestTime < kp.Value.StopTime)
                        {
                            latestTime = kp.Value.StopTime;
                        }
                    }

                    latestTime = latestTime < _stopTime ? latestTime : _stopTime;
                    long remainder = latestTime.Ticks % _epochDuration.Ticks;
                    long ticks = latestTime.Ticks;

                    if (remainder > 0)
                    {
                        ticks -= remainder;
                    }

                    return new DateTime(ticks);
                }

                return _stopTime;
            }
        }

        /// <summary>
        /// Recomputed from StartTime on each access.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                return this.StartTime.AddSeconds(_epochDuration.TotalSeconds * (double)_readIndex);
            }
        }

		public static SynchronousStreamReader CreateFromStreams (IInputStreams streams, TimeSpan epochSize, DateTime startTime, DateTime stopTime)
		{
            SynchronousStreamReader reader = new SynchronousStreamReader(epochSize, streams, startTime, stopTime);
            return reader;
		}

        /// <summary>
        /// A null period becomes MinValue to MaxValue, leaving the signals' own extents as the only
        /// bounds.
        /// </summary>
        public static SynchronousStreamReader CreateFromStreams (IInputStreams streams, TimeSpan epochSize, Period period)
        {
            SynchronousStreamReader reader = new SynchronousStreamReader(
                epochSize,
                streams,
                period == null ? DateTime.MinValue : period.From,
                period == null ? DateTime.MaxValue : period.To);
            return reader;
        }
	}
}
