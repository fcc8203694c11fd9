/*
 * Pairs a detector with its plugin and holds the detector's status, which starts at New and is
 * then moved by the engine through Idle, Running, Finished or Failed. Message and Progress are
 * forwarded to the detector.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// Implementation of analysis entry
    /// </summary>
    internal class AnalysisEntry : IAnalysisEntry
    {
        private IDetector _detector;
        private IDetectorPlugin _detectorPlugin;
        private DetectorStatus _status;

        internal AnalysisEntry(IDetector detector, IDetectorPlugin plugin)
        {
            _detectorPlugin = plugin;
            _detector = detector;
            _status = DetectorStatus.New;
        }

        public IDetector Detector
        {
            get
            {
                return _detector;
            }
        }

        public IDetectorPlugin Info
        {
            get
            {
                return _detectorPlugin;
            }
        }
   
        public DetectorStatus Status
        {
            // Any value can be set; no transition between statuses is checked here.
            set { _status = value; }
            get 
            {
                return _status;
            }
        }

        public string Message
        {
            get
            {
                if (_detector != null)
                {
                    return _detector.Message;
                }
                else
                {
                    // With no detector the message is empty text instead of null.
                    return string.Empty;
                }
            }
        }

        public double Progress
        {
            get
            {
                if (_detector != null)
                {
                    return _detector.Progress;
                }
                else
                {
                    // An entry without a detector reports itself as fully complete.
                    return 1.0;
                }
            }
        }
    }
}
