/*
 * Bundles what a progress display needs for a signal download: the record number, the download
 * task, a Progress<double> for updates, and fixed localized labels for running, success and
 * failure.
 */
using System;

using Lorvitor.CommonStrings;

using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
    public class DownloadSignalsProgressBarArgs : EventArgs, ILorvitorCloudProgressBarArgs
    {
        public DownloadSignalsProgressBarArgs(string medicalRecord, Task<bool> downloadTask, Progress<double> downloadProgress)
        {
            MrNumber = medicalRecord;
            ProgressTask = downloadTask;
            Progress = downloadProgress;
        }

        public string MrNumber { get; }
        public Task<bool> ProgressTask { get; }
        /// <summary>
        /// Progress&lt;double&gt; raises ProgressChanged on the synchronization context captured
        /// where the caller constructed it.
        /// </summary>
        public Progress<double> Progress { get; }

        public string SuccessfulStatusLabel
        {
            get { return Strings.DownloadComplete; }
        }
        public string RunningStatusLabel
        {
            get { return Strings.DownloadingSignals; }
        }
        public string FailedStatusLabel
        {
            get { return Strings.FailedToDownloadSignals; }
        }
    }
}
