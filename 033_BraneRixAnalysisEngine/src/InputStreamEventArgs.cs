/*
 * Event data that hands OpenStream handlers the stream InputStreams has just opened, forward or
 * reversed.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    public class InputStreamEventArgs : EventArgs
    {
        public InputStreamEventArgs(IStream stream)
        {
            _stream = stream;
        }

        public IStream Stream
        {
            get { return _stream; }
        }

        private IStream _stream;
    }
}
