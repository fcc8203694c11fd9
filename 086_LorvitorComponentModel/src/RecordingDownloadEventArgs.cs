/*
 * Event data for a recording download: separate data, audio and total progress values, the file
 * name, and a CopyStatus saying which part is being copied. All values are set once in the
 * constructor and are exposed through getters only.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class RecordingDownloadEventArgs : EventArgs
    {
        public RecordingDownloadEventArgs(double dataProgress, double audioProgress, double totalProgress, string filename, CopyStatus message)
        {
            _dataProgress = dataProgress;
            _audioProgress = audioProgress;
            _totalProgress = totalProgress;
            _fileName = filename;
            _message = message;

        }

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

        public String FileName
        {
            get { return _fileName; }
        }

        public CopyStatus Status
        {
            get { return _message; }
        }

        /// <summary>
        /// Builds a new instance from the same five stored values, giving a separate object with
        /// equal contents.
        /// </summary>
        public RecordingDownloadEventArgs Clone()
        {
            return new RecordingDownloadEventArgs(_dataProgress, _audioProgress, _totalProgress, _fileName, _message);
        }

        /// <summary>
        /// Tells whether a copy is under way and whether it is copying data or audio. It is stored
        /// in _message and exposed as Status.
        /// </summary>
        public enum CopyStatus
        {
            None,
            CopyingData,
            CopyingAudio
        };

        private double _dataProgress, _audioProgress, _totalProgress;
        private string _fileName;
        private CopyStatus _message;

    }
}
