/*
 * Carries the newly and the previously selected marker for a selection-change notification; the
 * constructor takes the new selection first, then the old one.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class MarkerSelectionArgs : EventArgs
    {
        private Marker _newSelection;
        private Marker _oldSelection;

        public MarkerSelectionArgs(Marker newSelection, Marker oldSelection)
        {
            _newSelection = newSelection;
            _oldSelection = oldSelection;
        }

        public Marker NewSelection
        {
            get { return _newSelection; }
        }

        public Marker OldSelection
        {
            get { return _oldSelection; }
        }
    }
}
