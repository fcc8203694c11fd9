namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Keys of a device event marker's properties (DeviceEvent writes them, DeviceEventExtensions reads them).
    /// Written for this build (the class stood in no part); "EventType" as 008's device decoder names it.
    /// </summary>
    public static class PropertyKeys
    {
        public const string EVENT_TYPE = "EventType";
        public const string TIME_STAMP = "TimeStamp";
        public const string COMMENT = "Comment";
    }
}
