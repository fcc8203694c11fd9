/*
 * Small shared enums with explicit values: create-data action, data continuity and ExG channel
 * kind.
 */
namespace BraneRix.DataEngine
{
    public enum CreateDataOptions
    {
        NoAction = 0,
        AddToRecording = 1
    }

    public enum DataType
    {
        Continuous = 0,
        Discontinuous = 1
    }

    public enum ExGType
    {
        Unknown = 0,
        EEGorEOG = 1,
        EMG = 2
    }
}
