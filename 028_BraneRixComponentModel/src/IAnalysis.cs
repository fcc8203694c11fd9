/*
 * Contract for an analysis engine. Start runs either a whole protocol or an explicit array of
 * detectors over a Period with a given epoch length, and can use the calling thread. Events report
 * progress, start, end and requests for manual signal selection, while Status, Progress and
 * Entries expose the current state.
 */
using RequestSignalEventArgs = Lorvitor.ComponentModel.RequestSignalEventArgs;
namespace BraneRix.ComponentModel
{
    using System;

    public interface IAnalysis
    {
        event EventHandler<AnalysisEventArgs> ProgressUpdate;
        event EventHandler<AnalysisEventArgs> AnalysisStarted;
        event EventHandler<AnalysisEventArgs> AnalysisEnded;
        event EventHandler<RequestSignalEventArgs> RequestManualSignalSelection;
        AnalysisEngineStatus Status { get; }
        void Start(IAnalysisProtocol protocol, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread);
        void Start(IDetector[] detectors, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread);
        void Stop();

        IAnalysisProtocol Protocol { get; }
        double Progress { get; }
        IAnalysisEntry[] Entries { get; }
    }
}
