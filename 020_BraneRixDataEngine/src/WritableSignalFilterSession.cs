using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using System;
using System.Linq;

namespace BraneRix.DataEngine
{
    internal class WritableSignalFilterSession : IWritableSession
    {
        public event EventHandler SessionChanged;
        public Guid Guid { get; } = Guid.NewGuid();

        private readonly IFilter _filter;
        private readonly ISession _session;
        private readonly IWritableSession _writeableSession;
        /// <summary>
        /// long.MinValue never equals a real index, so the first read always primes the filter.
        /// </summary>
        private long _lastStopIndex = long.MinValue;
        private readonly object _lockObject = new object();

        public WritableSignalFilterSession(ISession session, IFilter filter)
        {
            _filter = filter;
            _session = session;
            _session.SessionChanged += OnSourceSessionChanged;
            _writeableSession = session as IWritableSession;
        }

        public long NumberOfSamples => _session.NumberOfSamples;

        /// <summary>
        /// Returns filtered samples shifted forward by the filter delay, so the result lines up
        /// with the source time axis. Consecutive reads that continue where the previous one
        /// stopped reuse the filter state instead of priming it again.
        /// </summary>
        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            lock (_lockObject)
            {
                //If we try to read from negative index, we will cut the request and given data will then start from index 0
                if (index < 0)
                {
                    length += index; //Will reduce length
                    index = 0;
                }

                //If we try to read outside the data (if for example the data is slightly outdated due to data is being written elsewhere), we will reduce length to cut off the last part of given data
                if (index + length > NumberOfSamples - _filter.Delay)
                {
                    length = NumberOfSamples - index - _filter.Delay;
                }

                //If both lengths is negative (combined with previous if) we will give an empty array instead of making an error
                if (length <= 0)
                {
                    return new double[] { };
                }

                //Step 1: Get data
                var samples = _session.ReadSamples(index + _filter.Delay, length, options);

                //Step 2: Did we have data?
                if(samples.Length == 0)
                {
                    return new double[] { };
                }

                //Step 3: Is this continues streaming? If not, prepare filter with new data
                if (_lastStopIndex != index)
                {
                    double[] delayLine;
                    // The delay line covers Size input samples starting Delay before the requested
                    // index. Example: index 3, Delay 10 gives delayStart -7.
                    var delayStart = index - _filter.Delay;
                    if (delayStart < 0)
                    {
                        //We are out-of-bounce, some data will be non-existing
                        delayLine = new double[_filter.Size];
                        var prefixData = _session.ReadSamples(0, -delayStart, options);

                        //Flip the two arrays
                        for (int i = 0; i < prefixData.Length; i++)
                        {
                            delayLine[i] = prefixData[prefixData.Length - i - 1];
                        }

                        var postfixData = _session.ReadSamples(0, _filter.Size + delayStart, options);

                        //Merge the two parts
                        Buffer.BlockCopy(postfixData, 0, delayLine, (int)(-delayStart)*sizeof(double), postfixData.Length * sizeof(double));
                    }
                    else
                    {
                        delayLine = _session.ReadSamples(Math.Max(index - _filter.Delay, 0), _filter.Size, options);
                    }
                    // Near the end of data the read can come back short; the filter then keeps its
                    // previous state rather than getting a wrong-length delay line.
                    if (delayLine.Length == _filter.Size)
                    {
                        _filter.DelayLine = delayLine;
                    }
                }

                //Step 4: filter data
                var result = (double[])_filter.Process(samples);

                //Step 5: Store position for next pull
                _lastStopIndex = Math.Max(0, index + result.Length);

                return result;
            }
        }

        public virtual bool IsOnline => _session.IsOnline;
        public bool IsPreview => _session.IsPreview;
        public double SamplingRate => _session.SamplingRate;
        public DateTime StartTime => _session.StartTime;
        public DateTime OriginalStartTime => _session.OriginalStartTime;
        public DateTime StopTime => _session.StopTime;
        public TimeSpan Duration { get { var duration = StopTime - StartTime; if (duration < TimeSpan.Zero) { duration = TimeSpan.Zero; } return duration; } }
        public TimeSpan TimeOffset { get { return _session.TimeOffset; } set { _session.TimeOffset = value; } }
        public long DateToIndex(DateTime time) => _session.DateToIndex(time);
        public DateTime IndexToDate(long index) => _session.IndexToDate(index);

        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            return _session.Guid == sourceSessionGuid || (_session is IDerivedSession && ((IDerivedSession)_session).HasSourceSession(sourceSessionGuid));
        }

        public bool Write(byte[] samples)
        {
            // A source without write support makes every write report false instead of throwing.
            return _writeableSession != null && _writeableSession.Write(samples);
        }
        public bool Write(byte[] samples, DateTime timeStamp)
        {
            return _writeableSession != null && _writeableSession.Write(samples, timeStamp);
        }
        public bool Write(byte[] samples, int size)
        {
            return _writeableSession != null && _writeableSession.Write(samples, size);
        }
        public bool Write(byte[] samples, int offset, int size)
        {
            return _writeableSession != null && _writeableSession.Write(samples, offset, size);
        }
        public bool Write(double[] samples)
        {
            return _writeableSession != null && _writeableSession.Write(samples);
        }
        public void Close()
        {
            _writeableSession?.Close();
        }
        public bool CanWrite => _writeableSession != null && _writeableSession.CanWrite;

        public void SetStartTime(DateTime startTime)
        {
            _writeableSession?.SetStartTime(startTime);
        }

        public void UpdateSessionHeader()
        {
            _writeableSession?.UpdateSessionHeader();
        }

        public DateTime UpdateTimeStamp(DateTime timeStamp)
        {
            return _writeableSession != null ? 
                _writeableSession.UpdateTimeStamp(timeStamp) : 
                timeStamp;
        }

        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            // Re-raises the source's change with this session as sender, so listeners see the
            // filtered session.
            SessionChanged?.Invoke(this, null);
        }
    }
}
