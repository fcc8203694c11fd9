namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Keys of a device event marker's properties (DeviceEvent writes them, DeviceEventExtensions reads them).
    /// Written from its callers; "EventType" as the device decoder names it.
    /// </summary>
    public static class PropertyKeys
    {
        public const string EVENT_TYPE = "EventType";
        public const string TIME_STAMP = "TimeStamp";
        public const string COMMENT = "Comment";
    }
}
