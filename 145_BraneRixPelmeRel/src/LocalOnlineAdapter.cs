/*
 * Creates an online recording in a local folder: CreateRecording builds online recording info,
 * derives a download path from it, makes sure that folder exists, and returns an empty recording
 * stored there as an already completed task. The other members do nothing or return null.
 */
using Lorvitor.ComponentModel;
using System;
using System.IO;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using BraneRix.DataEngine.FileFormat;

namespace BraneRix.PelmeRel
{
    /*
     * Online recording adapter that creates the recording in a local directory
     */
    public class LocalOnlineAdapter : IOnlineRecordingAdapter
    {
        public Room SelectedRoom { get; set; }
        public EventHandler<ConfigurationData> ConfigurationInfoChanged { get; set; }

        public Task<IRecording> CreateRecording(IWriteableFileFormat fileFormat, IPlugin[] derivedSignalPlugins, string recordingId, string downloadFolder)
        {
            // Only the ID and online flag are set, so the path below uses whatever start time and
            // subject info RecordingInfo starts with.
            RecordingInfo recInfo = new RecordingInfo()
            {
                RecID = recordingId,
                IsOnline = true
            };

            // build local download path
            var path = RecordingCreator.GetDownloadPath(downloadFolder, recInfo.RecordingStart, recInfo.RecID, recInfo.SubjectInfo, true);
            // The folder must exist before storage and the empty recording are placed in it.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            recInfo.Storage = new RecordingStorage(path, "Data");
            var x = RecordingCreator.CreateEmpty(path, fileFormat, recInfo, derivedSignalPlugins, true);
            x.IsOnlineRecording = true;
            // No asynchronous work happens here; the task is already complete when returned.
            return Task.FromResult(x);
        }

        public Task FinishTask()
        {
            return Task.CompletedTask;
        }

        public ISubjectInfo SubjectInfo
        {
            get
            {
                return null;
            }
        }

        public ConfigurationData ConfigData
        {
            get
            {
                return null;
            }
        }

        public void NotifyRecordingStatus(object sender, Lorvitor.ComponentModel.Mode.OnlineRecordingMode e)
        {

        }
    }
}
