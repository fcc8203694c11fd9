/*
 * Recording configuration that starts with a new SubjectInfo, defaults NewRecording to true and
 * carries a standby-mode flag.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.Devices {
    public class OnlineRecordingConfig : RecordingConfig {
        public bool NewRecording { get; set; } = true;
        public OnlineRecordingConfig() {
            SubjectInfo = new SubjectInfo();
        }

        public bool UseStandbyMode { get; set; }
    }
}
