namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Device kinds numbered explicitly from 1 to 10, so the default value 0 matches no member.
    /// </summary>
    public enum DeviceCategory
    {
        OnlineRecorder = 1,
        DownloadRecorder = 2,
        Flowgenerator = 3,
        Oximeter = 4,
        CO2 = 5,
        VideoCamera = 6,
        Sensor = 7,
        Auxilary = 8,
        AccessPoint = 9,
        Other = 10
    }
}
