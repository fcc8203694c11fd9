/*
 * Reads one channel's samples out of interleaved fixed-size records. Each record holds every
 * channel's run of 16-bit samples back to back. The constructor works out each channel's byte
 * offset inside a record, the record size in bytes, and each channel's total sample count.
 * GetRawData seeks to the first record it needs, copies the channel's slice from each record and
 * skips over the other channels. It does this under a lock because every read moves the one shared
 * stream position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Provides methods for obtaining sample data from a session data stream
    /// </summary>
    public class LorvitorSessionReader
    {
        private readonly object _readLock = new object();
        /// <summary>
        /// A FileStream or other reader object for the file of interest
        /// </summary>
        private readonly BinaryReader _reader;
        /// <summary>
        /// Header for the session file
        /// </summary>
        private readonly LorvitorHeader _header;
        private readonly long[] _baseOffsets;
        private readonly long[] maxOffsets;
        private readonly long _blockSize;
        private bool _isOpen;

        /// <summary>
        /// Initializes a new instance of the LorvitorSessionReader class
        /// </summary>
        public LorvitorSessionReader(BinaryReader reader, LorvitorHeader header)
        {
            _isOpen = true;
            _reader = reader;
            _header = header;

            long baseOffset = 0;
            _baseOffsets = new long[header.Signals.Length];
            maxOffsets = new long[header.Signals.Length];

            for (int i = 0; i < header.Signals.Length; i++)
            {
                // Offsets are in bytes at two per sample: channels with 100 and 50 samples per
                // record get offsets 0 and 200 and a block size of 300 bytes.
                _baseOffsets[i] = baseOffset * 2;
                baseOffset += header.NumberOfSamplesInDataRecord(i);

                // A channel's total sample count is the number of records times its samples per
                // record.
                maxOffsets[i] = header.NumDataRecords*header.NumberOfSamplesInDataRecord(i);
            }

            _blockSize = baseOffset*2;
        }

        public void Close()
        {
            // The _isOpen flag makes a repeated Close do nothing after the first one.
            if (_reader != null && _isOpen)
            {
                _isOpen = false;
                _reader.Close();
            }
        }

        public int NumberOfSignals
        {
            get { return _header.Signals.Length; }
        }

        public byte[] GetRawData(int signalIndex, long startIndex, long size)
        {
            // A start past the channel's total returns empty. Otherwise the length is clamped so
            // the read ends at the total.
            if (startIndex > maxOffsets[signalIndex]) return new byte[0];
            long recordIndex;

            var length = (long)Math.Max(0, Math.Min(size, maxOffsets[signalIndex] - startIndex));

            byte[] data = new byte[length*2];
            long subRecSize = _header.NumberOfSamplesInDataRecord(signalIndex);

            // With 100 samples per record, start 150 and length 100, the read spans records 1 to 3
            // (exclusive) and begins 50 samples into record 1.
            recordIndex = (uint) Math.Floor((double)startIndex / subRecSize);
            long recordEnd = (uint) Math.Ceiling((double) (startIndex + length) / subRecSize);

            long recordOffset = startIndex - recordIndex * subRecSize;

            // For that example, the seek goes to 1 * 300 + 50 * 2 = 400 bytes, plus the channel's
            // base offset and the header's data offset.
            long offset = recordIndex * _blockSize + recordOffset * 2;
            long skip = _blockSize - subRecSize * 2;

            lock (_readLock)
            {
                _reader.BaseStream.Seek(offset + _baseOffsets[signalIndex] + _header.DataOffset, SeekOrigin.Begin);
                int j = 0;
                for (; recordIndex < recordEnd; recordIndex++)
                {

                    // p1 and p2 clamp each record's span to the request, so the example takes
                    // samples 150 to 200 from record 1 and 200 to 250 from record 2.
                    long p1 = Math.Min(Math.Max(recordIndex * subRecSize, startIndex), startIndex + length);
                    long p2 = Math.Min(Math.Max((recordIndex + 1)*subRecSize, startIndex), startIndex + length);

                    // ReadBytes returns fewer bytes at the end of the stream, and any part of data
                    // left unfilled stays zero.
                    byte[] buf = _reader.ReadBytes((int) (p2 - p1)*2);
                    buf.CopyTo(data, j);
                    j += buf.Length;

                    // After a slice that runs to the end of the channel's block, skipping the
                    // other channels' bytes (300 - 200 = 100 in the example) lands on this
                    // channel's block in the next record.
                    _reader.BaseStream.Seek(skip, SeekOrigin.Current);
                }
            }
            return data;
        }
    }
}
