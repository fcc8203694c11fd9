using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for factory manager that can create derived signals and provide list of automatically
    /// derived static derived signals.
    /// </summary>
    public interface IDerivedSignalsFactory
    {
        /// <summary>
        /// Raised when the set of derived signal plugins or the writable format changes.
        /// </summary>
        event EventHandler FactoryUpdated;

        /// <summary>
        /// Returns the derived signals that are created without user action.
        /// </summary>
        IDerivedSignal[] ListAutomaticallyDerivedSignals();

        /// <summary>
        /// Looks up one derived signal by its identifier.
        /// </summary>
        IDerivedSignal GetDerivedSignal(string id);

        void SetDerivedSignalPlugins(IPlugin[] plugins);

        /// <summary>
        /// Sets the format and path that derived signals are written to.
        /// </summary>
        void SetWritableFileFormat(IWriteableFileFormat format, string path);

        /// <summary>
        /// When true, derived signals are calculated once a download completes.
        /// </summary>
        bool CalculateAfterDownload { get; set; }

        IWriteableFileFormat WritableFileFormat { get; }
    }
}
