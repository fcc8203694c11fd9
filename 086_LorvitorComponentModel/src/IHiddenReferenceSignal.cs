namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for signals that are used as hidden references for a physical signals. In this case
    /// the hidden signal is never displayed but just used as data for another signal.
    /// 
    /// NOTE! These are used only for simple unit conversions at the moment. For EMG, and for instance 
    /// LFF based on other signals, a separate ISignal plugin is made. That might change in the future.
    /// </summary>
    public interface IHiddenReferenceSignal
    {
        /// <summary>
        /// Is this used as hiddenReference for?
        /// </summary>
        SignalType BaseSignalType { get; }

        /// <summary>
        /// Unit/Identifier in the actual recording that does something complex
        /// </summary>
        SignalType ReferenceSignalType { get; }

    }
}
