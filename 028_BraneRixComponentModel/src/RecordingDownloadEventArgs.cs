using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Event args used for reporting progress when downloading a recording.
	/// </summary>
	public class RecordingDownloadEventArgs : System.EventArgs
	{
        /// <summary>
        /// Gives status of copying
        /// </summary>
        public enum CopyStatus
        {
            /// <summary>
            /// No information
            /// </summary>
            None,
            /// <summary>
            /// Copying data files
            /// </summary>
            CopyingData,
            /// <summary>
            /// Copying audio in recording
            /// </summary>
            CopyingAudio
        }

        // Attributes
        private double dataProgress,    // Progress for copying data files
                        audioProgress,  // Progress for copying audio in recording
                        totalProgress;  // Total progress, combined data and audioProgress
        private string fileName;        // Source file being copied, the EDF
        /// <summary>
        /// None is the first member, so it is also the default value of a CopyStatus.
        /// </summary>
        private CopyStatus status;      // Current copy status

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataProgress">Copy progress, data files in the recording.</param>
		/// <param name="audioProgress">Copy progress, audio samples in the recording.</param>
		/// <param name="totalProgress">Combined copy progress.</param>
		/// <param name="filename">The filename of the EDF being copied.</param>
		/// <param name="message">A message representing the current copy state.</param>
		public RecordingDownloadEventArgs(double dataProgress, double audioProgress, double totalProgress, string filename, CopyStatus message)
		{
			// Values are stored as given: no range is checked, and the total is not worked out
			// from data and audio progress here, so the caller must keep the three consistent.
			this.dataProgress = dataProgress;
			this.audioProgress = audioProgress;
			this.totalProgress = totalProgress;
			this.fileName = filename;
			// The parameter named message carries the CopyStatus, not text.
			this.status = message;
		}

        /// <summary>
        /// Gets the progress for copying the audio data in this recording.
        /// </summary>
        /// <value>The progress for copying the audio data in this recording.</value>
		public double AudioProgress
		{
			get { return audioProgress; }
		}

		/// <summary>
		/// Gets the progress for copying the data in this reording.
		/// </summary>
		/// <value>The progress for copying the data in this recording.</value>
		public double DataProgress
		{
			get { return dataProgress; }
		}

		/// <summary>
		/// Gets the total progress for copying the recording.
		/// </summary>
		/// <value>The total progress for copying this recording.</value>
		public double TotalProgress	// based on dataProgress and audioProgress
		{
			// Only returns what the constructor received; nothing here recomputes it.
			get { return totalProgress; }
		}

		/// <summary>
		/// Gets the file name of the source file being copied.
		/// </summary>
		/// <value>The file name.</value>
		public string FileName	// the source file name being copied
		{
			get { return fileName; }
		}

		/// <summary>
		/// Gets the status of the copy operation.
		/// </summary>
		/// <value>The copy operations status.</value>
		public CopyStatus Status	// message regarding process
		{
			get { return status; }
		}

        /// <summary>
        /// Makes a clone of the event args
        /// </summary>
        /// <returns>new instance</returns>
        public RecordingDownloadEventArgs Clone()
        {
            // All five fields are value types or strings, which are immutable, so the copy shares
            // nothing that can change under it.
            return new RecordingDownloadEventArgs(dataProgress, audioProgress, totalProgress, fileName, status);
        }
	}
}
