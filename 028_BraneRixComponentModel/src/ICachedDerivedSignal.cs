namespace BraneRix.ComponentModel
{
    using System;

    /// <summary>
    /// A derived signal that reports its processing through IsProcessing and ProcessingDone, and
    /// can be saved through a writable file format.
    /// </summary>
    public interface ICachedDerivedSignal
    {
        event EventHandler<SignalEventArgs> ProcessingDone;
        void SaveSignal(IWriteableFileFormat format, string recordingPath);
        bool IsProcessing { get; }
    }
}
