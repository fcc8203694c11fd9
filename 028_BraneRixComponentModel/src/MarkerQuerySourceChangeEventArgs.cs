/*
 * Carries the previous and the current marker query for a source-change notification; both are
 * readonly and set once by the constructor.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class MarkerQuerySourceChangeEventArgs : EventArgs
    {
        private readonly IMarkerQuery _previous;
        private readonly IMarkerQuery _current;

        public MarkerQuerySourceChangeEventArgs(IMarkerQuery previous, IMarkerQuery current)
        {
            _previous = previous;
            _current = current;
        }

        public IMarkerQuery Previous
        {
            get { return _previous; }
        }

        public IMarkerQuery Current
        {
            get { return _current; }
        }
    }
}
