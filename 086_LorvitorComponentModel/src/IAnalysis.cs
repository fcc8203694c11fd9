using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for implementing analysis classes that are used for processing signals using
    /// the detectors defined in an analysis <see cref="IAnalysisProtocol"/>
    /// </summary>
    public interface IAnalysis
    {
        /// <summary>
        /// Gets raised when an analysis engine logs information
        /// </summary>
        event EventHandler<AnalysisLogEventArgs> LogUpdate;

        /// <summary>
        /// Gets raised when a progress in the analysis engine occurs
        /// </summary>
        event EventHandler<AnalysisEventArgs> ProgressUpdate;

        /// <summary>
        /// Gets raised when an anlysis engine stats
        /// </summary>
        event EventHandler<AnalysisEventArgs> AnalysisStarted;

        /// <summary>
        /// Gets raised when an analysis engine ends
        /// </summary>
        event EventHandler<AnalysisEventArgs> AnalysisEnded;

        /// <summary>
        /// Raised when the engine needs the user to pick a signal by hand.
        /// </summary>
        event EventHandler<RequestSignalEventArgs> RequestManualSignalSelection;

        /// <summary>
        /// Gets the current status of the analysis engine
        /// </summary>
        AnalysisEngineStatus Status { get; }

        /// <summary>
        /// Starts the analysis engine with the defined protocol and analysis period
        /// </summary>
        /// <param name="protocol">The protocol defining which detectors that should be used for generating the markers</param>
        /// <param name="epochDuration">The epoch duration in seconds</param>
        /// <param name="analysisPeriod">The period that determines the start and end of the analysis</param>
        /// <param name="useCallingThread"> Indicates if the code should run in calling thread or a new thread </param>
        void Start(IAnalysisProtocol protocol, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread);

        /// <summary>
        /// Starts the analysis engine with the given detectors
        /// </summary>
        void Start(IDetector[] detectors, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread);

        /// <summary>
        /// Stops the analysis engine
        /// </summary>
        void Stop();

        /// <summary>
        /// Gets the analysis protocol used
        /// </summary>
        IAnalysisProtocol Protocol { get; }

        /// <summary>
        /// Gets the current progress of the analysis engine
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// Gets an <see cref="IAnalysisEntry"/> array with information on each detector being calculated
        /// </summary>
        IAnalysisEntry[] Entries { get; }
    }
}
