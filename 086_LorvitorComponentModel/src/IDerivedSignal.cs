namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a derived signal that can be inherently converted to an ISession.
    /// In addition to ISignal it has couple of methods that are used to to initialize and configure the analysis.
    /// May be obsolete.
    /// </summary>
    public interface IDerivedSignal : ISignal
    {
        /// <summary>
        /// Called by subsystem so that signal may perform initialization tasks. If the signal is configurable this is the place to
        /// ask user for the configuration data.
        /// </summary>
        /// <returns>False if the signal was not initialized properly and should not be used.</returns>
        bool Initialize();

        /// <summary>
        /// Gets the unique identifier that identifies the original signal that this derived signal uses.
        /// Typically not uplemented and returns null
        /// </summary>
        string GetSignalID();
    }
}
