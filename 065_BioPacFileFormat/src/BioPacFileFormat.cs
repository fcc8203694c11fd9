/*
 * Parses a binary signal recording and reads channel samples from it. FileParser.ReadHeader checks
 * a version number, reads the global fields into a FileHeader, then follows a chain of channel
 * header records (each found by adding the previous record's length) into ChannelInfo objects, and
 * finally reads each channel's sample size and records where sample data begins. SignalReader
 * takes that header and a reader over the same stream, computes once the byte offsets of every
 * channel's samples inside a repeating data block, and answers ReadDoubles by seeking to whole
 * blocks and picking out one channel's samples. ChannelInfo.Offsets is only filled by
 * SignalReader, so samples cannot be read before a SignalReader is built. Reads share one stream
 * position and are serialized by a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

using Lorvitor.ComponentModel;

/// <summary>
/// Holds one channel's header fields; BuildBiopacFileFormat fills everything except Offsets, which
/// SignalReader.InternalRecompile sets.
/// </summary>
internal sealed class ChannelInfo
{
    #region properties

    /// <summary>
    /// BuildBiopacFileFormat adds this to the current header position to find the next channel
    /// header.
    /// </summary>
    private int recordLength;
    /// <summary>
    /// Size in bytes of the channel header.
    /// </summary>
    public int RecordLength
    {
        get { return this.recordLength; }
        set { this.recordLength = value; }
    }

    private int kind;
    public int Kind
    {
        get { return this.kind; }
        set { this.kind = value; }
    }

    private string name;
    /// <summary>
    /// Channel name.
    /// </summary>
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    private string description;
    /// <summary>
    /// Comment string attached to this channel, read from a 128-character array.
    /// </summary>
    public string Description
    {
        get { return this.description; }
        set { this.description = value; }
    }

    private int code;
    public int Code
    {
        get { return this.code; }
        set { this.code = value; }
    }

    private int group;
    public int Group
    {
        get { return this.group; }
        set { this.group = value; }
    }

    private double minimum;
    public double Minimum
    {
        get { return this.minimum; }
        set { this.minimum = value; }
    }

    private double maximum;
    public double Maximum
    {
        get { return this.maximum; }
        set { this.maximum = value; }
    }

    private string unit;
    /// <summary>
    /// Units for the channel data.
    /// </summary>
    public string Unit
    {
        get { return this.unit; }
        set { this.unit = value; }
    }

    private int byteCount;
    public int ByteCount
    {
        get { return this.byteCount; }
        set { this.byteCount = value; }
    }

    /// <summary>
    /// Number of samples held by the channel.
    /// </summary>
    public int SampleCount
    {
        // Integer division, e.g. ByteCount 1000 and ElementSize 2 give 500; ElementSize stays 0
        // until the second parsing loop sets it, so reading this earlier throws
        // DivideByZeroException.
        get { return this.byteCount / this.ElementSize; }
    }

    private double scale;
    /// <summary>
    /// The amount the stored channel data is multiplied by to convert it to the channel units.
    /// </summary>
    public double Scale
    {
        // Already multiplied by the SI unit scale factor at parse time, so scaled values come out
        // in the unit stored in Unit.
        get { return this.scale; }
        set { this.scale = value; }
    }

    private double offset;
    /// <summary>
    /// The amount added after multiplying the stored channel data by the scale.
    /// </summary>
    public double Offset
    {
        get { return this.offset; }
        set { this.offset = value; }
    }

    private int dimensions;
    public int Dimensions
    {
        get { return this.dimensions; }
        set { this.dimensions = value; }
    }

    private int stride;
    public int Stride
    {
        get { return this.stride; }
        set { this.stride = value; }
    }

    /// <summary>
    /// At least 1 once parsed; InternalRecompile gives a channel with repeat r a slot in maxRepeat
    /// / r of the block's rows, so higher values mean fewer samples per block.
    /// </summary>
    private int repeat;
    public int Repeat
    {
        get { return this.repeat; }
        set { this.repeat = value; }
    }

    private int elementSize;
    /// <summary>
    /// Size in bytes of a single sample.
    /// </summary>
    public int ElementSize
    {
        get { return this.elementSize; }
        set { this.elementSize = value; }
    }

    private int step;
    public int Step
    {
        get { return this.step; }
        set { this.step = value; }
    }

    private int[] offsets;
    /// <summary>
    /// Byte positions of the channel's samples within a data block.
    /// </summary>
    public int[] Offsets
    {
        // The array length is the number of this channel's samples per block, which ReadDoubles
        // uses to map sample indexes to blocks.
        get { return this.offsets; }
        set { this.offsets = value; }
    }

    #endregion
}

internal static class FileParser
{
    /// <summary>
    /// Reads the file header.
    /// </summary>
    internal static FileHeader ReadHeader(BinaryReader binaryReader, bool mp100Format) 
    {
        // Go to second position at the beginning of the data file.
        binaryReader.BaseStream.Seek(2, SeekOrigin.Begin);

        // Read the version number.
        int fileFormatVersion = binaryReader.ReadInt32();
        // Out-of-range versions return null instead of throwing, so callers must check the result;
        // the second format accepts 30 to 200, the other only 30 to 45.
        if (mp100Format)
        {
            if (fileFormatVersion < 30 || fileFormatVersion > 200)
                return null;
        }
        else
        {
            if (fileFormatVersion < 30 || fileFormatVersion > 45) 
                return null;
        }

        FileHeader bioPacFile = new FileHeader();
        bioPacFile.Version = fileFormatVersion;
        // Each read advances the stream, so these reads must stay in file order; Flags is later
        // used as the absolute byte position of the first channel header.
        bioPacFile.Flags = binaryReader.ReadInt32();
        bioPacFile.ChannelCount = (int)binaryReader.ReadInt16();
        bioPacFile.Padding = (int)binaryReader.ReadInt16();
        // Two bytes lie between Padding and the three doubles and are skipped.
        binaryReader.BaseStream.Seek(2, SeekOrigin.Current);

        bioPacFile.TimeStep = binaryReader.ReadDouble();
        bioPacFile.Origin = binaryReader.ReadDouble();
        bioPacFile.Interval = binaryReader.ReadDouble();

        // Build Biopac File Format.
        BuildBiopacFileFormat(bioPacFile, binaryReader, mp100Format);

        // Return the file header.
        return bioPacFile;
    }

    /// <summary>
    /// compacted receives the caller's mp100Format flag and decides which optional fields exist.
    /// </summary>
    private static void BuildBiopacFileFormat(FileHeader bioPacFile, BinaryReader binaryReader, bool compacted)
    {
        // This is the start of the channel headers.
        int channelHeaderOffset = bioPacFile.Flags;

        // Repeat the following for each channel header.
        for (int index = 0; index < bioPacFile.ChannelCount; index++)
        {
            // Go to start of channel header.
            binaryReader.BaseStream.Seek(channelHeaderOffset, SeekOrigin.Begin);

            ChannelInfo channelHeader = new ChannelInfo();
            channelHeader.RecordLength = binaryReader.ReadInt32();
            channelHeader.Kind = (int)binaryReader.ReadInt16();

            // Fixed 40-byte field cut at the first zero byte; with no zero byte all 40 bytes
            // become the name.
            byte[] cNameBytes = binaryReader.ReadBytes(40);
            channelHeader.Name = Encoding.ASCII.GetString(cNameBytes, 0, GetCStringLength(cNameBytes));

            channelHeader.Code = binaryReader.ReadInt32();
            channelHeader.Group = (int)binaryReader.ReadInt16();
            channelHeader.Minimum = binaryReader.ReadDouble();
            channelHeader.Maximum = binaryReader.ReadDouble();

            byte[] cUnitBytes = binaryReader.ReadBytes(20);
            channelHeader.Unit = Encoding.ASCII.GetString(cUnitBytes, 0, GetCStringLength(cUnitBytes));

            // Adjust to standard unit scaling.
            Lorvitor.ComponentModel.SIUnit siUnit = Lorvitor.ComponentModel.SIUnit.Parse(channelHeader.Unit);
            // The parsed unit replaces the raw text, and its scale factor is applied to Scale and
            // Offset below so converted values match this unit.
            channelHeader.Unit = siUnit.Unit;
            
            channelHeader.ByteCount = binaryReader.ReadInt32();
            // Example: a stored scale of 0.5 with a unit factor of 0.001 gives 0.0005.
            channelHeader.Scale = binaryReader.ReadDouble() * siUnit.ScaleFactor;
            channelHeader.Offset = binaryReader.ReadDouble() * siUnit.ScaleFactor;
            channelHeader.Dimensions = (int)binaryReader.ReadInt16();
            channelHeader.Stride = (int)binaryReader.ReadInt16();
           
            // The comment and repeat fields exist only for versions above 37 in the non-compacted
            // layout; they follow 10 skipped bytes.
            if (bioPacFile.Version > 37 && !compacted)
            {
                binaryReader.BaseStream.Seek(10, SeekOrigin.Current);
           
                // Read channel comment (128).
                byte[] cChannelCommentByes = binaryReader.ReadBytes(128);
                channelHeader.Description = Encoding.ASCII.GetString(cChannelCommentByes, 0, GetCStringLength(cChannelCommentByes));
                
                channelHeader.Repeat = (int)binaryReader.ReadInt16();
                // Repeat is used as a modulus divisor in InternalRecompile, so zero or negative
                // values are rejected here.
                if (channelHeader.Repeat < 1)
                    throw new InvalidDataException("Invalid channel sample divider.");
            }
            else
            {
                // Without a stored repeat, the channel has a slot in every row of the block.
                channelHeader.Repeat = 1;
            }

            // Add the new internal channel.
            bioPacFile.AddChannel(channelHeader);
            // The next header is found from RecordLength, not from how many bytes were read, so
            // unread trailing fields are skipped.
            channelHeaderOffset += channelHeader.RecordLength;
        }

        // Go to chanel group offset.
        binaryReader.BaseStream.Seek(channelHeaderOffset, SeekOrigin.Begin);
        // The section length counts its own two bytes, which were just read, so seeking offset-2
        // further lands offset bytes past its start.
        int offset = binaryReader.ReadInt16();
        binaryReader.BaseStream.Seek(offset-2, SeekOrigin.Current); // Skip.

        ChannelInfo[] channels = bioPacFile.Channels;
        // The compacted layout has 8 more bytes before the per-channel size pairs.
        if (compacted)
            binaryReader.BaseStream.Seek(8, SeekOrigin.Current); // Skip.

        // One pair of Int16 values per channel, in the same order as the channel headers.
        foreach(ChannelInfo channel in channels)
        {
            channel.ElementSize = (int)binaryReader.ReadInt16();
            // A positive size is required: SampleCount divides by it and InternalRecompile
            // advances block offsets by it.
            if (channel.ElementSize <= 0)
                throw new InvalidDataException("Invalid channel sample size.");
            channel.Step = (int)binaryReader.ReadInt16();
        }

        // This indicates the start of the data content.
        bioPacFile.DataOffset = (int)binaryReader.BaseStream.Position;
    }

    /// <summary>
    /// Get length of c-style string.
    /// </summary>
    private static int GetCStringLength(byte[] data)
    {
        // Returns the index of the first zero byte, or the full length when there is none.
        for (int index = 0; index < data.Length; index++)
        {
            if (data[index] == 0) 
                return index;
        }

        return data.Length;
    }
}

/// <summary>
/// Global fields of a parsed file plus its channel headers in file order.
/// </summary>
internal sealed class FileHeader 
{
    #region properties

    private int version;
    /// <summary>
    /// Binary data format version number. This is used to determine whether to read certain fields later in the file.
    /// </summary>
    public int Version
    {
        get { return this.version; }
        set { this.version = value; }
    }

    private int flags;
    /// <summary>
    /// The start of the first channel header.
    /// </summary>
    public int Flags
    {
        get { return this.flags; }
        set { this.flags = value; }
    }

    private int channelCount;
    /// <summary>
    /// Number of channels in the file.
    /// </summary>
    public int ChannelCount
    {
        get { return this.channelCount; }
        set { this.channelCount = value; }
    }

    private int padding;
    public int Padding
    {
        get { return this.padding; }
        set { this.padding = value; }
    }

    private double timeStep;
    /// <summary>
    /// Time period between the data points for all channels. 8-byte floating point number.
    /// </summary>
    public double TimeStep
    {
        get { return this.timeStep; }
        set { this.timeStep = value; }
    }

    private double origin;
    /// <summary>
    /// Time distance added to all of the data elements upon loading. 8-byte floating point number.
    /// </summary>
    public double Origin
    {
        get { return this.origin; }
        set { this.origin = value; }
    }

    private double interval;
    public double Interval
    {
        get { return this.interval; }
        set { this.interval = value; }
    }

    /// <summary>
    /// The channel headers.
    /// </summary>
    private readonly List<ChannelInfo> channelHeaders;
    public void AddChannel(ChannelInfo channelHeader) 
    {
        this.channelHeaders.Add(channelHeader);
    }

    /// <summary>
    /// List of channel headers.
    /// </summary>
    public ChannelInfo[] Channels 
    {
        // Returns a new array on each call; the ChannelInfo objects inside are shared, so setting
        // their properties changes the header, while changing the array does not.
        get { return this.channelHeaders.ToArray(); }
    }

    private int dataOffset;
    /// <summary>
    /// Index where data section starts.
    /// </summary>
    public int DataOffset
    {
        get { return this.dataOffset; }
        set { this.dataOffset = value; }
    }

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    public FileHeader() 
    {
        // Initiate list.
        this.channelHeaders = new List<ChannelInfo>();
    }
}

/// <summary>
/// Reads one channel's samples from the interleaved data blocks that follow the header.
/// </summary>
internal sealed class SignalReader
{
    private readonly BinaryReader binaryReader;
    private readonly FileHeader acqFile;
    /// <summary>
    /// Total bytes of one data block: the sum of ElementSize over every channel slot laid out by
    /// InternalRecompile.
    /// </summary>
    private int blockSize;
    private bool disposed;
    /// <summary>
    /// When true, each decoded sample has its bytes reversed after BitConverter has read it.
    /// </summary>
    private bool largeEndian;
    /// <summary>
    /// Guards the shared stream position during ReadDoubles, which seeks and reads in several
    /// steps.
    /// </summary>
    private readonly object syncRoot = new Object();

    /// <summary>
    /// Constructor.
    /// </summary>
    public SignalReader(FileHeader aFile, BinaryReader binaryReader, bool bigEndian)
    {
        this.largeEndian = bigEndian;
        this.disposed = true;
        this.acqFile = aFile;
        // Wraps the same base stream as the given reader, so both share one position; closing this
        // reader also closes that stream.
        this.binaryReader = new BinaryReader(binaryReader.BaseStream);
        if ((this.acqFile == null) || (this.binaryReader == null))
        {
            throw new ArgumentNullException();
        }
        // The block layout is computed once here; later changes to the channels' Repeat or
        // ElementSize are not reflected.
        this.InternalRecompile();
    }

    /// <summary>
    /// Lays out one block as rows from maxRepeat down to 1, placing a channel in a row when the row
    /// number is a multiple of its Repeat. Example: A (repeat 1, 2 bytes) and B (repeat 2, 8 bytes)
    /// give row 2: A at 0, B at 2; row 1: A at 10; blockSize 12, A.Offsets [0,10], B.Offsets [2].
    /// </summary>
    private void InternalRecompile()
    {
        // The maxDivisor value represents the largest repeat factor of all of the channels.
        int maxDivisor = 0;

        // Indexes match the order of Channels, which is the same on every call, so divisors[i]
        // belongs to Channels[i].
        var divisors = new List<List<int>>();
        foreach (ChannelInfo chHdr in this.acqFile.Channels)
        {
            // With no channels maxDivisor stays 0, no rows are built and blockSize is 0.
            if (chHdr.Repeat > maxDivisor)
                maxDivisor = chHdr.Repeat;

            divisors.Add(new List<int>());
        }

        int blockOffset = 0;
        {
            for (int ii = maxDivisor; ii > 0; ii--)
            {
                int channelIndex = 0;
                foreach (ChannelInfo chHdr in this.acqFile.Channels)
                {
                    if ((ii % chHdr.Repeat) == 0)
                    {
                        divisors[channelIndex].Add(blockOffset);
                        // checked makes an oversized block throw OverflowException instead of
                        // wrapping to a wrong offset.
                        blockOffset = checked(blockOffset + chHdr.ElementSize);
                    }

                    channelIndex++;
                }
            }

            this.blockSize = blockOffset;
            for (int ii = 0; ii < this.acqFile.Channels.Length; ii++)
            {
                this.acqFile.Channels[ii].Offsets = divisors[ii].ToArray();
            }
        }
    }

    /// <summary>
    /// offset and count are sample indexes of this channel. Example: 2 samples per block, offset 5,
    /// count 3 gives blockStart 2, skip 1, so block 2 gives sample 5 and block 3 gives 6 and 7;
    /// blockEnd leaves slack and the loop stops on count. Fewer than count values come back when
    /// blocks run out.
    /// </summary>
    public double[] ReadDoubles(ChannelInfo chHdr, long offset, long count)
    {
        object syncRoot = null;
        // A count of zero or less returns an empty array without taking the lock.
        if (count > 0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot = this.syncRoot, ref lockTaken);
                int length = chHdr.Offsets.Length;
                int blockStart = (int)(offset / length);
                int blockEnd = (int)((offset + count) / length) + 1;
                int pointsStored = 0;
                // The first block read also holds the samples before offset: they are skipped.
                long skip = offset - (long)blockStart * length;

                // 8-byte samples are returned as raw doubles without Scale or Offset; every other
                // size is read as 16-bit integers and converted below.
                if (chHdr.ElementSize == 8)
                {
                    List<double> dataPoints = new List<double>((int)count);
                    for (int block = blockStart; block <= blockEnd; block++)
                    {
                        double[] fileData = this.GetBlock(block, chHdr.Offsets);
                        if (fileData != null)
                        {
                            foreach (double value in fileData)
                            {
                                if (skip > 0) { skip--; continue; }
                                dataPoints.Add(value);
                                pointsStored++;
                                if (pointsStored >= count) break; // at count
                            }

                            if (pointsStored >= count) break; // at count

                        }
                    }
                    return dataPoints.ToArray();
                }
                else
                {
                    List<double> dataPoints = new List<double>((int)count);
                    double gainFactor = chHdr.Scale;
                    double dcOffset = chHdr.Offset;
                    for (int block = blockStart; block <= blockEnd; block++)
                    {
                        short[] fileData = this.GetShortBlock(block, chHdr.Offsets);
                        if (fileData != null)
                        {
                            foreach(short value in fileData)
                            {
                                if (skip > 0) { skip--; continue; }
                                // Example: a stored 100 with scale 0.0005 and offset 0 gives 0.05.
                                dataPoints.Add((double)value * gainFactor + dcOffset);
                                pointsStored++;
                                if (pointsStored >= count) break; // at count
                            }

                            if (pointsStored >= count) break; // at count
                        }
                    }
                    return dataPoints.ToArray();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }
        return new double[0];
    }

    /// <summary>
    /// Counts the leading offsets whose whole sample fits in the buffer and stops at the first that
    /// does not, so a short final block yields only a prefix. Example: offsets [0,10], size 2,
    /// buffer 6 give 1.
    /// </summary>
    private static int CountAvailable(int[] dividers, int bufferLength, int size)
    {
        int available = 0;
        while (available < dividers.Length && dividers[available] >= 0 && (long)dividers[available] + size <= bufferLength)
        {
            available++;
        }
        return available;
    }

    private double[] GetBlock(int block, int[] dividers)
    {
        // The multiplication is done in long so large block numbers do not overflow int.
        this.binaryReader.BaseStream.Seek(this.acqFile.DataOffset + ((long)block * this.blockSize), SeekOrigin.Begin);
        byte[] buffer = this.binaryReader.ReadBytes(this.blockSize);
        // An empty read means the position is at or past the end of the stream; null tells
        // ReadDoubles to skip this block.
        if (buffer.Length <= 0)
        {
            return null;
        }
        double[] destinationArray = new double[CountAvailable(dividers, buffer.Length, sizeof(double))];
        for (int i = 0; i < destinationArray.Length; i++)
        {
            destinationArray[i] = System.BitConverter.ToDouble(buffer, dividers[i]);
        }

        if (largeEndian)
        {
            // Reverse the byte order of big-endian data.
            for (int i = 0; i < destinationArray.Length; i++)
            {
                double value = destinationArray[i];
                var data = System.BitConverter.GetBytes(value);
                System.Array.Reverse(data);
                destinationArray[i] = System.BitConverter.ToDouble(data, 0);
            }
        }

        return destinationArray;
    }

    private short[] GetShortBlock(int block, int[] dividers) 
    {
        this.binaryReader.BaseStream.Seek(this.acqFile.DataOffset + ((long)block * this.blockSize), SeekOrigin.Begin);
        byte[] buffer = this.binaryReader.ReadBytes(this.blockSize);
        if (buffer.Length <= 0)
        {
            return null;
        }
        short[] destinationArray = new short[CountAvailable(dividers, buffer.Length, sizeof(short))];
        for (int i = 0; i < destinationArray.Length; i++)
        {
            destinationArray[i] = System.BitConverter.ToInt16(buffer, dividers[i]);
        }

        if (largeEndian)
        {
            // Reverse the byte order of big-endian data.
            for (int i = 0; i < destinationArray.Length; i++)
            {
                short sample = destinationArray[i];
                // Swaps the two bytes, e.g. 0x1234 becomes 0x3412; the masks are long, so the
                // shifts run in long before the cast back to short.
                destinationArray[i] = (short)(((sample & 0xffL) << 8) | ((sample & 0xff00L) >> 8));
            }
        }

        return destinationArray;
    }

    public FileHeader GetHeader() 
    {
        return this.acqFile;
    }

    internal void Close() 
    {
        if (!this.disposed) 
            return;

        // Closes the internal reader and the shared stream; clearing the flag makes later calls
        // return at once.
        this.binaryReader.Close();
        this.disposed = false;
    }
}
