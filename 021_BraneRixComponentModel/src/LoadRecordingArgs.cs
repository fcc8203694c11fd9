/*
 * Event arguments carrying the recording entry to load; the entry is fixed when the object is
 * built and may be null.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class LoadRecordingArgs : EventArgs
    {
        RecordingEntry _entry;

        public LoadRecordingArgs(RecordingEntry entry)
        {
            this._entry = entry;
        }

        public RecordingEntry Entry
        {
            get
            {
                return this._entry;
            }
        }

    }// LoadRecordingArgs
}
