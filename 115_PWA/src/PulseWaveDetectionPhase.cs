/*
 * Finds pulse wave markers on the pleth channel. Initialize opens that channel, takes its signal
 * type from the type channel when one exists, and builds a PulseWaveLocator from the sampling rate
 * and the drop, recovery and duration settings. Process then feeds each non-empty block to the
 * locator. Session start and end events open and close the locator at stream positions. Initialize
 * must succeed before any of these run.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.PWA;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using Lorvitor.SystemUtilities;
using static Lorvitor.CommonStrings.Strings;

/// <summary>
/// Locates the pwa markers.
/// </summary>
internal sealed partial class PulseWaveDetectionPhase : SignalAnalysisPhase
{
	PulseWaveLocator locator;
	readonly PulseWaveSettings m_settings;
	readonly PeriodBuffer m_PeriodFinder;
	SignalType m_plethSignalType = Lorvitor.ComponentModel.SignalTypes.Pleth;
	Period m_dataIndexRange = Period.Empty;

	public PulseWaveDetectionPhase(PulseWaveSettings settings, PeriodBuffer periodFinder)
	{
		m_settings = settings;
		m_PeriodFinder = periodFinder;
	}

	public override bool Initialize()
	{
		// Without the pleth channel the phase declines to run, and locator stays null.
		if (!Streams.Contains(PlethChannel))
		{
			return false;
		}

		IStream plethStream = Streams.Open(PlethChannel);

		if (Streams.Contains(PlethSignalTypeChannel))
		{
			// Otherwise the type keeps its Pleth default.
			m_plethSignalType = Streams[PlethSignalTypeChannel].Type;
		}

		locator = new PulseWaveLocator(
			plethStream.SamplingRate,
			m_settings.MinimumDrop,
			m_settings.MinimumRecovery,
			m_settings.MinimumEventDuration,
			m_settings.MaximumEventDuration);

		locator.MarkerFound += locator_MarkerFound;
		ConnectSessionEvents();

		return true;
	}

	public override bool Process()
	{
		double[] data = GetPlethStream().Read();

		if (data.Length > 0)
		{
			locator.Process(data);
		}

		if (GetPlethStream().IsAtEnd)
		{
			// This is called with the pleth stream's current position once that stream is at end,
			// in addition to the call in EndSession.
			locator.Finalize((int)(GetPlethStream().Position));
		}

		// Processing goes on until every stream is at end, not just the pleth stream.
		return !Streams.IsAtEnd;
	}

	public override void Finalizing()
	{
	}

	public override Expression ScoredMarkers
	{
		get { return FullTypes.PulseWave.Drop; }
	}

	protected override void StartSession(object sender, StreamEventArgs args)
	{
		locator.Initialize((int)(args.Position));
	}

	protected override void EndSession(object sender, StreamEventArgs args)
	{
		locator.Finalize((int)(args.Position));
	}
}
