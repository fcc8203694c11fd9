/*
 * Implements an online recording adapter that works on the local disk. It creates an empty
 * recording in a download folder and marks a folder as holding a recording in progress by means of
 * a flag file. Subject info and configuration data are always null, and the task-returning methods
 * complete synchronously.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using log4net;
using BraneRix.DataEngine.FileFormat;

namespace BraneRix.DataEngine
{
    public class LocalOnlineAdapter : IOnlineRecordingAdapter
    {
        public Room SelectedRoom { get; set; }
        public ISubjectInfo SubjectInfo { get { return null; } }
        public ConfigurationData ConfigData { get { return null; } }
        public EventHandler<ConfigurationData> ConfigurationInfoChanged { get; set; }

        public Task<IRecording> CreateRecording(IWriteableFileFormat fileFormat, IPlugin[] derivedSignalPlugins, string recordingId, string downloadFolder = null)
        {
            // Only the id and the online flag are set; RecordingStart and SubjectInfo keep their
            // defaults when the download path is built.
            var info = new RecordingInfo { RecID = recordingId, IsOnline = true};
            var directoryPath = RecordingCreator.GetDownloadPath(downloadFolder, info.RecordingStart, info.RecID, info.SubjectInfo, true);

            // The folder must exist before the storage and the empty recording are created in it.
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            info.Storage = new RecordingStorage(directoryPath, "Data");
            IRecording recording = RecordingCreator.CreateEmpty(directoryPath, fileFormat, info, derivedSignalPlugins);
            recording.IsOnlineRecording = true;
            // All work is done synchronously, and the recording is returned in an already
            // completed task.
            return Task.FromResult(recording);
        }

        public Task FinishTask()
        {
            return Task.CompletedTask;
        }

        public void FlagRecordingIsInProgress(bool setToInProgress, string path)
        {
            // The flag file lives directly inside the given recording folder.
            var orcFilePath = Path.Combine(path, ".lorvitorTemp.orc");
            bool tempFileExists = File.Exists(orcFilePath);

            // Setting the flag writes the file whether or not it already exists; write failures
            // are logged and not thrown.
            if (setToInProgress)
            {
                //Create .lorvitorTemp.orc
                try
                {
                    File.WriteAllText(orcFilePath, "11");
                }
                catch (Exception e)
                {
                    _logger.Error("Could not create online recording in progress flag file.", e);
                }
            }
            else if (!setToInProgress && tempFileExists)
            {
                //Delete .lorvitorTemp.orc
                try
                {
                    File.Delete(orcFilePath);
                }
                catch (Exception)
                {
                    _logger.Error("Could not delete online recording in progress flag file.");
                }
            }
        }

        public void NotifyRecordingStatus(object sender, OnlineRecordingMode e)
        {
            
        }

        private static ILog _logger = LogManager.GetLogger(typeof(LocalOnlineAdapter));
    }
}
