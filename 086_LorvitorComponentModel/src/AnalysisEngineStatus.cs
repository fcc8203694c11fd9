namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides information on the status of an <see cref="IAnalysis"/> implemenation.
    /// </summary>
    public enum AnalysisEngineStatus
    {
        /// <summary>
        /// The analysis engine is idle and ready to start
        /// </summary>
        Idle,

        /// <summary>
        /// The analysis engine is running
        /// </summary>
        Running,

        /// <summary>
        /// The analysis engine has successfully finished
        /// </summary>
        Finished,

        /// <summary>
        /// The analysis engine has failed
        /// </summary>
        Failed,

        /// <summary>
        /// The analysis engine is initzializing, preparing inputs, etc
        /// </summary>
        Initializing,

        Scoring, Loading = Idle, Ready = Idle, Succeeded = Finished
    }
}
