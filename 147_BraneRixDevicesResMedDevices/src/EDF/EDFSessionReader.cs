using System;
using System.IO;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.ResMedDevices.EDF
{
    /// <summary>
    /// Class used to read physically stored EDF/EDF+ signals.
    /// Use this class to pull out raw signals.
    /// </summary>
    /// <remarks>
    /// This class only wraps the actual file access, so this class does
    /// not perform any runtime checks or contain any error checking,
    /// design by contract.
    /// </remarks>
    public class EDFSessionReader
    {
        #region Private constructor

        private readonly BinaryReader _reader;
        private readonly EDFHeader _header;

        private readonly long[] _offsets;
        private readonly long[] _numSamples;
        private readonly long _bytesPerRecord;
        private bool _isOpen;

        private readonly object SynchRoot = new object();

        internal EDFSessionReader(BinaryReader reader, EDFHeader header)
        {
            _isOpen = true;
            _reader = reader;
            _header = header;
            /* calculate offsets and number of samples per signal */
            long offset = 0;
            _offsets = new long[header.Signals.Count];
            _numSamples = new long[header.Signals.Count];
            for (int i = 0; i < header.Signals.Count; ++i)
            {
                _offsets[i] = offset * 2;
                offset += header.Signals[i].NumberOfSamplesInDataRecord;
                _numSamples[i] = header.NumDataRecords * header.Signals[i].NumberOfSamplesInDataRecord;
            }
            _bytesPerRecord = offset * 2;
        }

        /// <summary>
        /// When using EDF+ access, it is important that close is called.
        /// Can be called multiple times.
        /// </summary>
        internal void Close()
        {
            if (_reader != null && _isOpen)
            {
                _isOpen = false;
                _reader.Close();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The total number of signals in this session.
        /// </summary>
        public int NumberOfSignals
        {
            get { return _header.Signals.Count; }
        }

        /// <summary>
        /// Gets raw data 
        /// </summary>
        /// <param name="signalIndex">The index of the signal to be read.</param>
        /// <param name="startIndex">Index of the first sample to be returned.</param>
        /// <param name="size">The number of samples to be returned.</param>
        /// <returns>A byte array with <paramref name="size"/> Int16 samples.</returns>
        public byte[] GetRawData(int signalIndex, long startIndex, long size)
        {
            if (startIndex > _numSamples[signalIndex])
            {
                return new byte[0];
            }
            /* extract actual values to read */
            long actualLength =
                Math.Max(0, Math.Min(size, _numSamples[signalIndex] - startIndex));
            byte[] data = new byte[actualLength * 2];
            long numSamplesPerRecord = _header.Signals[signalIndex].NumberOfSamplesInDataRecord;
            long firstRecord = (uint)(Math.Floor((double)startIndex / numSamplesPerRecord));
            long lastRecord = (uint)(Math.Ceiling((double)(startIndex + actualLength) / numSamplesPerRecord));
            long firstSampleToReadInRecord = startIndex - (firstRecord * numSamplesPerRecord);
            long firstByteToRead = (firstRecord * _bytesPerRecord) + (firstSampleToReadInRecord * 2);
            long bytesLeftInRegularRecord = _bytesPerRecord - (numSamplesPerRecord * 2);
            lock (SynchRoot)
            {
                _reader.BaseStream.Seek(firstByteToRead + _offsets[signalIndex] +
                                        _header.RecordingHeaderSize,
                                        SeekOrigin.Begin);
                int offset = 0;
                for (long i = firstRecord; i < lastRecord; ++i)
                {
                    long firstSampleInRecord = Math.Min(Math.Max(i * numSamplesPerRecord,startIndex), startIndex+actualLength);
                    long lastSampleInRecord = Math.Min(Math.Max((i+1) * numSamplesPerRecord,startIndex), startIndex+actualLength) ;
                    byte[] bytesInRecord =
                        _reader.ReadBytes(
                          (int) ((lastSampleInRecord - firstSampleInRecord) * 2));
                    bytesInRecord.CopyTo(data, offset);
                    offset += bytesInRecord.Length;
                    _reader.BaseStream.Seek(bytesLeftInRegularRecord,
                                            SeekOrigin.Current);
                }
            }
            return data;
        }

        /// <summary>
        /// Reads the last data record.
        /// </summary>
        /// <returns></returns>
        internal byte[] ReadLastDataRecord()
        {
            // calculate the position of the last full record
            int div = (int)((this._reader.BaseStream.Length - this._header.RecordingHeaderSize) /
                      _bytesPerRecord);
            long pos = this._header.RecordingHeaderSize + (div - 1) * _bytesPerRecord;
            this._reader.BaseStream.Seek(pos, SeekOrigin.Begin);
            // read the last full record.
            byte[] bytes = _reader.ReadBytes((int) _bytesPerRecord);
            return bytes;
        }

        #endregion
    }
}
