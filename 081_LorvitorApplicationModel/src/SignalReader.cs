/*
 * Reads a signal's samples in chunks of at most maxBuffer and passes each chunk to ReceiveData
 * subscribers, together with its session, its start sample index and whether it is the first chunk
 * for that session. The periods are fixed at construction; without them, Read covers the signal's
 * start-to-stop span as it stands at call time. For each period, every session that overlaps it is
 * read from the period start to the period end, within that session's samples.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class SignalReader
    {
        private readonly ISignal _signal;
        private int _maxBuffer;
        private Periods _periods;

        public SignalReader(ISignal signal, int maxBuffer)
        {
            _maxBuffer = maxBuffer;
            _signal = signal;
            _periods = null;
        }

        public SignalReader(ISignal signal, int maxBuffer, Period period) : this(signal, maxBuffer)
        {
            _periods = new Periods(period);
        }

        public SignalReader(ISignal signal, int maxBuffer, Periods periods) : this(signal, maxBuffer)
        {
            _periods = periods;
        }

        public event EventHandler<SignalReaderEventArgs> ReceiveData;

        public void Read()
        {
            if (_signal == null)
                return;
            // With no subscriber, nothing is read at all.
            if (ReceiveData == null)
                return;

            Periods periods = _periods;
            if (periods == null)
            {
                periods = new Periods(new Period(_signal.StartTime, _signal.StopTime));
            }

            foreach (var period in periods)
            {
                foreach (var session in _signal.Sessions.FromTimeRange(period.From, period.To, false))
                {
                    var newSession = true;

                    // DateToIndex results are clamped to 0..NumberOfSamples. A period starting
                    // before the session reads from its first sample, and one ending after it
                    // stops at its last; if start is not below stop, no chunk is read.
                    var startIndex = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(period.From)));
                    var stopIndex = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(period.To)));

                    // Example: with start 0, stop 2500 and buffer 1000, the chunks are 1000, 1000
                    // and 500 samples at indices 0, 1000 and 2000. If maxBuffer is 0, count stays 0
                    // and the loop never ends.
                    for (var left = startIndex; left < stopIndex;)
                    {
                        var count = Math.Min(_maxBuffer, stopIndex - left);
                        if (count != 0)
                        {
                            var data = session.ReadSamples(left, count, ReadOptions.None);
                            // An empty read ends this session instead of retrying the same index.
                            if (data.Length == 0)
                                break;

                            try
                            {
                                // Checked again because subscribers can detach during the read.
                                // Handler exceptions are caught so the read goes on, but in a
                                // multicast event the handlers after the throwing one miss that
                                // chunk.
                                if (ReceiveData != null)
                                {
                                    ReceiveData(this, new SignalReaderEventArgs(data, session, newSession, left));
                                }
                            }
                            catch
                            {
                            }

                            // Advances by what was actually read, not by count: a short read of
                            // 600 out of 1000 makes the next chunk start 600 further on.
                            left += data.Length;
                        }

                        // Only the first chunk of a session within a period has NewSession true,
                        // so a session that overlaps two periods gets it once per period.
                        newSession = false;
                    }
                }
            }
        }

        /// <summary>
        /// Data is the array returned by ReadSamples, and Index is the session sample index where
        /// it starts. The public fields hold the same values as the properties.
        /// </summary>
        public class SignalReaderEventArgs : EventArgs
        {
            public readonly double[] _data;
            public readonly long _index;
            public readonly bool _newSession;
            public readonly ISession _session;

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
