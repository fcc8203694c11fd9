using System;
using System.IO;
using BraneRix.DataEngine.LorvitorFileFormat;

/// <summary>
/// OVERVIEW
/// 
/// LorvitorSignalReader reads the samples of single channels from the data records of a Lorvitor file.
/// Each data record holds the samples of all signals one after another.
/// </summary>
internal sealed class LorvitorSignalReader
{
    readonly BinaryReader fileData;
    readonly LorvitorHeader lorvitorHeader;
    readonly long[] channelPosition;
    readonly long[] channelBlockCount;
    readonly long EquipmentBlockCount;
    bool fileOpen;
    readonly object syncChannelStream = new object();
    internal LorvitorSignalReader(BinaryReader fileReader, LorvitorHeader nH)
    {
        fileOpen = true;
        fileData = fileReader;
        lorvitorHeader = nH;
        long offset = 0;
        channelPosition = new long[nH.Signals.Length];
        channelBlockCount = new long[nH.Signals.Length];

        for (int i = 0; i < nH.Signals.Length; i++)
        {
            // This is the byte offset of the channel inside one record. For sample counts 256 and
            // 128 the positions are 0 and 512, and the record is 768 bytes.
            channelPosition[i] = offset * 2;
            offset += nH.NumberOfSamplesInDataRecord(i);

            // Store total number of samples in channel.
            channelBlockCount[i] = nH.NumDataRecords * nH.NumberOfSamplesInDataRecord(i);
        }

        // Total size, in bytes, of one data record.
        EquipmentBlockCount = offset * 2;
    }

    public void Close()
    {
        if (fileData == null || !fileOpen)
            return;

        fileOpen = false;
        fileData.Close();
    }

    /// <summary>
    /// Gets the number of signals or the length of channel set.
    /// </summary>
    public int SignalCount()
    {
        return this.lorvitorHeader.Signals.Length;
    }

    /// <summary>
    /// Get continuous data of one channel in the stream.
    /// </summary>
    /// <param name="signalIndex">index of channel in session local channel set.</param>
    /// <param name="offset">index of the first sample to read.</param>
    /// <param name="count">number of samples to read.</param>
    /// <returns>the raw sample bytes, two bytes per sample.</returns>
    public byte[] ReadSamples(int signalIndex, long offset, long count)
    {
        // An offset equal to the channel total passes this check but still gets length 0 and an
        // empty buffer.
        if (offset > channelBlockCount[signalIndex]) return new byte[0];

        long SampleLen,
             i;
        // ensure only the available samples will be read.
        long length = Math.Max(0, Math.Min(count, channelBlockCount[signalIndex] - offset));

        var buffer = new byte[length * 2];

        // Number of samples of the channel in one data record
        SampleLen = lorvitorHeader.NumberOfSamplesInDataRecord(signalIndex);

        // Should always round down since always take one step back
        // should there be a remainder value.
        long start = (uint)Math.Floor((double)offset / (double)SampleLen);

        // Round up to get the correct block number to load to
        long baseEnd = (uint)Math.Ceiling((double)(offset + length) / (double)SampleLen);

        // Calculate the samples to skip in the first block
        long customizeFrames = offset - start * SampleLen;

        // Calculate the total size, in bytes, to move to get the
        // correct channel in the block.
        long skipBlocks = start * EquipmentBlockCount + customizeFrames * 2;

        // Jump to the next block
        long jumpBlocks = EquipmentBlockCount - (SampleLen * 2);

        long step1, step2;
        // The seek and the reads must not interleave with another call on the same stream.
        lock (syncChannelStream)
        {
            fileData.BaseStream.Seek(skipBlocks + channelPosition[signalIndex] + lorvitorHeader.DataOffset,
                SeekOrigin.Begin);

            // Read the part of the channel in every block
            int dirty = 0;
            for (i = start; i < baseEnd; i++)
            {
                // Each record's sample range is clipped to the requested window. For example, with
                // SampleLen 100, offset 150 and length 100, records 1 and 2 each supply 50
                // samples.
                step1 = Math.Min(Math.Max(i * SampleLen, offset), offset + length);
                step2 = Math.Min(Math.Max((i + 1) * SampleLen, offset), offset + length);

                // At the end of the file ReadBytes returns fewer bytes, and the unread tail of the
                // buffer stays zero.
                var ds = fileData.ReadBytes((int)(step2 - step1) * 2);
                ds.CopyTo(buffer, dirty);
                dirty += ds.Length;
                fileData.BaseStream.Seek(jumpBlocks, SeekOrigin.Current);
            }
        }

        return buffer;
    }
}
