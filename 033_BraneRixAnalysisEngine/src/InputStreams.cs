/*
 * Registers named input streams and tracks which of them a consumer has opened, either forward or
 * as reversed copies, so the set can report combined end-of-data and progress. Streams are kept in
 * sorted lists keyed by name, so index access and Names follow key order. Open and OpenReverse
 * record a stream the first time it is requested under a name and raise OpenStream at that point.
 * Reset rewinds every recorded stream and forgets them, so the next open announces it again.
 */
using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.AnalysisEngine
{
    public class InputStreams : IInputStreams
    {
        #region IInputStreams

        /// <summary>
        /// A name already registered is ignored, so the first stream added under a name is kept.
        /// </summary>
        public void AddStream(string name, IStream stream)
        {
            if (!_streams.ContainsKey(name))
            {
                _streams.Add(name, stream);
            }
        }

        internal event EventHandler<InputStreamEventArgs> OpenStream;

        public void Reset()
        {
            foreach (var item in _openedStreams.Values)
            {
                item.Seek(0);
            }
            _openedStreams.Clear();

            foreach (var item in _openedReverseStreams.Values)
            {
                item.Seek(0);
            }
            _openedReverseStreams.Clear();
        }

        public int Count
        {
            get { return _streams.Count; }
        }

        public bool Contains(string name)
        {
            return _streams.ContainsKey(name);
        }

        /// <summary>
        /// SortedList throws KeyNotFoundException for an unknown name, so Open and OpenReverse
        /// throw in that case rather than return null.
        /// </summary>
        public IStream this[string name]
        {
            get { return _streams[name]; }
        }

        public IStream this[int index]
        {
            // The index follows sorted name order, not insertion order.
            get { return _streams.Values[index]; }
        }

        public bool IsAtEnd
        {
            get
            {
                // With nothing opened, both loops are skipped and the set counts as at end.
                foreach (var stream in _openedStreams.Values)
                {
                    if (!stream.IsAtEnd)
                    {
                        return false;
                    }
                }

                foreach (var stream in _openedReverseStreams.Values)
                {
                    if (!stream.IsAtEnd)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public IStream Open(string name)
        {
            var stream = this[name];

            if (stream != null && !_openedStreams.ContainsKey(name))
            {
                _openedStreams.Add(name, stream);

                if (OpenStream != null)
                {
                    OpenStream(this, new InputStreamEventArgs(stream));
                }
            }

            return stream;
        }

        public string[] Names
        {
            get
            {
                var names = new List<string>(_streams.Keys);
                return names.ToArray();
            }
        }

        public double Progress
        {
            get
            {
                int total = 0;
                double progress = 0.0;

                foreach (var stream in _openedStreams.Values)
                {
                    // Progress is the mean of Position/Length across opened streams: a forward
                    // stream at 50 of 100 and a reverse one at 100 of 100 give (0.5 + 1.0) / 2 =
                    // 0.75. With none opened it reports 1.0.
                    progress += (double)stream.Position / (double)stream.Length;
                    ++total;
                }

                foreach (var stream in _openedReverseStreams.Values)
                {
                    progress += (double)stream.Position / (double)stream.Length;
                    ++total;
                }

                if (total > 0)
                {
                    return (progress/(double) total);
                }

                return 1.0;
            }
        }

        public IStream OpenReverse(string name)
        {
            var stream = this[name];

            if (stream == null)
            {
                return null;
            }

            // Each call wraps the stream's Source in a new ReverseSignal and stream, but only the
            // first one built for a name is recorded and announced. Later calls return a stream
            // that Reset, IsAtEnd and Progress do not track.
            var reverse = new ReverseSignal(stream.Source);
            var reverseStream = SignalStream.FromSignal(reverse, 30.0);

            if (reverseStream != null && !_openedReverseStreams.ContainsKey(name))
            {
                _openedReverseStreams.Add(name, reverseStream);

                if (OpenStream != null)
                {
                    OpenStream(this, new InputStreamEventArgs(reverseStream));
                }
            }

            return reverseStream;
        }

        #endregion

        private SortedList<string, IStream> _streams = new SortedList<string, IStream>();
        private SortedList<string, IStream> _openedStreams = new SortedList<string, IStream>();
        private SortedList<string, IStream> _openedReverseStreams = new SortedList<string, IStream>();
    }
}
