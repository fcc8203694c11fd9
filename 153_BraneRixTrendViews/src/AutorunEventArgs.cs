/*
 * Event data for an autorun notification: drive path, content type, label and serial number, all
 * fixed at construction and exposed read-only.
 */
using System.ComponentModel;

namespace BraneRix.TrendViews
{
    public class AutorunEventArgs : CancelEventArgs
    {
        private string _drivePath;
        private AutorunContent _contentType;
        private string _label;
        private int _serialNumber;

        #region Properties
        public string DrivePath
        {
            get { return _drivePath; }
        }

        public AutorunContent ContentType
        {
            get { return _contentType; }
        }

        public string Label
        {
            get { return _label; }
        }

        public int SerialNumber
        {
            get { return _serialNumber; }
        }
        #endregion

        /// <summary>
        /// The base CancelEventArgs constructor starts Cancel as false; handlers can set it, since
        /// it stays writable.
        /// </summary>
        public AutorunEventArgs(string drivePath, AutorunContent contentType, string label, int serial)
            : base()
        {
            _contentType = contentType;
            _drivePath = drivePath;
            _label = label;
            _serialNumber = serial;
        }
    }
}
