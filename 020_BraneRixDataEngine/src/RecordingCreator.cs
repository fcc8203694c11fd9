using System;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Creates recordings and their folders: the folder a download goes to, a recording with one
    /// writable signal per template channel, an empty one that signals are added to while it is
    /// recorded, and the free space check DiskSpaceMonitor (and the device parts) make before writing.
    /// </summary>
    public static partial class RecordingCreator
    {
        /// <summary>
        /// A new recording in the folder with one writable signal per channel of the template, made
        /// by the file format; the folder is created when missing.
        /// </summary>
        public static IRecording Create(string path, IWriteableFileFormat fileFormat, RecordingTemplate template, ISubjectInfo subjectInfo)
        {
            Directory.CreateDirectory(path);
            var info = new RecordingInfo(new RecordingStorage(path, "Data")) { SubjectInfo = subjectInfo ?? new SubjectInfo() };
            var signals = fileFormat.CreateSignals(path, template, true, false);
            var files = signals.OfType<IWritableSignal>().Select(s => s.Path).ToArray();
            return new Recording(info, signals, new Lorvitor.ScoringEngine.Scorings(new WritableDeviceEvents()), new MediaChannels(), files) { FileFormat = fileFormat };
        }

        /// <summary>
        /// A recording without signals for the info, in the folder (created when missing); its signal
        /// factory writes derived signals in the file format and uses the derived-signal plugins.
        /// </summary>
        public static IRecording CreateEmpty(string path, IWriteableFileFormat fileFormat, IRecordingInfo info, IPlugin[] derivedSignalPlugins, bool calculateDerivedAfterDownload = false)
        {
            Directory.CreateDirectory(path);
            var recording = new Recording(info, new Signals(), new Lorvitor.ScoringEngine.Scorings(new WritableDeviceEvents()), new MediaChannels(), null);
            recording.Signals.Factory = new SignalManager(calculateDerivedAfterDownload);
            recording.Signals.Factory.SetWritableFileFormat(fileFormat, path);
            recording.Signals.Factory.SetDerivedSignalPlugins(derivedSignalPlugins ?? new IPlugin[0]);
            recording.FileFormat = fileFormat;
            return recording;
        }

        /// <summary>
        /// The folder of a download under downloadFolder (the user's documents when empty), named
        /// from the start time (now when unknown) and the subject (or the recording id): e.g.
        /// "20240301T220000 Smith".
        /// With unique, an existing folder gets a counter: "... (2)", "... (3)".
        /// </summary>
        public static string GetDownloadPath(string downloadFolder, DateTime? recordingStart, string recordingId, ISubjectInfo subjectInfo, bool unique)
        {
            if (string.IsNullOrEmpty(downloadFolder))
                downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var who = !string.IsNullOrWhiteSpace(subjectInfo?.DisplayName) ? subjectInfo.DisplayName : recordingId;
            var name = (recordingStart ?? DateTime.Now).ToString("yyyyMMdd'T'HHmmss") + (string.IsNullOrWhiteSpace(who) ? "" : " " + who.Trim());
            name = string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            var path = Path.Combine(downloadFolder, name);
            for (int n = 2; unique && Directory.Exists(path); n++)
                path = Path.Combine(downloadFolder, name + " (" + n + ")");
            return path;
        }

        /// <summary>
        /// Free bytes (available to this user) and total bytes of the drive that holds the folder;
        /// false, with both 0, when the drive cannot be read.
        /// </summary>
        public static bool DriveFreeBytes(string folderName, out ulong freeBytesAvailable, out ulong totalNumberOfBytes)
        {
            freeBytesAvailable = 0;
            totalNumberOfBytes = 0;
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folderName)));
            if (!drive.IsReady)
                return false;
            freeBytesAvailable = (ulong)drive.AvailableFreeSpace;
            totalNumberOfBytes = (ulong)drive.TotalSize;
            return true;
        }
    }
}
