/*
 * Four time axis modes numbered 0 to 3, each with an alias that shares its value.
 */
namespace Lorvitor.ApplicationModel
{
    public enum TimeAxisType
    {
        ShowWholeRecording,
        ShowScoring,
        ShowAnalysis,
        ShowFixedTime,
        // the older names HypnodensityControl uses
        RecordingPeriod = ShowWholeRecording,
        ScoringPeriod = ShowScoring,
        ScoringEditArea = ShowAnalysis,
        FixedTime = ShowFixedTime
    }
}
