// Written from its caller: the two members of RecordingCreator that DeviceUIActions calls (GetDownloadPath for a
// download device, CreateFromDevice); the rest of the class is RecordingCreator.cs.
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public static partial class RecordingCreator
    {
        /// <summary>
        /// The folder a download device's recording goes to under downloadFolder (named from its first
        /// recording period's start and its subject or recording id, made unique); the folder is created.
        /// </summary>
        public static string GetDownloadPath(string downloadFolder, IDownloadDevice device)
        {
            var periods = device.RecordingPeriods;
            var start = periods != null && periods.Count > 0 ? periods.First.From : (System.DateTime?)null;
            var path = GetDownloadPath(downloadFolder, start, device.RecordingID, device.SubjectInfo, true);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// An empty recording in the folder for what the device holds (its id, subject, device info,
        /// template and start/stop times), which the device then fills (DownloadAsync after the workspace
        /// opens it). The plugins go to its signal factory (it takes the derived-signal ones).
        /// </summary>
        public static IRecording CreateFromDevice(string path, IDownloadDevice device, IWriteableFileFormat fileFormat, IPlugin[] plugins, bool calculateDerivedAfterDownload)
        {
            var info = new RecordingInfo(new RecordingStorage(path, "Data")) { RecID = device.RecordingID };
            if (device.SubjectInfo != null)
                info.SubjectInfo = device.SubjectInfo;
            if (device.DeviceInfo != null)
                info.DeviceInfo = device.DeviceInfo;
            if (device.RecordingTemplate != null)
                info.RecordingTemplates.Add(device.RecordingTemplate);
            var periods = device.RecordingPeriods;
            if (periods != null && periods.Count > 0)
                info.SetStartAndStopTimes(periods.First.From, periods.Max(p => p.To));
            return CreateEmpty(path, fileFormat, info, plugins, calculateDerivedAfterDownload);
        }
    }
}
