/*
 * Finds paradoxical breathing by running one input stream through a threshold locator. Initialize
 * must succeed before Process runs, because it opens the stream and builds the locator. Session
 * start and end events reset and flush the locator. Each period the locator reports is scored as a
 * paradoxical breathing marker.
 */
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;
using System;

internal sealed class ParadoxicalBreathingPhase : SignalAnalysisPhase
{
	private StaticMinDurationThresholdLocator locator;

	private double samplingRate;

	private readonly ParadoxicalBreathingDetectorSettings settings;

	public ParadoxicalBreathingPhase(ParadoxicalBreathingDetectorSettings settings)
	{
		this.settings = settings;
	}

	public override bool Initialize()
	{
		if (this.settings == null)
		{
			// With no settings or no matching stream the phase reports that it cannot run, and no
			// locator is created.
			return false;
		}
		if (!base.Streams.Contains(StringResolver.DecryptString(-1696395189)))
		{
			return false;
		}
		base.Streams.Open(StringResolver.DecryptString(-1696395189));
		this.samplingRate = base.Streams[StringResolver.DecryptString(-1696395189)].SamplingRate;
		// Setting values are turned into sample counts by multiplying by the sampling rate. The
		// third argument is half of MinimumDuration held between 1 and 10. For example, with
		// MinimumDuration 10 and a 25 Hz stream: max(1, 5) = 5, so 125 samples; the duration gives
		// 250; JoinInterval 30 gives 750.
		this.locator = new StaticMinDurationThresholdLocator(this.settings.Threshold, ThresholdOperator.GreaterThan, (long)(Math.Min(Math.Max(1.0, this.settings.MinimumDuration / 2.0), 10.0) * this.samplingRate), (long)(this.settings.MinimumDuration * this.samplingRate), 9223372036854775807L, (long)(this.settings.JoinInterval * this.samplingRate));
		this.locator.PeriodFound += new EventHandler<EventArgs<IndexRange>>(this.OnPeriodFound);
		base.ConnectSessionEvents();
		return true;
	}

	public override bool Process()
	{
		double[] data = base.Streams[StringResolver.DecryptString(-1696395189)].Read();
		this.locator.Process(data);
		// Returning false once the streams reach their end stops the processing loop.
		return !base.Streams.IsAtEnd;
	}

	public override void Finalizing()
	{
	}

	private void OnPeriodFound(object sender, EventArgs<IndexRange> e)
	{
		DateTime startTime = base.Streams[StringResolver.DecryptString(-1696395189)].PositionToTime(e.Data.FirstIndex);
		DateTime endTime = base.Streams[StringResolver.DecryptString(-1696395189)].PositionToTime(e.Data.LastIndex);
		// Start and end indexes become stream times, and the marker tolerance is one sample
		// period, 1 / samplingRate.
		base.ScoreMarker(startTime, endTime, FullTypes.Breathing.Paradoxical, base.Streams[StringResolver.DecryptString(-1696395189)].Type, TimeSpan.FromSeconds(1.0 / this.samplingRate));
	}

	protected override void StartSession(object sender, StreamEventArgs e)
	{
		this.locator.Initialize(e.Position);
	}

	protected override void EndSession(object sender, StreamEventArgs e)
	{
		this.locator.Finalize(e.Position);
	}
}
