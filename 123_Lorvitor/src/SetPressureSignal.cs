/*
 * Derives a 1 Hz set-pressure signal from the mask pressure channel. ProcessSession reads the
 * source in chunks of up to 100000 samples and splits them into 5-second blocks. Each block feeds
 * a histogram, and for each block it writes five samples holding 0.5 plus the histogram's
 * MaxBinValue. For online sources it keeps polling every 300 ms until 20 s pass without new data;
 * offline sources stop at the first empty read. Cancel is checked on every pass and while waiting.
 */
using System;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignal;
using Lorvitor.CommonStrings;
using Lorvitor;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing;
using BraneRix.DataEngine;

internal sealed class SetPressureSignal : CachedFileDerivedSignal, ISignalsProvider
{
	ISignal _pap;

	public SetPressureSignal() => OnInitialize();

	public override string GetSignalID()
	{
		return (new SetPressureSignalPlugin() as DerivedSignalPlugin).ID;
	}

	public bool SetSignals(ISignals signals)
	{
		if (signals == null)
			return false;

		_pap = signals[SignalTypes.MaskPressure];
		if (_pap == null)
			return false;

		Add(_pap);

		return true;
	}

	protected override bool OnInitialize()
	{
		SetSourceType(SourceType.OnlineSingleSource);
		SetSamplingRate(1.0);
		Info.Type = SignalTypes.MaskSetPressure;
		Info.Label = Strings.Label_Set_Pressure;

		// True only when exactly one source exists, after the rate, type and label are set.
		return Sources.Length == 1;
	}

	protected override void ProcessSession(ISession session)
	{
		const int blockSize = 5;
		const long readBlockSize = 100000;

		int offset = 0;
		bool keepPolling = true;
		// Block length is 5 seconds of source samples, e.g. 25 Hz gives 125 samples.
		var blockLine = new BlockLine((int)(blockSize * session.SamplingRate));
		var histogram = new Histogram(-99.5, 100.5, 1);

		var lastDataTime = DeviceClock.Now;

		// Skips work when the active derived session was built from this source and already ends
		// less than one second before the source's stop time.
		if (ActiveSession != null)
		{
			if (ActiveSession.HasSourceSession(session.Guid))
			{
				if (ActiveSession.StopTime.AddSeconds(1) > session.StopTime)
				{
					return;
				}
			}
		}

		if (ActiveSessionExists(session.StartTime))
		{
			// Session has already been created
			return;
		}

		CreateSession(session.StartTime, false, session);
		while (keepPolling)
		{
			// Cancelable
			if (Cancel)
			{
				return;
			}

			long samplesLeft = session.NumberOfSamples - offset;

			// Reads at most 100000 samples at a time; the last chunk is the remainder.
			long samplesToRead = Math.Min(samplesLeft, readBlockSize);
			var samples = session.ReadSamples(offset, samplesToRead);
			if (samples.Length > 0)
			{	// More data
				lastDataTime = DeviceClock.Now;

				offset += samples.Length;

				blockLine.AddData(samples);

				while (blockLine.AvailableBlocks > 0)
				{
					DoubleVector vector = blockLine.GetBlock();

					histogram.Add(vector);

					// Five output samples per 5-second block match the 1 Hz output rate.
					DoubleVector dest = new DoubleVector(blockSize, 0.5 + histogram.MaxBinValue());
					WriteSamples(dest);

					// The reset makes each block's value depend only on that block.
					histogram.Reset();
				}
			}
			else
			{
				// No more data

				// Cancelable
				if (Cancel)
				{
					return;
				}

				if (SessionOnline(session))
				{
					// Stops polling once 20 s pass with no new samples, but still sleeps once
					// more.
					if ((DeviceClock.Now - lastDataTime).TotalSeconds > 20)
					{
						keepPolling = false;
					}
					System.Threading.Thread.Sleep(300);

					// Cancelable
					if (Cancel)// Cancel processing
					{
						return;
					}
				}
				else
				{
					// An offline session has no more data to wait for, so the first empty read
					// ends processing.
					keepPolling = false;
				}
			}
		}
	}
}
