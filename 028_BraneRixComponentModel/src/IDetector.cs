namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a detector component, which can analyse a recording
    /// </summary>
    public interface IDetector
    {
        /// <summary>
        /// Initializes the detector component with specified parameters
        /// </summary>
        /// <param name="streams">
        /// A <see cref="IInputStreams"/>, can be null
        /// </param>
        /// <param name="scoring">
        /// The target IScoring or IMutableScoring object into which scoring is put
        /// </param>
        /// <param name="period">
        /// The range of the recording to analyze
        /// </param>
        /// <returns>
        /// true if successful, false otherwise
        /// </returns>
        bool Initialize(IInputStreams streams, IScorings scorings, IScoring scoring, ILogger logger, Period period);

        /// <summary>
        /// Perform the analysis
        /// </summary>
        /// <returns>
        /// true if the analysis should be continued, false if the analysis is finished or should be cancelled
        /// </returns>
        bool Process();

        /// <summary>
        /// Resturns the progress of the analysis, in range [0...1]
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// Returns information from the detector as it processes
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Description
        /// </summary>
        string AnalysisDescription { get; }

        /// <summary>
        /// Whether the detector has created scoring markers
        /// </summary>
        bool CreateScoring { get; }

        /// <summary>
        /// Identification for analysis and scoring
        /// </summary>
        string ID { get; }
    }
}
