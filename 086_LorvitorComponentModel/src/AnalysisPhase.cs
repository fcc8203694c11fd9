using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Abstract base class for all scoring or detecting analysis phases.
    /// </summary>
    /// <remarks>
    /// An analysis phase receives different streams and returns markers based on its input. The phase has a life cylce 
    /// Initialize()->Process()->Finalizing().
    /// </remarks>
    public abstract class AnalysisPhase : IAnalysisPhase
    {
        /// <summary>
        /// The logger is created per type at construction, so the null checks in the logging
        /// helpers never fail for instances of this class.
        /// </summary>
        private log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(AnalysisPhase));

        /// <summary>
        /// To be overwritten to return the duration of the analysis phase
        /// </summary>        
        public virtual PhaseDuration Duration { get { return PhaseDuration.Normal; } }
        /// <summary>
        /// To be overwritten to return a user display message
        /// </summary>        
        public virtual string Message { get { return string.Empty; } }
        /// <summary>
        /// The input streams given to the analysis phase
        /// </summary>
        public IInputStreams Streams { get; set; }

        /// <summary>
        /// The markers the analysis phaes defined
        /// </summary>
        public abstract Expression ScoredMarkers { get; }

        /// <summary>
        /// The input scorings given to the detector
        /// </summary>
        public IScorings Scorings { get; set; }
        /// <summary>
        /// Initialize the analysis phase
        /// </summary>
        /// <returns>True if successfull, false otherwise</returns>
        public abstract bool Initialize();

        /// <summary>
        /// Process the input streams
        /// </summary>
        /// <returns>False on error</returns>
        public abstract bool Process();

        /// <summary>
        /// Finalize the analysis phase
        /// </summary>
        public abstract void Finalizing();

        /// <summary>
        /// Progress of the analysis phase processing
        /// </summary>
        public abstract double Progress { get; }

        /// <summary>
        /// True, if the analysis phase is done (either through a failed or a successfull conclusion)
        /// </summary>
        public abstract bool IsDone { get; }

        /// <summary>
        /// The period of data the analysis phase should operate upon.
        /// </summary>
        public Period Period { get; set; }

        /// <summary>
        /// Stays null until SetScoring is called, so ScoreMarker must only run after a scoring has
        /// been assigned.
        /// </summary>
        private IScoring _scoring;
        /// <summary>
        /// The scoring the phase should add its scored markers. 
        /// </summary>
        public void SetScoring(IScoring scoring)
        {
            _scoring = scoring;
        }

        /// <summary>
        /// Failures while adding a marker are logged and swallowed, so a single bad marker does not
        /// abort Process; a null scoring also lands here as a logged error.
        /// </summary>
        protected void ScoreMarker(Marker marker)
        {
            try
            {
                _scoring.Add(marker);
            }
            catch (Exception ex)
            {
                // If the marker itself is null, building this message throws again from inside the
                // catch, so callers must pass a non-null marker.
                _logger.Error(string.Format("Could not score marker {0} at {1}", marker.Key.Type, marker.Period.From), ex);
            }
        }

        protected void LogInfo(string message)
        {
            if (_logger != null)
            {
                _logger.Info(message);
            }
        }

        protected void LogWarning(string message)
        {
            if (_logger != null)
            {
                _logger.Warn(message);
            }
        }
    }
}
