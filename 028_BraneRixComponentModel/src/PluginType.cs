/*
 * Kinds of plugin, numbered explicitly from 0 to 20, so each member's integer value does not
 * depend on declaration order.
 */
namespace BraneRix.ComponentModel
{
    public enum PluginType
    {
        FileFormat = 0,
        Detector = 1,
        Sheet = 2,
        Report = 3,
        ReportPart = 4,
        ToolView = 5,
        TaskWindow = 6,
        PropertyEditor = 7,
        DerivedSignal = 8,
        Device = 9,
        RecordingExport = 10,
        StatisticsField = 11,
        WorkflowTask = 12,
        Tool = 13,
        Options = 14,
        DataExchange = 15,
        Parameters = 16,
        DataDecrypter = 17,
        DeviceUI = 18,
        ImportExportSettings = 19,
        Services = 20
    }
}
