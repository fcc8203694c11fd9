/*
 * Streams a signal's samples to subscribers in bounded chunks. Read walks each requested period,
 * or the signal's whole start-to-stop span when no periods were given, then each session that
 * FromTimeRange returns for that period. It turns the period's dates into clamped sample indices
 * and raises ReceiveData once per chunk. Each event carries the chunk, its session, its start
 * index and whether it is the first chunk of that session within that period.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class SignalReader
    {
        private readonly ISignal _signal;
        /// <summary>
        /// Upper bound on samples per ReceiveData event; zero or negative makes Read send nothing.
        /// </summary>
        private int _maxBuffer;
        /// <summary>
        /// Null means Read covers the whole signal.
        /// </summary>
        private Periods _periods;

        public event EventHandler<SignalReaderEventArgs> ReceiveData;

        public SignalReader(ISignal signal, int maxBuffer)
        {
            _maxBuffer = maxBuffer;
            _signal = signal;
            _periods = null;
        }

        public SignalReader(ISignal signal, int maxBuffer, Period period)
            : this(signal, maxBuffer)
        {
            _periods = new Periods(period);
        }

        public SignalReader(ISignal signal, int maxBuffer, Periods periods)
            : this(signal, maxBuffer)
        {
            _periods = periods;
        }

        public void Read()
        {
            if (_signal == null) return;

            // Copying the delegate lets Read call one fixed handler list, so handlers added or
            // removed during the loop take effect on the next Read.
            var receiveData = ReceiveData;

            if (receiveData == null) return;

            var periods = _periods;

            if (periods == null)
            {
                periods = new Periods(new Period(_signal.StartTime, _signal.StopTime));
            }

            foreach (var timeRange in periods)
            {
                foreach (var session in _signal.Sessions.FromTimeRange(timeRange.From, timeRange.To, false))
                {
                    var isNewSession = true;

                    // Indices are clamped to 0..NumberOfSamples, so with 1000 samples a period
                    // reaching past the session end gives to = 1000 and one before it gives 0.
                    var from = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(timeRange.From)));
                    var to = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(timeRange.To)));

                    for (long i = from; i < to; )
                    {
                        // With from = 0, to = 2500 and _maxBuffer = 1000 the chunks are 1000, 1000
                        // and 500 samples.
                        var step = Math.Min(_maxBuffer, to - i);

                        if (step <= 0) break;

                        var data = session.ReadSamples(i, step);

                        // An empty read ends this session's loop, because i would not advance.
                        if (data.Length == 0) break;

                        try
                        {
                            // Handler exceptions are caught and dropped, so reading moves on to
                            // the next chunk.
                            receiveData(this, new SignalReaderEventArgs(data, session, isNewSession, i));
                        }
                        catch
                        {
                        }

                        // Advancing by the samples actually returned makes a short read continue
                        // from where its data ended.
                        i += data.Length;

                        isNewSession = false;
                    }

                }
            }
        }

        /// <summary>
        /// Payload of ReceiveData; Index is the session sample index of Data[0].
        /// </summary>
        public class SignalReaderEventArgs : EventArgs
        {
            public readonly double[] _data;
            public readonly ISession _session;
            public readonly long _index;
            public readonly bool _newSession;

            public SignalReaderEventArgs(double[] data, ISession session, bool newSession, long index)
            {
                _data = data;
                _session = session;
                _index = index;
                _newSession = newSession;
            }

            public bool NewSession
            {
                get { return _newSession; }
            }

            public ISession Session
            {
                get { return _session; }
            }

            public long Index
            {
                get { return _index; }
            }

            public double[] Data
            {
                get { return _data; }
            }
        }
    }
}
