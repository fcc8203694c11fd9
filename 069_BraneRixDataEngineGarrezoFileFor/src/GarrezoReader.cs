/*
 * Reads sample data from a Garrezo recording through one shared BinaryReader. Open gets a file
 * reader, swaps it for one chosen by the file signature, reads the header, and caches the
 * sampling-rate divider and channel index of each validated block header. ReadSamples seeks to a
 * data block and skips its prefix. It reads one counter word per block header and turns the
 * counters into the sample positions of one channel. It then converts the 16-bit values at those
 * positions to doubles with scale and offset. Open must succeed before ReadSamples, and Close
 * nulls the reader.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.GarrezoFileFormat;

internal sealed class GarrezoReader
{
    /// <summary>
    /// ReadSamples seeks and reads on the one shared stream, so concurrent calls are serialized on
    /// this object.
    /// </summary>
    private object syncRoot = new object();
    /// <summary>
    /// Parallel to channelIndices: entry i of each list comes from the i-th validated block header,
    /// and GetSampleIndices pairs them with its counters by that same index.
    /// </summary>
    private List<int> samplingRateDividers = new List<int>();
    private List<int> channelIndices = new List<int>();
    private BinaryReader reader;
    private Header file;
    private bool littleEndian;
    private int channelCount;
    private bool isOpen;
    public GarrezoReader()
    {
        unchecked
        {
            isOpen = false;
        }
    }
    public void Open(string path)
    {
        Open(path, true);
    }
    /// <summary>
    /// Returns false as soon as the file reader, the signature-based reader or the header comes
    /// back null. Only after a header is read are the channel lists rebuilt.
    /// </summary>
    public bool Open(string path, bool fullLoad)
    {
        reader = Lorvitor.SystemUtilities.FileReader.GetFileReader(path);
        if (reader == null)
        {
            return false;
        }
        unchecked
        {
            isOpen = true;
        }

        // The signature-based reader replaces the first one; later reads go through it.
        reader = GarrezoUtilities.CreateReaderBasedOnSignature(reader, path);
        if (reader == null)
        {
            return false;
        }
        file = GarrezoLoader.ReadHeader(reader, fullLoad);
        if (file == null)
        {
            return false;
        }
        unchecked
        {
            littleEndian = GarrezoUtilities.IsExtendedFile(file.cl());
        }

        channelCount = file.jw().Count;
        // Cleared so that reopening does not append a second file's channels to the first file's
        // lists.
        samplingRateDividers.Clear();
        channelIndices.Clear();
        foreach (BlockHeader header in file.ju())
        {
            if (GarrezoUtilities.ValidateEvralixView(header.Type))
            {
                samplingRateDividers.Add(header.SamplingRateDivider);
                channelIndices.Add(header.ChannelIndex);
            }
        }

        return true;
    }
    /// <summary>
    /// Runs only once per open; the nulled reader makes a later ReadSamples fail until Open is
    /// called again.
    /// </summary>
    public void Close()
    {
        if (reader != null && isOpen)
        {
            isOpen = false;
            reader.Close();
            reader = null;
        }
    }
    public Header GetFile()
    {
        return file;
    }
    internal double[] ReadSamples(DataBlock block, int[] indices, double scale, double offset, int channel)
    {
        bool lockTaken = false;
        object lockObject = null;
        try
        {
            System.Threading.Monitor.Enter(lockObject = syncRoot, ref lockTaken);
            // Positions the stream at the block start; GetSampleIndices then reads onward from
            // here, so this seek must come first.
            reader.BaseStream.Seek(block.dc(), SeekOrigin.Begin);
            indices = GetSampleIndices(reader, channel);
            // One byte sits between the counter words and the sample bytes and is skipped.
            reader.ReadByte();
            byte[] data = reader.ReadBytes((int)block.kb());
            // Scales kd() by the share of positions per row that belong to the channel, e.g.
            // kd()=400, co()=100 rows and 25 positions gives 400 × 0.25 = 100 samples.
            double[] samples = new double[(int)(block.kd() * ((double)indices.Length / (double)file.co()))];
            // Extended files are read in machine byte order; others have each 16-bit value
            // byte-swapped first.
            if (GarrezoUtilities.IsExtendedFile(GetFile().cl()))
            {
                ConvertNative(samples, data, indices, block.kd(), scale, offset);
            }
            else
            {
                ConvertSwapped(samples, data, indices, block.kd(), scale, offset);
            }

            return samples;
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Skips 21 bytes for a time-only header, else 13. It then reads one counter per block header
    /// and simulates co() rows. In each row every kept counter drops by one, and at zero or below
    /// it reloads with its divider and emits the next sample position. E.g. dividers 1 and 2 with
    /// counters 1 and 2: row 0 emits position 0 for channel 0; row 1 emits 1 for channel 0 and 2
    /// for channel 1. Channel 1 therefore gets [2].
    /// </summary>
    private int[] GetSampleIndices(BinaryReader source, int channel)
    {
        if (GarrezoUtilities.ValidateIfTimeOnlyHeader(file.cl()))
        {
            source.BaseStream.Seek(21, SeekOrigin.Current);
        }
        else
        {
            source.BaseStream.Seek(13, SeekOrigin.Current);
        }

        unchecked
        {
            List<int> counters = new List<int>();
            foreach (BlockHeader header in file.ju())
            {
                // Read for every header, even ones dropped below, so the stream stays aligned for
                // the data that follows.
                ushort counter = source.ReadUInt16();
                if (GarrezoUtilities.ValidateEvralixView(header.Type))
                {
                    counters.Add(counter);
                }
            }

            List<int> result = new List<int>();
            int sampleIndex = 0;
            for (int row = 0; row < file.co(); row++)
            {
                for (int i = 0; i < counters.Count; i++)
                {
                    counters[i] -= 1;
                    if (counters[i] <= 0)
                    {
                        counters[i] = samplingRateDividers[i];
                        if (channel == channelIndices[i])
                        {
                            result.Add(sampleIndex);
                        }

                        sampleIndex++;
                    }
                }
            }

            return result.ToArray();
        }
    }
    /// <summary>
    /// Views the bytes as shorts. For each output row it reads values at indices[j] relative to the
    /// row pointer and checks each offset first. It then advances by the header's channel count,
    /// writing byte-swapped value × scale + offset in order.
    /// </summary>
    private unsafe void ConvertSwapped(double[] samples, byte[] data, int[] indices, int count, double scale, double offset)
    {
        unchecked
        {
            fixed (byte* bytes = data)
            {
                short* values = (short*)bytes;
                long available = data.Length / sizeof(short);
                long rowStart = 0;
                int stride = file.jw().Count;
                int position = 0;
                for (int i = 0; i < samples.Length / indices.Length; i++)
                {
                    for (int j = 0; j < indices.Length; j++)
                    {
                        CheckSampleOffset(rowStart, indices[j], available);
                        samples[position] = (SwapBytes(values[indices[j]]) * scale) + offset;
                        position++;
                    }

                    values += stride;
                    rowStart += stride;
                }
            }
        }
    }
    private short SwapBytes(short value)
    {
        // Exchanges the two bytes, e.g. 0x1234 becomes 0x3412.
        return (short)(((value & 0xFF00) >> 8) | ((value & 0xFF) << 8));
    }
    /// <summary>
    /// Stops the unsafe reads before they pass the end of the block's bytes; an index counts in
    /// shorts, not bytes.
    /// </summary>
    private static void CheckSampleOffset(long rowStart, int index, long available)
    {
        if (index < 0 || rowStart + index >= available)
        {
            throw new InvalidDataException("Sample data block is shorter than its header describes.");
        }
    }
    /// <summary>
    /// Same walk as ConvertSwapped, but each short is used in machine byte order.
    /// </summary>
    private unsafe void ConvertNative(double[] samples, byte[] data, int[] indices, int count, double scale, double offset)
    {
        unchecked
        {
            fixed (byte* bytes = data)
            {
                short* values = (short*)bytes;
                long available = data.Length / sizeof(short);
                long rowStart = 0;
                int stride = file.jw().Count;
                int position = 0;
                for (int i = 0; i < samples.Length / indices.Length; i++)
                {
                    for (int j = 0; j < indices.Length; j++)
                    {
                        CheckSampleOffset(rowStart, indices[j], available);
                        samples[position] = (values[indices[j]] * scale) + offset;
                        position++;
                    }

                    values += stride;
                    rowStart += stride;
                }
            }
        }
    }
    // The readable names GarrezoSession and GarrezoScanResult call, and the obfuscated loader's km(), over the same
    // header and the same read.
    public Header Header { get { return file; } }
    internal Header km()
    {
        return file;
    }

    internal double[] ReadData(DataBlock block, int[] indices, double scale, double offset, int channel)
    {
        return ReadSamples(block, indices, scale, offset, channel);
    }
}
