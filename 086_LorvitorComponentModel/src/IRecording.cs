using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// An opened recording: signals, scorings, media, storage and period handling. Call Close when
    /// done.
    /// </summary>
    public interface IRecording
    {
        /// <summary>
        /// Raised when PreviewMode is switched.
        /// </summary>
        event EventHandler PreviewModeChanged;
        event EventHandler OnlineRecordingStatusChanged;

        IScorings Scorings { get; }
        ISignals Signals { get; }
        IMediaChannels MediaChannels { get; }
        DateTime StartTime { get; }
        DateTime StopTime { get; }
        TimeSpan Duration { get; }
        string[] Files { get; }
        IWriteableFileFormat FileFormat { get; set; }
        IRecordingInfo Info { get; }
        IRecordingStorage Storage { get; }
        IPeriodHandler PeriodHandler { get; }
        bool IsReadOnly { get; }
        void Close();
        /// <summary>
        /// True when the recording holds no data.
        /// </summary>
        bool Empty { get; }
        bool PreviewMode { get; set; }
        bool IsOnlineRecording { get; set; }
        bool DownloadWasCancelled { get; set; }
        /// <summary>
        /// Gets a value indicating whether this instance has a local sqlite database
        /// </summary>
        /// <value> true if this instance has a local sqlite database</value>
        bool HasALocalDatabase { get; }
        /// <summary>
        /// Blocks until derived signals have been computed; call this before reading them.
        /// </summary>
        void WaitForDerivedSignals();
        /// <summary>
        /// Blocks until all signal processing has finished.
        /// </summary>
        void WaitForAllSignalProcessing();

    }
}
