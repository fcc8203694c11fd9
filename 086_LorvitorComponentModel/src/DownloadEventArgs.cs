/*
 * Read-only event data for download progress: per-item and overall progress, plus the current
 * message and the completed downloads.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ComponentModel
{
    public class DownloadEventArgs : EventArgs
    {
        /// <summary>
        /// Progress comes before overallProgress. Both are double, so swapped arguments still
        /// compile.
        /// </summary>
        public DownloadEventArgs(double progress, double overallProgress, DownloadMessages downloadMessage, DownloadMessages completed)
        {
            OverallProgress = overallProgress;
            Progress = progress;
            DownloadMessage = downloadMessage;
            CompletedDownloads = completed;
        }

        public double Progress { get; }

        public double OverallProgress { get; }

        public DownloadMessages DownloadMessage { get; }

        public DownloadMessages CompletedDownloads { get; }
    }
}
