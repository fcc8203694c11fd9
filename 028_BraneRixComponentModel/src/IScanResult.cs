/*
 * One scanned recording: its info, scan type, file lists, version and format flags, plus loggers
 * and a scoring owner that can be set.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
namespace BraneRix.ComponentModel
{
    public interface IScanResult
    {
        IRecording LoadRecording();

        IRecording LoadRecording(LoadOptions options);

        /// <summary>
        /// LoadData fills four ref containers (signals, scorings, media channels and device
        /// events), and a second overload also takes LoadOptions, just as LoadRecording does.
        /// </summary>
        void LoadData(ref ISignals signals, ref ScoringsTemp scorings, ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents);

        void LoadData(LoadOptions options, ref ISignals signals, ref ScoringsTemp scorings, ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents);

        RecordingTemplate GetRecordingTemplate();

        IRecordingInfo Info { get; }

        string ScanType { get; }

        string [] DataFiles { get; }

        string [] Files { get; }

        bool IsNativeFormat { get; }

        bool IsFolderBased { get; }

        System.Version Version { get; }

        bool IsInfoLoaded { get; }

        ILogger Logger { get; set; }
        
        ILoadLogger LoadLogger { get; set;  }

        string ScoringOwner { get; set; }
    }
}
