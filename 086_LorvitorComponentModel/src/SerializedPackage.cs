using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Class containing data packaged and serialized by the SerialPackager.
    /// </summary>
    [Serializable]
    public class SerializedPackage
    {
        #region Instance Members
        /// <summary>
        /// Device identifier
        /// </summary>
        public int DeviceID { get; private set; }

        /// <summary>
        /// Raw serialized data.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Timestamp for the data.
        /// </summary>
        public DateTime? TimeStamp { get; private set; }

        /// <summary>
        /// Source of the data.
        /// </summary> 
        public StreamSource DataSource { get; private set; }

        /// <summary>
        /// Format of the data (mime-type)
        /// </summary>
        public string DataFormat { get; private set; }
        #endregion

        #region Instantiation
        /// <summary>
        /// Creates a serialized package.
        /// </summary>
        public SerializedPackage(int id, byte[] data, DateTime timeStamp)
        {
            DeviceID = id;
            Data = data;
            DataSource = StreamSource.Data;
            TimeStamp = timeStamp;
        }

        /// <summary>
        /// Creates a serialized package.
        /// </summary>
        public SerializedPackage(int id, byte[] data, StreamSource dataSource, DateTime timeStamp)
        {
            DeviceID = id;
            Data = data;
            DataSource = dataSource;
            TimeStamp = timeStamp;
        }

        /// <summary>
        /// Creates a serialized package.
        /// </summary>
        public SerializedPackage(int id,string dataFormat, byte[] data)
        {
            DeviceID = id;
            DataFormat = dataFormat;
            Data = data;
            DataSource = StreamSource.Data;
        }

        /// <summary>
        /// Creates a serialized package without data.
        /// </summary>
        public SerializedPackage(int id, string dataFormat, DateTime timeStamp)
        {
            DeviceID = id;
            DataFormat = dataFormat;
            TimeStamp = timeStamp;
            DataSource = StreamSource.Data;
        }
        #endregion
    }
}
