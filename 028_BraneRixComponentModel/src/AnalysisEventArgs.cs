using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Analysis event arguments
    /// </summary>
    public class AnalysisEventArgs : EventArgs
    {
        /// <summary>
        /// Holds whatever reference the constructor received; a null analysis is accepted and
        /// handed out again unchanged.
        /// </summary>
        private IAnalysis _analysis;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="analysis">An analysis object</param>
        public AnalysisEventArgs(IAnalysis analysis)
        {
            _analysis = analysis;
        }
        
        /// <summary>
        /// Analyzed Iteration Data
        /// </summary>
        public IAnalysis Analysis 
        { 
            get { return _analysis; } 
        }
    }
}
