/*
 * Two choices for a marker overview: span the whole recording or show a fixed time.
 */
namespace BraneRix.SignalSheets.Controls
{
    public enum MarkerOverviewTime
    {
        ShowWholeRecording,
        ShowFixedTime
    }
}
