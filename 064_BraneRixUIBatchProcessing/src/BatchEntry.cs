/*
 * Pairs a recording entry with a batch status; Entry must be set before Location, which is rebuilt
 * on every read.
 */
using BraneRix.ComponentModel;
namespace BraneRix.UI.BatchProcessing
{
    public class BatchEntry
    {
        public RecordingEntry Entry { get; set; }

        public BatchEntryStatus Status { get; set; }

        public RecordingLocation Location
        {
            get { return new RecordingLocation(Entry.Path, Entry.RecordingName); }
        }
    }
}
