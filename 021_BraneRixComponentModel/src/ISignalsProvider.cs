namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implemented by objects that take over a set of signals. A false return means they rejected
    /// it.
    /// </summary>
    public interface ISignalsProvider
    {
        /// <summary>
        /// Set the current signals
        /// </summary>
        /// <param name="signals">The new signals</param>
        /// <returns>True is signals was set. False otherwise.</returns>
        bool SetSignals(ISignals signals);
    }
}
