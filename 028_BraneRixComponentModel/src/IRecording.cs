using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a recording that represents the contents of a complete file or device, including signals, analysis data and media. The scoring data is physically separated from this IRecording object.
    /// </summary>
    public interface IRecording
    {
        /// <summary>
        /// Raised when PreviewMode changes.
        /// </summary>
        event EventHandler PreviewModeChanged;

        IScorings Scorings { get; }

        ISignals Signals { get; }

        IMediaChannels MediaChannels { get; }

        DateTime StartTime { get; }

        DateTime StopTime { get; }

        TimeSpan Duration { get; }

        string[] Files { get; }

        /// <summary>
        /// The format used to write the recording, which is replaced when the recording is saved as
        /// another format.
        /// </summary>
        IWriteableFileFormat FileFormat { get; set; }

        IRecordingInfo Info { get; }

        RecordingLocation Location { get; }

        bool IsReadOnly { get; }
        

        /// <summary>
        /// Once closed, the recording and the data loaded with it are no longer meant to be used.
        /// </summary>
        void Close();

        // Empty is true only if the recording is completely Empty (both signals, media and scoring), without
        // recording start/stop period. After a Reset, the recording is Empty except for start/stop. Empty is similar to
        // being freshly constructed.
        bool Empty { get; }


        /// <summary>
        /// Turning preview mode on or off raises PreviewModeChanged.
        /// </summary>
        bool PreviewMode { get; set; }
        
        bool IsOnlineRecording { get; set; }
    }
}
