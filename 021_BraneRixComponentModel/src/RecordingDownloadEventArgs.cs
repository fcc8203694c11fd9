/*
 * Immutable progress report for a recording download. It carries separate progress values for
 * data, audio and the total, the name of the file being copied, and the copy phase under way. All
 * values are fixed at construction and can only be read afterwards. Clone builds a new instance
 * holding the same values.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class RecordingDownloadEventArgs : EventArgs
    {
        #region Construction
        public RecordingDownloadEventArgs( double dataProgress, double audioProgress, double totalProgress, string filename, CopyStatus message )
        {
            _dataProgress = dataProgress;
            _audioProgress = audioProgress;
            _totalProgress = totalProgress;
            _fileName = filename;
            _message = message;
        }
        #endregion

        #region Public Members
        public double AudioProgress
        {
            get { return _audioProgress; }
        }

        public double DataProgress
        {
            get { return _dataProgress; }
        }

        public double TotalProgress
        {
            get { return _totalProgress; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public CopyStatus Status
        {
            get { return _message; }
        }

        /// <summary>
        /// Passes every field back through the constructor, so the copy is a separate object with
        /// equal values.
        /// </summary>
        public RecordingDownloadEventArgs Clone()
        {
            var clone = new RecordingDownloadEventArgs(_dataProgress, _audioProgress, _totalProgress, _fileName, _message);
            return clone;
        }
        #endregion

        #region Private Members
        private double _dataProgress;
        private double _audioProgress;
        private double _totalProgress;
        private string _fileName;
        private CopyStatus _message;

        #endregion

        #region Public Enums
        public enum CopyStatus
        {
            /// <summary>
            /// None is the zero default, and the other two members get 1 and 2 implicitly.
            /// </summary>
            None = 0,
            CopyingData,    // Analysis data files are being copied
            CopyingAudio    // Audio files are being copied
        }
        #endregion
    }
}
