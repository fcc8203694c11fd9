/*
 * Exposes one channel of a recording as a sample session. Each read pulls the channel's raw bytes
 * from the SampleReader, turns them into doubles as raw times gain minus offset, and then applies
 * corrections chosen by channel kind. Samples are one signed byte each, unless the header's
 * BitDepth is 16, in which case they are two-byte signed integers. Reads are serialized by a lock,
 * and Dispose disposes the SampleReader passed to the constructor.
 */
using System;

using BraneRix.DataEngine;
using Lorvitor.ComponentModel;

internal sealed class ChannelSession : Session, IDisposable
{
    private readonly ChannelDescriptor _channel;
    private readonly object _lock = new object();
    private readonly SampleReader _stream;
    private readonly double _offset, _scale;

    private readonly double[] _magicHighPassMean = {2.0, 3.0, 5, 7.5, 10, 15, 20, 30, 50, 75, 100, 150, 2000, 3000, 5000, 7500, 10000, 15000, 20000, 30000, 50000, 75000, 100000, 150000 };
    private int _magicMany;

    private readonly bool _correctForPutridSensorness;
    private readonly bool _correctForNoMansLand;


    internal ChannelSession(ChannelDescriptor channel, DateTime startTime, SampleReader stream)
        : base(startTime, channel.GetSamplingRate(), false)
    {
        _channel = channel;
        _stream = stream;
        _scale = channel.GetGain();
        _offset = channel.GetOffsetValue();
        _magicMany = _magicHighPassMean.Length;
        // Values of kind 0x11 channels are snapped to four fixed levels after conversion, and kind
        // 8 channels are rounded to whole numbers.
        _correctForPutridSensorness = _channel.GetHeader().ChannelKind == 0x11;
        _correctForNoMansLand = _channel.GetHeader().ChannelKind == 8;
    }

    public override DateTime StopTime => StartTime.Add(_stream.GetTotalDuration());

    public override double[] ReadSamples(long startIndex, long count, ReadOptions readMode)
    {
        lock (_lock)
        {
            var buffer = _stream.ReadSamples(startIndex, count, _channel.GetHeader());

            if (buffer.Length == 0) return new double[0];

            // Bytes per sample, so a 10-byte buffer at BitDepth 16 gives 5 values; any other depth
            // is read as one byte per value.
            var numberOfResolectionBits = _channel.GetHeader().BitDepth == 16 ? 2 : 1;

            var data = new double[buffer.Length / numberOfResolectionBits];

            if (numberOfResolectionBits == 1)
            {
                ReadSamples(data, buffer, _scale, _offset);
            }
            else
            {
                ParseShortsToDouble(data, buffer, _scale, _offset);
            }

            if( _correctForPutridSensorness )
            {
                FiddleThePandorasSensorFactory(data, _channel.GetHeader().BitDepth == 8);
            }

            // Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
            if( _correctForNoMansLand )
            {
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Math.Round(data[i]);
                }
            }

            return data;
        }
    }

    /// <summary>
    /// Works on values that are already scaled. For 8-bit channels, values up to 39, 48, 77 and 128
    /// map in that order to the four fixed levels, so 45 becomes 0x998, and values above 128 pass
    /// unchanged. 16-bit channels use the same scheme with larger bounds and leave values above
    /// 0x7FFF unchanged.
    /// </summary>
    private void FiddleThePandorasSensorFactory(double[] data, bool byteEager)
    {
        for(int i = 0; i < data.Length; i++)
        {
            var value = data[i];

            if (byteEager)
            {
                if (value <= 39)
                {
                    value = 0x0330;
                }
                else if (value > 39 && value <= 48)
                {
                    value = 0x998;
                }
                else if (value > 48 && value <= 77)
                {
                    value = 0x0668;
                }
                else if (value > 77 && value <= 128)
                {
                    value = 0x0CCA;
                }
            }
            else
            {
                if (value <= 0x2735)
                {
                    value = 0x0330;
                }
                else if (value > 0x2735 && value <= 0x2FAA)
                {
                    value = 0x0998;
                }
                else if (value > 0x2FAA && value <= 0x4CC2)
                {
                    value = 0x0668;
                }
                else if (value > 0x4CC2 && value <= 0x7FFF)
                {
                    value = 0x0CCA;
                }
            }

            data[i] = value;
        }
    }

    /// <summary>
    /// Reads each byte pair as a short in the machine's byte order. Because data holds half as many
    /// entries as the buffer has bytes, a trailing odd byte is ignored.
    /// </summary>
    private unsafe static void ParseShortsToDouble(double[] data, byte[] ch, double scale, double offset)
    {
        fixed (byte* bytes = ch)
        {
            short* signed_bytes = (short*)bytes;
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (*signed_bytes) * scale - offset;
                signed_bytes += 1;
            }
        }
    }

    /// <summary>
    /// Each byte is taken as signed, so 0xFF is -1; with scale 0.5 and offset 1 that gives -1.5.
    /// </summary>
    private static void ReadSamples(double[] data, byte[] ch, double scale, double offset)
    {
        for (int i = 0; i < ch.Length; i++)
            data[i] = (sbyte)ch[i] * scale - offset;
    }

    /// <summary>
    /// The count comes from the stream for this channel's header, not from the session's own state.
    /// </summary>
    public override long NumberOfSamples => _stream.GetSampleCount( _channel.GetHeader() );

    public void Dispose()
    {
        ((IDisposable)_stream).Dispose();
    }
}
