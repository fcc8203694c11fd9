using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Describes an <see cref="ISignal"/> that can be cached to disk for quick retrieval.
    /// </summary>
    public interface ICachedDerivedSignal
    {
        /// <summary>
        /// Event handler that signals an event when a signal has been processed and is ready to be registered in the recording.
        /// </summary>
        event EventHandler<SignalEventArgs> ProcessingDone;

        /// <summary>
        /// Saving a <see cref="ISignal"/> in a cached fashion is the mechanism that will allow other consumers to
        /// query the disk cached format for simultanious data being expected.
        /// </summary>
        /// <param name="format">The cached disk-format.</param>
        void SaveSignal(IWriteableFileFormat format, string recordingPath, bool replaceExisting = false);

        /// <summary>
        /// Get property that indicates whether the signal is in the processing state.
        /// </summary>
        bool IsProcessing { get; }

        /// <summary>
        /// Get property that indicates whether the signal has already been cached to disk.
        /// </summary>
        bool IsSaved { get; }

        /// <summary>
        /// Waits on the current signal prosesing step to finish.
        /// </summary>
        void WaitForSignal();

        /// <summary>
        /// Cancels any current signal processing.
        /// </summary>
        void Cancel();
    }
}
