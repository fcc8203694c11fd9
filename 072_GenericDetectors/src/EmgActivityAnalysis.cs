/*
 * Marks movement on one signal stream by scoring activity per block instead of per sample. Process
 * reads, repairs and forwards each buffer, and ProcessEnvelope reduces every finished block to one
 * level value for the threshold locator. The locator reports periods as block indices, which the
 * handlers turn into times using the sampling rate. Initialize must run first, since it creates
 * the BlockLine and the locator.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.GenericDetectors;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

#pragma warning disable 0169, 1591

internal sealed class EmgActivityAnalysis : SignalAnalysisPhase {
	private StaticThresholdLocator ThresholdLocator;
	private double block_rate;

private void ProcessEnvelope(DoubleVector buffer)
	{
		level_blocks.AddData(buffer);
		if (level_blocks.IsBlockReady)
		{
			double value;
			int i = 0;
			DoubleVector block = 
			default(DoubleVector);
			var blockMaximums = new double[level_blocks.AvailableBlocks];
			
			while (level_blocks.IsBlockReady)
			{
				block = Maths.Abs(level_blocks.GetBlock());
				Array.Sort((double[])block);
				// Keeps only the 70th to 90th percentile slice of the sorted magnitudes, so rare
				// spikes and quiet stretches barely move the level; for a 256-sample block the
				// bounds are 179 and 230.
				DoubleVector retained = block.SubVector((int)(0.7 * block.Length), (int)(0.9 * block.Length));
				value = Maths.Mean(retained);
				// A NaN mean is treated as zero, which the locator reads as no activity.
				if (Double.IsNaN(value)) value = 0;
				blockMaximums[i] = value;
				i++;
			}

			ThresholdLocator.Process(blockMaximums);
		}
	}
	private EMGActivitySettings Settings;
	public override Expression ScoredMarkers { get { return FullTypes.Activity.Movement; } }
	public EmgActivityAnalysis(EMGActivitySettings settings) : base() { this.Settings = settings; }

	public override bool Initialize()
	{
		if (Settings == null) return false;
		if (!base.Streams.Contains(StringLookup.DecodeString(-289112552))) return false;
		base.Streams.Open(StringLookup.DecodeString(-289112552));
	
		block_rate = base.Streams[StringLookup.DecodeString(-289112552)].SamplingRate;
		level_blocks = new BlockLine((int)block_rate);
		if (this.Settings.HighpassFilterData)
		{
			base.Streams[StringLookup.DecodeString(-289112552)].ApplyButterworthFilter(10, null, false);
		}

		// Durations are passed unscaled because the locator counts blocks, not samples, and
		// Int32.MaxValue as the maximum leaves periods effectively unlimited in length.
		ThresholdLocator = new StaticThresholdLocator(
			this.Settings.ActivityAmplitude, 
			ThresholdOperator.Greater, 
			((long)Settings.MinimumDuration), 
			Int32.MaxValue, 
			((long)Settings.JoinInterval)
			);
		ThresholdLocator.PeriodFound += ProcessEnvelope_PeriodFound;

		base.ConnectSessionEvents();
		return true;
	}
	void ProcessEnvelope_PeriodFound(object sender, EventArgs<IndexRange> e)
	{
		// Block indices are multiplied by block_rate to get sample positions, so block 3 at 200 Hz
		// maps to position 600.
		DateTime mark_start = base.Streams[StringLookup.DecodeString(-289112552)].PositionToTime((long)(e.Data.FirstIndex * block_rate));
		DateTime mark_end = base.Streams[StringLookup.DecodeString(-289112552)].PositionToTime((long)(e.Data.LastIndex * block_rate));

		this.ScoreMarker(new Marker(new Period(mark_start, mark_end + TimeSpan.FromSeconds(1)), FullTypes.Activity.Movement, base.Streams[StringLookup.DecodeString(-289112552)].Type));
	}
	public override bool Process()
	{

		double[] buffer = base.Streams[StringLookup.DecodeString(-289112552)].Read();
		if (base.Streams[StringLookup.DecodeString(-289112552)].Source.HasInvalidSamples)
		{
			SignalConditioning.ProcessNaN(ref buffer, 0.1, 0);
		}
		ProcessEnvelope((DoubleVector)buffer);
		return !base.Streams.IsAtEnd;
	}
	
	BlockLine level_blocks;

	public override void Finalizing()
	{
	}
	protected override void StartSession(object sender, StreamEventArgs e)
	{
		level_blocks = new BlockLine((int)block_rate);
		// Converts the session start to a block index, so position 30000 at 250 Hz gives block
		// 120; the fresh BlockLine keeps blocks from spanning sessions.
		ThresholdLocator.Initialize(e.Position / (long)base.Streams[StringLookup.DecodeString(-289112552)].SamplingRate);
	}
	protected override void EndSession(object sender, StreamEventArgs e)
	{
		ThresholdLocator.Finalize(e.Position / (long)base.Streams[StringLookup.DecodeString(-289112552)].SamplingRate);
	}
}
