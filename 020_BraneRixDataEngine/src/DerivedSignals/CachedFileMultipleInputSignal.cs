namespace BraneRix.DataEngine.DerivedSignals
{
    using log4net;
    using Lorvitor.ComponentModel;
    using Lorvitor.SystemUtilities;
    using System;

    /// <summary>
    /// Cached file derived signal with multiple input signals
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1063:Implement IDisposable Correctly", Justification = "Pending")]
    public abstract class CachedFileMultipleInputSignal : MultipleInputSignal, ICachedDerivedSignal
    {
        /// <summary>
        /// The logger class.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CachedFileMultipleInputSignal));

        /// <summary>
        /// Gets a value indicating whether this instance is saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is saved; otherwise, <c>false</c>.
        /// </value>
        public bool IsSaved { get; private set; } = true;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override bool Initialize()
        {
            // IsSaved and IsProcessing are set before the base initialization runs, so they hold
            // even if it fails.
            IsProcessing = true;
            IsSaved = false;
            return base.Initialize();
        }

        /// <summary>
        /// Updates the sessions.
        /// </summary>
        public override void UpdateSessions()
        {
            base.UpdateSessions();
            // Completion is detected on the first session update after the signal goes offline,
            // and ProcessingDone fires only once per initialization.
            if (!IsOnline && IsProcessing)
            {
                IsProcessing = false;
                // WaitForSignal and Cancel do nothing here, so callers rely on this event to learn
                // when processing is done.
                ProcessingDone?.Invoke(this, new SignalEventArgs(this));
            }
        }

        #region ICachedDerivedSignal Members

        /// <summary>
        /// Gets a value indicating whether this instance is processing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is processing; otherwise, <c>false</c>.
        /// </value>
        public bool IsProcessing { get; private set; }

        /// <summary>
        /// Waits for signal.
        /// </summary>
        public void WaitForSignal()
        {
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
        }

        /// <summary>
        /// The processing done event.
        /// </summary>
        public event EventHandler<SignalEventArgs> ProcessingDone;

        /// <summary>
        /// Saves the signal.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="recordingPath">The recording path.</param>
        public void SaveSignal(IWriteableFileFormat fileFormat, string recordingPath, bool replaceExisting = false)
        {
            try
            {
                // Same save rules as the single-input cached signal: silent skip on a missing path
                // or format, and errors are logged.
                Logger.DebugFormat("Saving cached signal to file {0}", Info.Label);

                if (string.IsNullOrEmpty(recordingPath) || fileFormat == null)
                {
                    return;
                }

                if (!fileFormat.SupportsAdditionalChannels(this))
                {
                    return;
                }

                var writer = new SignalToFile(fileFormat);
                writer.WriteSignalToFile(this, recordingPath);

                // Marked saved only when the writer completes without an exception.
                IsSaved = true;

                Logger.DebugFormat(
                    "Finished saving cached signal to file {0}",
                    Info.Label);
            }
            catch (Exception e)
            {
                Logger.Error("Error when saving cached signal to file.", e);
            }
        }

        #endregion
    }
}
