/*
 * Exposes one waveform file channel as a Signal whose sessions read samples from a shared
 * WaveformFileReader. LoadSessions must run after construction to fill Sessions. It turns each of
 * the channel's time segments into a SegmentSession, converting the segment bounds from UTC into
 * the file's time zone. It also passes each session the gain and the read lock that serialises
 * reader access.
 */
using System;

using BraneRix.DataEngine.Garrezo2FileFormat;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using Garrezo.WaveformFile;


sealed class ChannelSignal : Signal
{
    #region Member Variables

    object _readLock;
    long _channelId = -1L;
    double _gain = 1;
    double _physicalMaximum = 1.0;
    double _physicalMinimum = -1.0;

    #endregion

    public ChannelSignal(long digitizerChannelId, ChannelSignalInfo channelInfo, object readLock)
        : base(new ChannelTemplate { Type = new SignalType(channelInfo.Name), Label = channelInfo.Name, Source = channelInfo.Source, Unit = channelInfo.Units, Scale = channelInfo.Scale })
    {
        _readLock = readLock;
        _channelId = digitizerChannelId;
        // External gain scales both the physical range and every sample a session returns.
        _gain = channelInfo.ExternalGain;
    }

    public void LoadSessions(WaveformFileReader reader)
    {
        var timeZone = TimeZoneInfo.FindSystemTimeZoneById(reader.TimeZoneID);

        foreach (var ptimeSegment in reader.GetChannelTimeSegments(_channelId))
        {
            ChannelDefinition channelDefinition = reader.FindChannelDefinition(_channelId, ptimeSegment.Start);
            if (channelDefinition != null)
            {
                ScaledShortStorageInfo info = channelDefinition.DataStorageInfo as ScaledShortStorageInfo;
                if (info != null)
                {
                    // The symmetric range is taken from each scaled-short definition in turn, so
                    // the last such segment sets the final values; for example, HighScale 5 with
                    // gain 2 gives plus or minus 10.
                    double max = info.HighScale * _gain;
                    _physicalMaximum = max;
                    _physicalMinimum = -max;

                    if (timeZone != null)
                    {
                        // These assignments change, in place, the segment objects handed out by
                        // the reader.
                        ptimeSegment.Start = TimeZoneInfo.ConvertTimeFromUtc(ptimeSegment.Start, timeZone);
                        ptimeSegment.End = TimeZoneInfo.ConvertTimeFromUtc(ptimeSegment.End, timeZone);
                    }
                    // Sampling rate is the reciprocal of the sample spacing; for example, a 4 ms
                    // span gives 250 Hz.
                    Sessions.Add(new SegmentSession(_channelId, ptimeSegment, timeZone, reader, 1 / channelDefinition.InterSampleSpan.TotalSeconds, _gain, _readLock));
                    
                }
            }
        }
    }

    #region Overrides

    // The old signal base took the channel id as the signal's Id (the scan result finds a channel's signal by it).
    public long Id => _channelId;

    public string Name
    {
        get
        {
            return " Data Engine";
        }
    }

    public double PhysicalMaximum
    {
        get { return _physicalMaximum; }
    }

    public double PhysicalMinimum
    {
        get { return _physicalMinimum; }
    }

    public override bool HasInvalidSamples
    {
        get { return true; }
    }

    #endregion
}
