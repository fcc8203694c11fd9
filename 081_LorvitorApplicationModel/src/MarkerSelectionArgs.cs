// Built from the twin (BraneRix.ComponentModel.MarkerSelectionArgs) for the new API: the markers are
// Lorvitor.ComponentModel.Marker, as ISignalSheet's events and the new-API sheets use them.
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Carries the newly and previously selected markers.
    /// </summary>
    public class MarkerSelectionArgs : EventArgs
    {
        public MarkerSelectionArgs(Marker newSelection, Marker oldSelection)
        {
            NewSelection = newSelection;
            OldSelection = oldSelection;
        }

        public Marker NewSelection { get; private set; }

        public Marker OldSelection { get; private set; }
    }
}
