/*
 * Contract for one analysis phase, with Initialize, Process and Finalizing steps plus IsDone,
 * Progress and Message. Its inputs (streams, scorings, period and logger) are settable properties,
 * and it exposes a Duration.
 */
namespace BraneRix.ComponentModel
{
    using BraneRix.CommonStrings;
    using System;

    public interface IAnalysisPhase
    {
        bool Initialize();
        bool Process();
        void Finalizing();
        bool IsDone { get; }
        double Progress { get; }
        string Message { get; }
        IInputStreams Streams { get; set; }
        IScorings Scorings { get; set; }
        IScoring Scoring { get; set; }
        Period Period { get; set; }
        ILogger Logger { get; set; }
        PhaseDuration Duration { get; }
    }
}
