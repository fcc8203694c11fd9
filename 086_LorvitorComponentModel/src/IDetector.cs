using System;
using Lorvitor.ComponentModel.Cloud;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for a detection algorithm object
    /// </summary>
    public interface IDetector
    {
        /// <summary>
        /// Initializes the detector algorithm. Called by the algorithm manager
        /// after creating the algorithm. The algorithm can configure itself
        /// based on the given settings and period
        /// </summary>
        /// <param name="streams">
        /// Input streams interface to be used in processing
        /// </param>
        /// <param name="scorings">
        /// Scoring interface to be used in detection
        /// </param>
        /// <param name="scoring">information about scoring.</param>
        /// <param name="period">
        /// Period of processed time
        /// </param>
        /// <param name="recordingInfo">Information about the processed recording.</param>
        /// <param name="analysisInfo">Information about the requested analysis process to the cloud detection service</param>
        /// <returns>True if ready to start, otherwise false</returns>
        bool Initialize(IInputStreams streams, IScorings scorings, IScoring scoring, Period period, IRecordingInfo recordingInfo, AnalysisProtocolMetadata analysisInfo);

        /// <summary>
        /// When this method is called by the algorithm manager, built in code must run until the
        /// Detection cycle is complete or the execution is interrupted by the device scheduling it
        /// by a multithreading library's context switch.  If the algorithm is defined in an external
        /// run-time environment (for example, Python), resources are created
        /// in the manager to run this algorithm synchronously within this process.  
        /// Within the runtime code, markers may be added via the scoring object.
        /// When completed, return DetectorProcessingStatus.Finished (see below)
        /// </summary>
        /// <returns>DetectorProcessingStatus which typically is DetectorProcessingStatus.Finished when complete; if there was
        ///  a problem DetectorProcessingStatus.CouldNotFinish shoud be returned.  If the algorithm
        ///  needs additional topics to modify their status this may be especially useful.</returns>
        DetectorProcessingStatus Process();

        /// <summary>
        /// Progress of the calculation, informational.
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// Progress message, responsive to the progress proportion computation.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Additional description about the analysis results, presented in GUI by parenthesis after the
        /// detector on/off state.
        /// </summary>
        string AnalysisDescription { get; }

        /// <summary>
        /// Whether scoring was created
        /// </summary>
        bool CreateScoring { get; }

        /// <summary>
        /// Do we need to tell UI that recording info metadata may have been modified.
        /// </summary>
        bool ModifyRecordingInfo { get; }

        /// <summary>
        /// Detector's ID, used for identifying faulty detectors
        /// </summary>
        string ID { get; set; }
    }
}
