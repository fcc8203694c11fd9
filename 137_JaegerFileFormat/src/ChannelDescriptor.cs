using BraneRix.DataEngine;
using Lorvitor.ComponentModel;

/// <summary>
/// Written from its callers (JaegerScanResult, ChannelSession): a channel header seen as the engine
/// needs it: rate, gain, offset, and its channel template.
/// </summary>
internal sealed class ChannelDescriptor
{
    private readonly RecordFormat.ChannelHeader _header;

    internal ChannelDescriptor(RecordFormat.ChannelHeader header)
    {
        _header = header;
    }

    internal RecordFormat.ChannelHeader GetHeader() => _header;
    internal double GetSamplingRate() => _header.SamplingRate;
    internal double GetGain() => _header.Gain;
    internal double GetOffsetValue() => _header.Offset;

    internal ChannelTemplate GetTemplate() => new ChannelTemplate
    {
        Label = _header.Label,
        Unit = _header.Unit,
        SamplingRate = _header.SamplingRate,
        Scale = _header.Gain,
        Offset = _header.Offset,
        Format = _header.SampleSize == 2 ? DataFormat.Int16 : DataFormat.Byte,
        Type = SignalType.Parse(_header.Label)
    };
}

/// <summary>
/// Written from its caller (JaegerScanResult): the signal of one channel, holding its ChannelSession.
/// </summary>
internal sealed class ChannelSession2 : Signal, System.IDisposable
{
    internal ChannelSession2(ChannelDescriptor channel, System.DateTime start, SampleReader reader)
        : base(channel.GetTemplate())
    {
        Sessions.Add(new ChannelSession(channel, start, reader));
    }

    public void Dispose()
    {
        DisposeSessions();
    }
}
