/*
 * Carries the previous and new StreamReaderStatus for a status-change event, both fixed at
 * construction, and renders them as a readable sentence through ToString.
 */
using System;

namespace Lorvitor.RecordingServerCore
{
    public class StreamReaderStatusChangedEventArgs : EventArgs
    {
        public StreamReaderStatus OldStatus { get; }
        public StreamReaderStatus NewStatus { get; }

        public StreamReaderStatusChangedEventArgs(StreamReaderStatus oldStatus, StreamReaderStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        public override string ToString()
        {
            return $"Status changed from {OldStatus} to {NewStatus}";
        }
    }
}
