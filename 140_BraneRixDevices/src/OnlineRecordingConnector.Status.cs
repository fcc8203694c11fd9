using System;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;

namespace BraneRix.Devices
{
    // The rest of OnlineRecordingConnector, written from its callers: the recording's writer and the access point's and
    // the recorder's status changes.
    public partial class OnlineRecordingConnector
    {
        /// <summary>One writer for the recording (made on first use); a resumed recording's writer appends.</summary>
        private IRecordingWriter GetRecordingWriter()
        {
            return _recordingWriter ?? (_recordingWriter = new RecordingWriter(Recording, !Config.NewRecording));
        }

        /// <summary>The access point is back online after it was lost: the recorder's serial and the channel definitions go to it again.</summary>
        private void C1StatusChanged(OnlineStatusChangeEventArgs e)
        {
            _logger.Info($"C1 status: {e.OldStatus} -> {e.Status}");
            if (e.Status == OnlineStatus.Online && e.OldStatus != OnlineStatus.Online)
            {
                OnC1Reconnected();
            }
        }

        /// <summary>
        /// The recorder came online while the preview was being (re)started in standby: its configuration has been uploaded,
        /// the standby dialog shows it connected and the preview runs (from now on the presence checks wait their 10 seconds).
        /// </summary>
        private void A1StatusChanged(OnlineStatusChangeEventArgs e)
        {
            _logger.Info($"A1 status: {e.OldStatus} -> {e.Status}");
            if (e.Status == OnlineStatus.Online && Mode == OnlineRecordingMode.ReStartViewing)
            {
                _readyTime = DateTime.Now;
                NotifyConfigUploaded();
                StandbyDialog.SetRecorderConnected();
                _command = OnlineRecordingCommand.StartViewing;
            }
        }
    }
}
