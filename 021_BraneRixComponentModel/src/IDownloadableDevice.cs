namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines interface for devices that are downloadable.
    /// </summary>
    public interface IDownloadableDevice
    {
        /// <summary>
        /// Initializes the device with the default subject if none or a scheduled subject, starts the device.
        /// </summary>
        /// <param name="workspace"></param>
        void Start( IWorkspace workspace );

        /// <summary>
        /// Starts the device for a given subject; scheduledSubject tells whether the subject was
        /// set ahead of time.
        /// </summary>
        void Start( IWorkspace workspace, ISubjectInfo subjectInfo, bool scheduledSubject );

        /// <summary>
        /// Downloads the recording to a location the implementation picks.
        /// </summary>
        void Download( IWorkspace workspace );

        /// <summary>
        /// Downloads recording from the device to the specified path.
        /// </summary>
        /// <param name="workspace"></param>
        void Download( IWorkspace workspace, string path );

        /// <summary>
        /// Reports whether this device's study has already been copied into the workspace, so a
        /// repeat download can be avoided.
        /// </summary>
        bool HasStudyBeenDownloaded( IWorkspace workspace );

        /// <summary>
        /// Determines if device is recording.
        /// </summary>
        bool IsRecordingPending {
            get;
            }

        /// <summary>
        /// True if the device recorded at least one trigger.
        /// </summary>
        bool ContainsStudy {
            get;
            }
        }
}
