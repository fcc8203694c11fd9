/*
 * Carries the settings for one cloud task, from server address and credentials to device,
 * workspace and patient details, as plain settable properties with no validation or defaults.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class CloudTaskConfiguration
    {
        #region Public Properties

        public string Url { get; set; }
        public string DestinationFolder { get; set; }
        public string AuthToken { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string TaskId { get; set; }
        public IDownloadDevice DownloadDevice { get; set; }
        public DownloadDeviceInformation DownloadDeviceInformation { get; set; }
        public IApplication Application { get; set; }
        public IWorkspace Workspace { get; set; }
        public string CloudOximeterData { get; set; }
        public string JsonInput { get; set; }
        public string ProcessName { get; set; }
        /// <summary>
        /// Unset, PatientId is 0 and height and weight are 0.0, which cannot be told apart from
        /// real zero values; the strings start as null.
        /// </summary>
        public long PatientId { get; set; }
        public string PatientMr { get; set; }
        public string ProcessId { get; set; }
        public string ReasonToEndProcess { get; set; }
        public double PatientHeight { get; set; }
        public double PatientWeight { get; set; }
        public string DateString { get; set; }

        #endregion Public Properties
    }
}
