/*
 * Values are explicit, so stored numbers stay stable whatever the member order, and they are not
 * in declaration order: LorvitorDevice is 10, RecordingStation 11 and Dongle 12, listed last.
 * Record, RecordingDevice and Imported all equal DownloadRecorder (2), so a switch with case
 * labels for both an alias and its target does not compile.
 */
namespace Lorvitor.ComponentModel
{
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
        RecordingStation = 11,
        LorvitorDevice = 10,
        Sensor = 13,
        MIFI = 14, VitalSign = 15, SPP_OTHERS = 16, AcquisitionDevice = 17,
        Waveform = 18,
        Bluetooth = 19,
        Virtual = 23,
        SleepProMeasurementDevice = 20, Polysomnography = 21, Polysomnography1 = 22,
        Patient = 24,
        NonSpecificPurpose = Other,
        Record = DownloadRecorder,
        RecordingDevice = DownloadRecorder, Imported = DownloadRecorder,
        DC_Video = VideoCamera, PAP = Flowgenerator, Main = OnlineRecorder, Mainkit = 25,
        Dongle = 12
    }
}
