namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Values start at 1, so the default 0 is not a valid category.
    /// </summary>
    public enum DeviceCategory
    {
        OnlineRecorder = 1,
        DownloadRecorder = 2,
        Flowgenerator = 3,
        Oximeter = 4,
        CO2 = 5,
        VideoCamera = 6,
        AccessPoint = 7,
        Other = 8,
        EEGAmplifier = 9,
        RecordingStation = 11, // 155's Devices keeps recording stations out of its scanned list
        LorvitorDevice = 10, // 020's download-device utilities name the program's own recorders so
        Sensor = 13, // 098's A1 portable device (028's DeviceCategory has it); a new number
        Dongle = 12 // 055's RoomController: a room may hold several (exempt from its one-device-per-type rule); a new number
    }
}
