using System;
using System.Collections.Generic;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Written from its callers: the header of a .LST file as GarrezoLoader fills it and GarrezoReader,
    /// GarrezoSession and GarrezoScanResult read it. The loader and reader came from an obfuscated build and call its
    /// members by their short names (cl, cm, jq…); the session and scan result by the readable names. Both stand here
    /// over the same fields.
    /// </summary>
    public abstract class Header
    {
        private uint _version;
        private DateTime _startTime;
        private string _title = string.Empty;
        private string _comment = string.Empty;
        private double _samplingRate;
        private int _digits;
        private int _channelCount;
        private int _highestDivider;
        private int _blockHeaderBytes;
        private readonly List<BlockHeader> _channels = new List<BlockHeader>();
        private readonly List<GroupHeader> _acqChannels = new List<GroupHeader>();
        private readonly List<int> _channelToAcqChannel = new List<int>();
        private readonly List<DataBlockCollection> _sessions = new List<DataBlockCollection>();

        // The file signature (its first 32-bit word), which tells the variant.
        public uint cl()
        {
            return _version;
        }

        public void cl(uint version)
        {
            _version = version;
        }
        public uint Version { get { return _version; } }

        // The recording start (date and time words of the header).
        public void cl(DateTime startTime)
        {
            _startTime = startTime;
        }

        public DateTime jq()
        {
            return _startTime;
        }
        public DateTime StartTime { get { return _startTime; } }

        // The 40-character text field, and the long text field (the comment).
        public void cl(string title)
        {
            _title = title;
        }
        public string Title { get { return _title; } }
        public void cm(string comment)
        {
            _comment = comment;
        }
        public string Comment { get { return _comment; } }

        // The base sampling rate of the file (samples per second of a divider of 1).
        public void cl(float samplingRate)
        {
            _samplingRate = samplingRate;
        }

        public void cl(double samplingRate)
        {
            _samplingRate = samplingRate;
        }

        public double js()
        {
            return _samplingRate;
        }
        public double BlockSamples { get { return _samplingRate; } }

        // The sample digits the signature gives.
        public void cl(int digits)
        {
            _digits = digits;
        }
        public int Digits { get { return _digits; } }

        // The number of channels (block headers and group headers).
        public void cm(int channelCount)
        {
            _channelCount = channelCount;
        }

        public int jt()
        {
            return _channelCount;
        }

        // The highest sampling-rate divider of the channels: the rows of one acquisition cycle.
        public void co(int highestDivider)
        {
            _highestDivider = highestDivider;
        }

        public int co()
        {
            return _highestDivider;
        }

        // The bytes of a data block's own header after its timestamps: its counters and markers.
        public void cp(int bytes)
        {
            _blockHeaderBytes = bytes;
        }

        public int cp()
        {
            return _blockHeaderBytes;
        }

        public List<BlockHeader> ju()
        {
            return _channels;
        }
        public List<BlockHeader> Channels { get { return _channels; } }
        public List<GroupHeader> jv()
        {
            return _acqChannels;
        }
        public List<GroupHeader> AcqChannels { get { return _acqChannels; } }
        // The channel of each sample slot of an acquisition cycle.
        public List<int> jw()
        {
            return _channelToAcqChannel;
        }
        public List<int> ChannelToAcqChannel { get { return _channelToAcqChannel; } }
        // The sessions: runs of data blocks without gaps.
        public List<DataBlockCollection> jx()
        {
            return _sessions;
        }
    }

    /// <summary>Written from its callers: the header of the older (PVPM3) variant.</summary>
    public sealed class PVPMHeader : Header
    {
        private uint _dataEnd;

        public void ec(uint dataEnd)
        {
            _dataEnd = dataEnd;
        }
    }

    /// <summary>Written from its callers: the header of the extended (PVPM4) variant, with its end of data.</summary>
    public sealed class PVPM4Header : Header
    {
        private long _dataEnd;
        private int _groups;

        public void dg(long dataEnd)
        {
            _dataEnd = dataEnd;
        }

        public long dg()
        {
            return _dataEnd;
        }

        public void dg(int groups)
        {
            _groups = groups;
        }
    }

    /// <summary>
    /// Written from its callers: one data block of a .LST file (its file position, data bytes, times, and its
    /// samples at the base rate and their first index in the session), as the loader builds it and the reader reads it.
    /// </summary>
    public sealed class DataBlock
    {
        private readonly long _position;
        private readonly uint _dataBytes;

        public DataBlock(long position, uint dataBytes, DateTime startTime, DateTime endTime, int numberOfSamples, long offset)
        {
            _position = position;
            _dataBytes = dataBytes;
            StartTime = startTime;
            EndTime = endTime;
            NumberOfSamples = numberOfSamples;
            Offset = offset;
        }

        public DateTime StartTime { get; }
        public DateTime EndTime { get; }
        public int NumberOfSamples { get; }
        public long Offset { get; }

        public long dc()
        {
            return _position;
        }

        public uint kb()
        {
            return _dataBytes;
        }

        public int kd()
        {
            return NumberOfSamples;
        }
    }

    /// <summary>
    /// Written from its callers: a session of a .LST file, its data blocks and their samples at the base rate.
    /// </summary>
    public sealed class DataBlockCollection
    {
        private readonly List<DataBlock> _blocks = new List<DataBlock>();

        public void aq(long sampleCount)
        {
            FilesTotalLength = sampleCount;
        }

        public void aq(List<DataBlock> blocks)
        {
            _blocks.AddRange(blocks);
        }

        public long FilesTotalLength { get; private set; }
        public List<DataBlock> Blocks { get { return _blocks; } }
        public DateTime StartTime { get { return _blocks.Count > 0 ? _blocks[0].StartTime : DateTime.MinValue; } }
    }
}
