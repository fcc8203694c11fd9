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
        MIFI = 14, VitalSign = 15, SPP_OTHERS = 16, AcquisitionDevice = 17, // 146's TCM4/TCM40 (written for another version of the model); new numbers
        Waveform = 18, // 100's LoFlo capnograph; a new number
        Bluetooth = 19, // 044's FingerLink (a device the dock relays over Bluetooth); a new number
        Virtual = 23, // 099's virtual A1 SAS device entry; a new number
        SleepProMeasurementDevice = 20, Polysomnography = 21, Polysomnography1 = 22, // 096's R40 amplifier (device, plugin, device information); new numbers
        Patient = 24, // 149's SenTec SDM; a new number
        NonSpecificPurpose = Other, // 098's C1 ADC device (the access point's analog inputs)
        Record = DownloadRecorder, // 145's start page: a recorder connected for download opens the results page
        RecordingDevice = DownloadRecorder, Imported = DownloadRecorder, // 098's A1 portable and drive download devices
        DC_Video = VideoCamera, PAP = Flowgenerator, Main = OnlineRecorder, Mainkit = 25, // names 140 uses (a PSG kit: a new number)
        Dongle = 12 // 055's RoomController: a room may hold several (exempt from its one-device-per-type rule); a new number
    }
}
