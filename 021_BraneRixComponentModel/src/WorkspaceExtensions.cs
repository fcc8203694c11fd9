/*
 * Extension helpers that answer time and status questions about a workspace from its device
 * status, current device and period collections, plus a factory that wraps the workspace in
 * KnownSignals.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public static class WorkspaceExtensions
    {
        /// <summary>  Days in the recording, as known now.</summary> 
        public static Days GetDays(this IWorkspace workspace)
        {
            // With no device or an online one, days come from the recording's own signals. While
            // downloading, days come from the device's reported recording periods, or from an
            // empty set if the device is not a download device. Any other status throws
            // ArgumentOutOfRangeException.
            switch (workspace.DeviceStatus)
            {
                case DeviceStatus.None:
                case DeviceStatus.Online:
                    return Days.From(workspace.Recording.Signals.ToPeriods());

                case DeviceStatus.Downloading:
                    if (workspace.CurrentDevice is IDownloadDevice)
                    {
                        Periods periods = ((IDownloadDevice)(workspace.CurrentDevice)).RecordingPeriods;
                        return Days.From(periods);
                    }
                    return Days.From(new Periods());
            }
            throw new ArgumentOutOfRangeException();
        }

        public static Period[] GetAnalysisPeriods(this IWorkspace workspace)
        {
            // While the device records, only a clone of the active period is analysed, so changes
            // made to the result do not reach the workspace's active period.
            if (workspace.CurrentDevice.IsRecording())
            {
                List<Period> periods =
                    new List<Period> { (Period)workspace.Periods.Active.Clone()};
                return periods.ToArray();
            }
            return workspace.Periods.Analysis.ToArray();
        }

        public static RecordingDownloadStatus GetRecordingDownloadStatus(this IWorkspace workspace)
        {
            // The checks run in order of priority: downloading first, then recording, then
            // complete.
            if (workspace.CurrentDevice is IDownloadDevice && (workspace.CurrentDevice as IDownloadDevice).IsDownloading)
                return RecordingDownloadStatus.Downloading;

            if (workspace.CurrentDevice.IsRecording())
                return RecordingDownloadStatus.Recording;

            return RecordingDownloadStatus.DownloadComplete;
        }

        public static KnownSignals ListKnownSignals(this IWorkspace workspace)
        {
            return new KnownSignals(workspace);
        }
    }
}
