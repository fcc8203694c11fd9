/*
 * Event arguments that carry one recording library entry, set at construction and exposed
 * read-only through Entry.
 */
using System;
using Lorvitor.ComponentModel;
using RecordingLibrary = Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
    public class LoadRecordingArgs: EventArgs
    {
        private RecordingLibrary.RecordingEntry _entry;

        public LoadRecordingArgs(RecordingLibrary.RecordingEntry entry)
        {
            _entry = entry;
        }

        public RecordingLibrary.RecordingEntry Entry
        {
            get
            {
                return _entry;
            }
        }
    }
}
