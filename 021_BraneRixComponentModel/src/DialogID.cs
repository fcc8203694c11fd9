/*
 * Identifiers for application dialogs, each given an explicit value from 0 to 15, so reordering
 * members does not change any stored or compared value.
 */
namespace BraneRix.ComponentModel
{
    public enum DialogID
    {
        Aliasing = 0,
        MarkerTypes = 1,
        SignalTypes = 2,
        DerivedSignal = 3,
        RereferencedSignal = 4,
        SelectInputSignal = 5,
        RecordingProperties = 6,
        Workflows = 7,
        Properties = 8,
        Periods = 9,

        MarkerNotes = 10,
        ToolsOptions = 11,
        ToolsPlugins = 12,
        RecordingExport = 13,
        ArchiveRecording = 14,
        Powerbands = 15
    }
}
