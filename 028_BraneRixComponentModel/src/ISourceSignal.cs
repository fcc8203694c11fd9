namespace BraneRix.ComponentModel
{
    /// <summary>
    /// An interface for signals that have a source signal. For example a data signal and an EpochParametersSignal.
    /// </summary>
    public interface ISourceSignal
    {
        /// <summary>
        /// Adds the source signal.
        /// </summary>
        /// <param name="signal">The signal.</param>
        void Add(ISignal signal);

        /// <summary>
        /// Removes all source signals.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets all the source signals.
        /// </summary>
        ISignal[] Sources { get; }
    }
}
