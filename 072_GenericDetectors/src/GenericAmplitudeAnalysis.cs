/*
 * Scores markers of a configured type wherever a named stream crosses a threshold for long enough.
 * Initialize opens the stream and builds a locator with its durations converted to samples.
 * Process reads each buffer, fills invalid samples, optionally takes magnitudes and feeds the
 * locator, whose found periods are padded and scored.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.GenericDetectors;
using BraneRix.SignalProcessing;

#pragma warning disable 0169, 1591

internal sealed class GenericAmplitudeAnalysis : SignalAnalysisPhase {
	private StaticThresholdLocator threshold_locator;

private double sampling_rate;

private GenericAmplitudeDetectorSettings settings;

	public override Expression ScoredMarkers { get { return MarkerType.Parse(this.settings.MarkerType); } }

private string stream_name;private TimeSpan prepend_duration = TimeSpan.Zero;private TimeSpan append_duration = TimeSpan.Zero;
	
			public GenericAmplitudeAnalysis(string stream_name, GenericAmplitudeDetectorSettings settings)
		: base() {
		this.settings = settings;
		this.stream_name = stream_name;
	}
	
			public override bool Initialize() {
		if (settings == null) return false;
		if (!base.Streams.Contains(stream_name)) return false;
		base.Streams.Open(stream_name);
	
		sampling_rate = base.Streams[stream_name].SamplingRate;

// Durations in seconds become sample counts, so 0.5 s at 200 Hz gives 100.
threshold_locator = 
			new StaticThresholdLocator(
				settings.Threshold, 
				settings.Operator, 
				(long)(settings.MinimumDuration * sampling_rate), 
				(long)(settings.MaximumDuration * sampling_rate), 
				(long)(settings.JoinInterval * sampling_rate))
				;

threshold_locator.PeriodFound += low_level_start_found;
	base.ConnectSessionEvents();
	prepend_duration = TimeSpan.FromSeconds(this.settings.PrependDuration);
	append_duration = TimeSpan.FromSeconds(this.settings.AppendDuration);
	return true;
	}

public override bool Process() {


		double[] data = base.Streams[stream_name].Read();
		if (base.Streams[stream_name].Source.HasInvalidSamples)
		{
			SignalConditioning.ProcessNaN(ref data, 0.1, 0);
		}
	
		// Taking magnitudes means negative excursions are judged by their size, so -5 is tested as
		// 5.
		if (this.settings.ProcessAbsoluteData)
		{
			data = (double[])Maths.Abs((DoubleVector)data);
		}

		threshold_locator.Process(data);
		return !base.Streams.IsAtEnd;
	}
	
			public override void Finalizing() { }

/// <summary>
/// The text comes from the shared resource lookup.
/// </summary>
public override string Message {
		get {
			return ResourceStrings.GetMessageText();
		}
	}
	
		private void low_level_start_found(object sender, EventArgs<IndexRange> e) {
		// Locator indices are sample positions here, so they convert to time directly; the prepend
		// and append settings widen the mark on each side.
		DateTime mark_start = base.Streams[stream_name].PositionToTime(e.Data.FirstIndex) - prepend_duration;
		DateTime mark_end = base.Streams[stream_name].PositionToTime(e.Data.LastIndex) + append_duration;
		// Adding one sample period makes the end cover the last sample, which is 5 ms at 200 Hz.
		base.ScoreMarker(new Marker(new Period(mark_start, mark_end + TimeSpan.FromSeconds(1.0/sampling_rate)), MarkerType.Parse(this.settings.MarkerType), base.Streams[stream_name].Type));
		
	}
	protected override void StartSession(object sender, StreamEventArgs e) {

// Session positions pass through unchanged, matching the sample-based indices.
threshold_locator.Initialize(e.Position);

	}
	protected override void EndSession(object sender, StreamEventArgs e) {

	threshold_locator.Finalize(e.Position);

	}
}
