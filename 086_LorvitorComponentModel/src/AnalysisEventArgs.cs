/*
 * Event payloads: one carries an analysis object, the other a log text stamped with the local time
 * when it is constructed.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class AnalysisEventArgs : EventArgs
    {
        private IAnalysis _analysis;

        public AnalysisEventArgs(IAnalysis analysis)
        {
            _analysis = analysis;
        }

        public IAnalysis Analysis
        {
            get { return _analysis; }
        }
    }

    public class AnalysisLogEventArgs : EventArgs
    {
        public AnalysisLogEventArgs(string log)
        {
            Log = log;
            // Local time, not UTC; the public setter lets a sender replace the stamp after
            // construction.
            TimeStamp = DateTime.Now;
        }

        public string Log { get; private set; }

        public DateTime TimeStamp { get; set; }
    }
}
