/*
 * Bundles progress display data for uploading a recording: record number, upload task and
 * Progress<double>, plus labels where running and failure mention the target server path kept in a
 * private field.
 */
using System;
using Lorvitor.CommonStrings;

using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
    public class UploadRecordingProgressBarArgs : EventArgs, ILorvitorCloudProgressBarArgs
    {
        private readonly string _serverPath;

        public UploadRecordingProgressBarArgs(string medicalRecord, string serverPath, 
                                              Task<bool> uploadTask, Progress<double> uploadProgress)
        {
            _serverPath = serverPath;
            MrNumber = medicalRecord;
            ProgressTask = uploadTask;
            Progress = uploadProgress;
        }

        public string MrNumber { get; }
        public Task<bool> ProgressTask { get; }
        public Progress<double> Progress { get; }

        public string RunningStatusLabel
        {
            // string.Format places _serverPath into the localized text's placeholder on every
            // read.
            get { return string.Format(Strings.UploadingRecordingToServer, _serverPath); }
        }

        public string FailedStatusLabel
        {
            get { return string.Format(Strings.UploadToServerFailed, _serverPath); }
        }

        public string SuccessfulStatusLabel
        {
            // Unlike the other two labels, the success text does not include the server path.
            get { return Strings.UploadSuccessful; }
        }
    }
}
