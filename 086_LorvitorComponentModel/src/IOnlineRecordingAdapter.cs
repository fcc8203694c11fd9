using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel.Mode;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Links an online recording to a room and configuration.
    /// </summary>
    public interface IOnlineRecordingAdapter
    {
        /// <summary>
        /// Room the recording uses.
        /// </summary>
        Room SelectedRoom { get; set; }

        /// <summary>
        /// Marks the beginning of the online recording
        /// </summary>
        /// <param name="fileFormat"></param>
        /// <param name="derivedSignalsPlugins"></param>
        Task<IRecording> CreateRecording(IWriteableFileFormat fileFormat, IPlugin[] derivedSignalsPlugins,
            string recordingId, string downloadFolder = null);

        /// <summary>
        /// Informs recording adapter to clean-up
        /// </summary>
        /// <returns></returns>
        Task FinishTask();

        /// <summary>
        /// Information about the recorded subject.
        /// </summary>
        ISubjectInfo SubjectInfo { get; }

        /// <summary>
        /// Current configuration.
        /// </summary>
        ConfigurationData ConfigData { get; }

        /// <summary>
        /// Handles changes of the recording mode.
        /// </summary>
        void NotifyRecordingStatus(object sender, OnlineRecordingMode e);

        /// <summary>
        /// Handler called when the configuration changes.
        /// </summary>
        EventHandler<ConfigurationData> ConfigurationInfoChanged { get; set; }

        /// <summary>
        /// Marks a recording as running or stopped at the given path.
        /// </summary>
        void FlagRecordingIsInProgress(bool isInProgress, string path);
    }
}
