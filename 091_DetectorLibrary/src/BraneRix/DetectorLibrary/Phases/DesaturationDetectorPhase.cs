/*
 * Detects oxygen desaturations in the SpO2 stream and reports each one to the shared
 * XpneaLinkManager. A drop marker is scored only when the manager links the desat to an xpnea and
 * scoring is enabled. Initialize also tells the manager whether SpO2 is missing and which time
 * spans lie outside the recorded sessions. Process feeds each block read to the
 * DesaturationLocator, whose MarkerFound event drives HandlePeriodFound.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
	public class DesaturationDetectorPhase : SignalAnalysisPhase
	{
		private DesaturationLocator desaturationLocator;
		private readonly DesaturationSettings settings;
		private readonly XpneaLinkManager xpneaLinkManager;
		private readonly bool scoreOutput;

		public DesaturationDetectorPhase(DesaturationSettings settings, XpneaLinkManager xpneaLinkManager, bool scoreOutput)
		{
			this.settings = settings;
			this.xpneaLinkManager = xpneaLinkManager;
			this.scoreOutput = scoreOutput;
		}

		public override bool Initialize()
		{
			bool result = true;

			// With no settings or no SpO2 stream the phase is disabled, and SpO2Missing is set to
			// true below.
			if (this.settings == null || !Streams.Contains(SignalTypes.SpO2))
			{
				result = false;
			}
			else
			{
				Streams.Open(SignalTypes.SpO2);
				Periods artifacts = Streams[SignalTypes.SpO2].Source.Sessions.ToPeriods();
				// The inverse of the recording sessions over all time, that is, the gaps with no
				// SpO2 data.
				xpneaLinkManager.Missing = artifacts.Inverted(Period.Any);
				xpneaLinkManager.SpO2Type = SignalTypes.SpO2;

				desaturationLocator = new DesaturationLocator(
					Streams[SignalTypes.SpO2].SamplingRate,
					settings.MinimumDrop,
					settings.ShortestDesaturationDuration,
					settings.LongestPlateauDuration);

				desaturationLocator.MarkerFound += HandlePeriodFound;

				ConnectSessionEvents();
			}

			xpneaLinkManager.SpO2Missing = !result;
			return result;
		}

		public override bool Process()
		{
			double[] spo2 = Streams[SignalTypes.SpO2].Read();
			if (spo2.Length != 0)
			{
				desaturationLocator.Process(spo2);
			}

			if (Streams[SignalTypes.SpO2].IsAtEnd)
			{
				desaturationLocator.Finalize((int)Streams[SignalTypes.SpO2].Position);
			}

			return !Streams.IsAtEnd;
		}

		public override void Finalizing()
		{
		}

		public override Expression ScoredMarkers
		{
			get 
			{
				if (!scoreOutput) return null;
				return FullTypes.OxygenSaturation.Drop; 
			}
		}

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			desaturationLocator.Initialize((int)args.Position);
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			desaturationLocator.Finalize((int)args.Position);
		}

		private void HandlePeriodFound(object sender, EventArgs<DataIndexRange<double>> e)
		{
			IStream stream = Streams[SignalTypes.SpO2];
			// The start is moved back by one sample period: at 4 Hz the period begins 0.25 s
			// before the first flagged sample.
			Period p = new Period(
				stream.PositionToTime(e.Data.FirstIndex) - TimeSpan.FromSeconds(1.0 / stream.SamplingRate),
				stream.PositionToTime(e.Data.LastIndex));

			// The desat is recorded in the manager whether or not it is scored. Any exception from
			// building or scoring the marker is discarded.
			bool isPartOfXpnea = xpneaLinkManager.AddDesat(p);

			try
			{
				if (isPartOfXpnea && scoreOutput)
				{
					Marker m = new Marker(p, FullTypes.OxygenSaturation.Drop, stream.Type);
					ScoreMarker(m);
				}
			}
			catch
			{
			}
		}
	}
}
