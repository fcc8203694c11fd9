/*
 * Scans the pulse wave thresholding channel with a StaticThresholdLocator that compares values
 * against 0.2 using the Less operator. Initialize needs both the settings and that channel. It
 * builds the locator from the channel's sampling rate and subscribes to PeriodFound. Process
 * passes each non-empty block to the locator, and session events start and finish it at stream
 * positions. The PeriodBuffer it holds is the same instance the detection phase gets.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.PWA;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using Lorvitor.SystemUtilities;
using static Lorvitor.CommonStrings.Strings;

/// <summary>
/// Locates the pwa periods.
/// </summary>
internal sealed partial class PulseWaveThresholdPhase : SignalAnalysisPhase
{
	StaticThresholdLocator m_staticThresholdLocator;
	readonly PulseWaveSettings m_settings;
	PeriodBuffer m_PeriodFinder;

	public PulseWaveThresholdPhase(PulseWaveSettings settings, PeriodBuffer periodFinder)
	{
		m_settings = settings;
		m_PeriodFinder = periodFinder;
	}

	public override bool Initialize()
	{
		if (m_settings == null)
		{
			return false;
		}
		if (!Streams.Contains(PulseWaveThresholdingSignalChannel))
		{
			return false;
		}

		Streams.Open(PulseWaveThresholdingSignalChannel);

		var samplingRate = Streams[PulseWaveThresholdingSignalChannel].SamplingRate;

		// The integer arguments scale with the sampling rate: at 256 Hz they are 256 and 7680,
		// with long.MaxValue between them.
		m_staticThresholdLocator = new StaticThresholdLocator(
			0.2,
			ThresholdOperator.Less,
			(int)samplingRate,
			long.MaxValue,
			(long)(30 * samplingRate));

		m_staticThresholdLocator.PeriodFound += m_staticThresholdLocator_PeriodFound;

		ConnectSessionEvents();

		return true;
	}

	public override bool Process()
	{
		DoubleVector data = (DoubleVector)Streams[PulseWaveThresholdingSignalChannel].Read();

		if (!DoubleVector.IsNullOrEmpty(data))
		{
			m_staticThresholdLocator.Process((double[])data);
		}

		// Unlike the detection phase, this returns false once its own channel is at end, whatever
		// other streams still hold data.
		return !Streams[PulseWaveThresholdingSignalChannel].IsAtEnd;
	}

	public override void Finalizing()
	{
	}

	public override Expression ScoredMarkers
	{
		// Null, because this phase scores no marker type of its own.
		get { return null; }
	}

	protected override void StartSession(object sender, StreamEventArgs args)
	{
		m_staticThresholdLocator.Initialize(args.Position);
	}

	protected override void EndSession(object sender, StreamEventArgs args)
	{
		m_staticThresholdLocator.Finalize(args.Position);
	}
}
