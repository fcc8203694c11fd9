/*
 * Reads one signal's samples out of EDF data records. Every record stores the samples of each
 * signal back to back, in header order, two bytes per sample. The constructor precomputes, for
 * each signal, its byte offset inside a record and its total sample count, plus the size of a
 * whole record. GetRawData seeks to the first requested sample, reads this signal's part of each
 * record, and skips over the other signals' bytes. One BinaryReader is shared by all sessions of a
 * file, and a lock keeps each seek-and-read sequence together.
 */
using System;
using System.IO;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSessionReader
    {
        private readonly BinaryReader _reader;
        private readonly EDFHeader _header;
        private readonly long[] _signalOffsets;
        private readonly long[] _signalSampleCounts;
        private readonly long _dataRecordSizeBytes;
        private bool _isOpen;
        private readonly object _samplelock = new object();


        public EDFSessionReader(BinaryReader reader, EDFHeader header)
        {
            _isOpen = true;
            _reader = reader;
            _header = header;

            long offset = 0;
            _signalOffsets = new long[header.Signals.Count];
            _signalSampleCounts = new long[header.Signals.Count];
            for (int i = 0; i < header.Signals.Count; ++i)
            {
                // Example: signals with 256, 128 and 1 samples per record get byte offsets 0, 512
                // and 768, and each record is 770 bytes.
                _signalOffsets[i] = 2 * offset; //Track sample offset in file
                offset += header.Signals[i].NumberOfSamplesInDataRecord;
                _signalSampleCounts[i] = header.NumDataRecords * header.Signals[i].NumberOfSamplesInDataRecord;
            }
            //Track the number of words in a record
            _dataRecordSizeBytes = offset * 2;
        }

        internal void CloseStream()
        {
            // Several sessions share this reader and each one calls this on dispose. The flag
            // makes sure only the first call closes it.
            if (_reader != null && _isOpen)
            {
                _isOpen = false;
                _reader.Close();
            }

        }

        public int NumberOfSignals => _header.Signals.Count;

        /// <summary>
        /// Returns samples from specified channel as a byte array.
        /// </summary>
        public byte[] GetRawData(int signalIndex, long startIndex, long size)
        {
            // A start exactly at the end passes this check and returns an empty array, because
            // clampedSize is then zero.
            if (startIndex > _signalSampleCounts[signalIndex])
                return new byte[0];

            // A size that runs past the end is cut to the samples that remain. A negative size
            // gives 0.
            long clampedSize = Math.Max(0, Math.Min(size, _signalSampleCounts[signalIndex] - startIndex));
            var result = new byte[clampedSize * 2];

            long samplesPerRecord = _header.Signals[signalIndex].NumberOfSamplesInDataRecord;

            // Example: 256 samples per record, start 300, size 400. The reads span records 1 and
            // 2, because lastDataRecord = ceil(700/256) = 3 is exclusive, and the read starts 44
            // samples into record 1.
            long firstDataRecord = (uint)Math.Floor((double)startIndex / samplesPerRecord);
            long lastDataRecord = (uint)Math.Ceiling((double)(startIndex + clampedSize) / samplesPerRecord);

            long recordOffset = startIndex - firstDataRecord * samplesPerRecord;
            long fileOffset = firstDataRecord * _dataRecordSizeBytes + recordOffset * 2;

            // Bytes from the end of this signal's block in one record to the start of its block in
            // the next. Example: 770 - 512 = 258 for the first signal.
            long seek = _dataRecordSizeBytes - samplesPerRecord * 2;

            lock (_samplelock)
            {
                // The header size is added because record 0 starts right after the header.
                _reader.BaseStream.Seek(fileOffset + _signalOffsets[signalIndex] + _header.RecordingHeaderSize, SeekOrigin.Begin);

                int rCount = 0;
                for (long record = firstDataRecord; record < lastDataRecord; ++record)
                {
                    //Calculate (partial) record request
                    long start = Math.Min(Math.Max(record * samplesPerRecord, startIndex), startIndex + clampedSize);
                    long end = Math.Min(Math.Max((record + 1) * samplesPerRecord, startIndex), startIndex + clampedSize);

                    // Near the end of the stream ReadBytes can return fewer bytes. The rest of the
                    // result then stays zero.
                    var block = _reader.ReadBytes((int)(end - start) * 2);

                    block.CopyTo(result, rCount);

                    rCount += block.Length;
                    // Only the final read of a range can stop partway through a block, so this
                    // skip always lands on the start of the signal's block in the next record.
                    _reader.BaseStream.Seek(seek, SeekOrigin.Current);
                }
            }
            return result;
        }
    }
}
