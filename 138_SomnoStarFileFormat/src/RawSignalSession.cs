/*
 * Serves one channel of 16-bit raw samples from a binary stream as a Session. The sample count,
 * and so the stop time, are fixed at construction from the stream length. ReadSamples seeks to the
 * requested samples and scales each raw value with the channel template's scale and offset.
 */
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using System;
using System.IO;

internal sealed class RawSignalSession : Session, IDisposable
{
	private readonly long samples;

	private readonly BinaryReader reader;

	private readonly bool readerOwner;

	private readonly double channelOffset;

	private readonly double channelScale;

	public RawSignalSession(BinaryReader reader, DateTime startTime, ChannelTemplate template)
		: base(startTime, template.SamplingRate, false)
	{
		this.reader = reader;
		// Ownership is decided once here: Dispose closes the reader only if its stream was
		// readable at construction.
		readerOwner = this.reader.BaseStream.CanRead;
		// Two bytes per sample after two skipped samples, so a 1000-byte stream gives 498 samples.
		samples = Math.Max(0L, this.reader.BaseStream.Length / 2L - 2L);
		channelScale = template.Scale;
		channelOffset = template.Offset;
	}

	public void Dispose()
	{
		if (readerOwner)
		{
			reader.Close();
		}
	}

	public override DateTime StopTime => StartTime.AddSeconds((double)samples / SamplingRate);

	public override double[] ReadSamples(long from, long count, ReadOptions options)
	{
		// A range reaching past the end returns an empty array instead of a shortened one, and a
		// negative from is clamped to 0 only after this check.
		if (from + count > NumberOfSamples)
		{
			return new double[0];
		}
		from = Math.Max(0L, from);
		long samplesToRead = Math.Min(NumberOfSamples - from, count);
		// The +2 skips the two leading samples, so sample 10 starts at byte 24.
		reader.BaseStream.Seek((from + 2) * 2, SeekOrigin.Begin);
		byte[] buffer = reader.ReadBytes((int)(samplesToRead * 2));
		double[] result = new double[buffer.Length / 2];
		ConvertSamples(buffer, result, channelScale, channelOffset);
		return result;
	}

	private static void ConvertSamples(byte[] buffer, double[] values, double scale, double offset)
	{
		if (buffer.Length == 0)
		{
			return;
		}
		for (int i = 0; i < values.Length; i++)
		{
			// Each value is raw times scale minus offset, so raw 100 with scale 0.5 and offset 2
			// gives 48.
			values[i] = BitConverter.ToInt16(buffer, i * 2) * scale - offset;
		}
	}

	public override long NumberOfSamples => samples;
}
