using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// IRecordingDownload will download a recording to a provided recording
	/// </summary>
	public interface IRecordingDownload
	{
        /// <summary>
        /// Occurs when when download has progressed.
        /// </summary>
		event EventHandler<RecordingDownloadEventArgs> ProgressUpdate;

        /// <summary>
        /// Occurs when downloading of data (EDF, ERS, ELS, ECR), have completed.
        /// </summary>
        /// <remarks>Signals will most likely be complete at this point, but this is not a guarantee.</remarks>
		event EventHandler<DownloadingArgs> DataDownloadComplete;

		/// <summary>
        /// Occurs when the audio download has completed.
        /// </summary>
		event EventHandler<DownloadingArgs> AudioDownloadComplete;

        /// <summary>
        /// Occurs when the download has completed.
        /// </summary>
        event EventHandler<DownloadingArgs> DownloadComplete;	// data + audioProgress

		/// <summary>
        /// Creates a recording based on this instances data and saves it.
		/// </summary>
		/// <param name="destinationPath">Where the recording will be created.</param>
		/// <param name="writeableFileFormat">The writeable file format to use.</param>
		/// <returns>An instance of a <see cref="IRecording"/>.</returns>
		IRecording CreateRecording(string destinationPath, IWriteableFileFormat writeableFileFormat);

		/// <summary>
		/// Initializes and starts the download preocess, downloads to a given recording.
		/// </summary>
		/// <param name="recording">The recording.</param>
		void DownloadRecordingTo(IRecording recording);

        /// <summary>
        /// Starts the download process, downloads to a given recording.
        /// </summary>
        /// <param name="recording">The recording to download to.</param>
		void DownloadRecordingToAsynch(IRecording recording);

		/// <summary>
		/// Cancels the download.
		/// </summary>
		/// <param name="forceCancel">If cancel should be forced</param>
		void CancelDownload(bool forceCancel);

		/// <summary>
		/// Gets a value indicating whether the recording data download has completed.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if recording data download is completed otherwise; <c>false</c>.
		/// </value>
		bool IsDataDownloadComplete { get; }

        /// <summary>
        /// Gets a value indicating whether audio download is complete.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if audio download is complete otherwise; <c>false</c>.
        /// </value>
		bool IsAudioDownloadComplete { get; }

		/// <summary>
		/// Gets a value indicating whether download was succsesfull.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if download was succsesfull otherwise; <c>false</c>.
		/// </value>
		bool IsDownloadSuccsesfull { get; }

		/// <summary>
		/// Gets periods of downloaded data and can be used after recording is downloaded to view if
		/// any data periods are missing. 
		/// </summary>
		/// <returns>A collection of periods. The collection is empty if no data has been downloaded.</returns>
		Periods GetDownloadPeriods();
    }
}
