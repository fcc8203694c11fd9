namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// One phase of an analysis. Call Initialize, then Process until IsDone is true, then
    /// Finalizing; Initialize and Process return false on failure.
    /// </summary>
    public interface IAnalysisPhase
    {
        /// <summary>
        /// Initializes the analysis phase
        /// </summary>
        /// <returns>True if successful, false if failure occurred</returns>
        bool Initialize();

        /// <summary>
        /// Process the analysis phase
        /// </summary>
        /// <returns>True if successful, false if failure occurred</returns>
        bool Process();

        /// <summary>
        /// Finalizing the analysis phase
        /// </summary>
        void Finalizing();

        /// <summary>
        /// Sets an <see cref="IScoring"/> 
        /// </summary>
        /// <param name="scoring"></param>
        void SetScoring(IScoring scoring);

        /// <summary>
        /// Returns true/false whether the analysis phase is done performing its job
        /// </summary>
        bool IsDone { get; }

        /// <summary>
        /// The current progress of the analysis phase
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// Message on what the analysis phase is doing or any pertinent information.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets the <see cref="IInputStreams"/> that is used for analysis
        /// </summary>
        IInputStreams Streams { get; set; }

        /// <summary>
        /// Gets the <see cref="IScorings"/> that is used for analysis and will contain the scored data
        /// </summary>
        IScorings Scorings { get; set; }

        /// <summary>
        /// Gets the <see cref="Period"/> that this analysis phase is running for
        /// </summary>
        Period Period { get; set; }

        /// <summary>
        /// Gets the phase duration
        /// </summary>
        PhaseDuration Duration { get; }

        /// <summary>
        /// Gets a <see cref="Expression"/> containing all scored markers during this analysis phase
        /// </summary>
        Expression ScoredMarkers { get; }
    }
}
