namespace Transitions
{
    /// <summary>
    /// Interface used to identify a transition
    /// </summary>
    public interface ITransitionType
    {
        /// <summary>
        /// Hooks onto the 'onTime' event
        /// </summary>
        /// <param name="iTime">Time in milliseconds since the transition has been active.</param>
        /// <param name="dPercentage">Percentage of completion.</param>
        /// <param name="bCompleted">True if completed; false otherwise.</param>
		void onTimer(int iTime, out double dPercentage, out bool bCompleted);
    }

}
