/*
 * Declares internal types that, as written, only store what their constructors and field
 * initialisers give them. There is a logger holder, a signal setup with a fixed list of six signal
 * types and an int-keyed group map, and a data record with an index, timestamp and byte list.
 * There is also a per-channel reader state, a signal group with a sampling rate, recenter flag and
 * value and timestamp lists, and a pair of sessions with a time offset. None of these types has
 * methods that read or combine its fields.
 */
using System;
using System.Collections.Generic;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa.Legacy;

internal static class Log
{
    /// <summary>
    /// The logger is obtained once, keyed by the Log type.
    /// </summary>
    private static ILog _logger = LogManager.GetLogger(typeof(Log));
}

internal sealed class SignalSetup
{
    public SignalSetup(LorvitorHeader header)
    {
        this._header = header;
        this._signalTypes = new List<SignalType>();
        // The six signal types are always added in this fixed order for every header.
        this._signalTypes.Add(SignalTypes.AbdomenBeltAC);
        this._signalTypes.Add(SignalTypes.ThoraxBeltAC);
        this._signalTypes.Add(SignalTypes.Gravity_X);
        this._signalTypes.Add(SignalTypes.Gravity_Y);
        this._signalTypes.Add(SignalTypes.Gravity_Z);
        this._signalTypes.Add(SignalTypes.SnoreEnvelope);
    }

    private readonly LorvitorHeader _header;

    private readonly Dictionary<int, SignalGroup> _groups = new Dictionary<int, SignalGroup>();

    private readonly List<SignalType> _signalTypes;
}

internal sealed class DataRecord
{
    public DataRecord(int index, uint timeStamp)
    {
        this._index = index;
        this._timeStamp = timeStamp;
    }

    private List<byte> _data = new List<byte>();

    private int _index;

    private uint _timeStamp;
}

internal sealed class SerialReaderState
{
    private int _channelIndex;

    private double _scale;

    private double _offset;

    private SerialSignalReader _reader;
}

internal sealed class SignalGroup
{
    /// <summary>
    /// A new group starts with empty value and timestamp lists and a count of zero, and gets its
    /// record list from the field initialiser.
    /// </summary>
    public SignalGroup(int channelNumber, double samplingRate, bool recenter)
    {
        this._channelNumber = channelNumber;
        this._samplingRate = samplingRate;
        this._values = new List<double>();
        this._timeStamps = new List<int>();
        this._count = 0;
        this._recenter = recenter;
    }

    private readonly List<DataRecord> _records = new List<DataRecord>();

    private DataRecord _currentRecord;

    private double _lastValue;

    private readonly double _samplingRate;

    private double _level;

    private readonly List<int> _timeStamps;

    private readonly List<double> _values;

    private readonly bool _recenter;

    private int _count;

    private readonly int _channelNumber;
}

internal sealed class SessionPair
{
    /// <summary>
    /// Stores both sessions and the time offset between them exactly as given.
    /// </summary>
    public SessionPair(ISession first, ISession second, TimeSpan offset)
    {
        this._first = first;
        this._second = second;
        this._offset = offset;
    }

    private ISession _first;

    private ISession _second;

    private TimeSpan _offset;
}
