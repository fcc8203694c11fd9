/*
 * Buffers incoming sample data per channel in a ChunkTracker that is created on first use from the
 * header's signal info. It writes every tracker to a BinaryWriter and can update the header's
 * sampling rates from the trackers. Signal types in the fixed-rate list always keep their declared
 * rate.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.LorvitorFileFormat;
using System.Collections.Generic;
using System.IO;

internal sealed class SampleRecorder
{
	private readonly LorvitorHeader header;

	private readonly List<SignalType> fixedRateTypes;

	private readonly Dictionary<int, ChunkTracker> trackers;

	public SampleRecorder(LorvitorHeader header)
	{
		this.trackers = new Dictionary<int, ChunkTracker>();
		this.header = header;
		this.fixedRateTypes = new List<SignalType>();
		this.fixedRateTypes.Add(SignalTypes.AbdomenBeltAC);
		this.fixedRateTypes.Add(SignalTypes.ThoraxBeltAC);
		this.fixedRateTypes.Add(SignalTypes.Gravity_X);
		this.fixedRateTypes.Add(SignalTypes.Gravity_Y);
		this.fixedRateTypes.Add(SignalTypes.Gravity_Z);
		this.fixedRateTypes.Add(SignalTypes.SnoreEnvelope);
	}

	public void AppendData(int channel, uint timestamp, byte[] data)
	{
		ChunkTracker tracker = null;
		if (this.trackers.ContainsKey(channel))
		{
			tracker = this.trackers[channel];
		}
		else
		{
			// The channel number is used directly as an index into header.Signals, so it must lie
			// inside that array. A null entry means data for that channel is dropped.
			LorvitorSignalInfo lorvitorSignalInfo = this.header.Signals[channel];
			if (lorvitorSignalInfo != null)
			{
				// The interval is in milliseconds per sample: a 250 Hz signal gives 4.0. Rates
				// above 100 Hz set the last flag.
				tracker = new ChunkTracker(channel, 1000.0 / lorvitorSignalInfo.SamplingRate, lorvitorSignalInfo.SamplingRate > 100.0);
				this.trackers.Add(channel, tracker);
			}
		}
		if (tracker != null)
		{
			tracker.Write(data, timestamp);
		}
	}

	internal void WriteChannels(BinaryWriter writer)
	{
		if (this.trackers.Count > 0 && writer != null)
		{
			foreach (ChunkTracker current in this.trackers.Values)
			{
				if (current != null)
				{
					current.Save(writer);
				}
			}
		}
	}

	internal void UpdateSamplingRates(LorvitorHeader header)
	{
		foreach (KeyValuePair<int, ChunkTracker> current in this.trackers)
		{
			// Only trackers whose total exceeds 10,000 update the rate.
			if (current.Value.Total() > 10000)
			{
				LorvitorSignalInfo signalInfo = header.Signals[current.Key];
				if (this.IsRateAdjustable(signalInfo))
				{
					signalInfo.SamplingRate = current.Value.Rate();
				}
			}
		}
	}

	private bool IsRateAdjustable(LorvitorSignalInfo signalInfo)
	{
		return !this.fixedRateTypes.Contains(SignalType.Parse(signalInfo.SignalType));
	}
}
