/*
 * Marks SpO2 readings outside the range from lowestSaturationValue to 100 as signal artifacts,
 * scoring a marker and passing the span to the shared XpneaLinkManager. The gap between one
 * session's end and the next session's start is also sent to the manager as an artifact, but no
 * marker is scored for it. Initialize tells the manager whether SpO2 is missing.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using System;

namespace BraneRix.DetectorLibrary.Phases
{
	public class SpO2ArtifactPhase : SignalAnalysisPhase
	{
		private ThresholdRangeLocator artifactLocator;
		private DateTime? artifactStartTime;
		private XpneaLinkManager xpneaLinkManager;
		private double lowestSaturationValue;

		public SpO2ArtifactPhase(double lowestSaturationValue, XpneaLinkManager xpneaLinkManager)
		{
			this.lowestSaturationValue = lowestSaturationValue;
			this.xpneaLinkManager = xpneaLinkManager;
		}

		public override bool Initialize()
		{
			bool result = true;

			if (!Streams.Contains(SignalTypes.SpO2))
			{
				result = false;
			}
			else
			{
				Streams.Open(SignalTypes.SpO2);
				artifactLocator = new ThresholdRangeLocator(lowestSaturationValue, 100, 1, ThresholdRangeLocator.LocateOption.OutsideRange);
				artifactLocator.PeriodFound += HandlePeriodFound;

				ConnectSessionEvents();
			}

			xpneaLinkManager.SpO2Missing = !result;
			return result;
		}

		/// <summary>
		/// Looked up on each use and null when there is no SpO2 stream; ScoredMarkers relies on
		/// that null.
		/// </summary>
		private IStream stream
		{
			get
			{
				if (!Streams.Contains(SignalTypes.SpO2))
				{
					return null;
				}
				else
				{
					return Streams[SignalTypes.SpO2];
				}
			}
		}

		private void HandlePeriodFound(object sender, EventArgs<IndexRange> e)
		{
			Period p = new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex));
			Marker m = new Marker(p, FullTypes.Signal.Artifact, stream.Type);

			ScoreMarker(m);

			xpneaLinkManager.AddArtifact(p);
		}

		public override bool Process()
		{
			double[] spo2 = stream.Read();
			if (spo2.Length != 0)
			{
				artifactLocator.Process(spo2);
			}

			if (stream.IsAtEnd)
			{
				artifactLocator.Finalize((int)stream.Position);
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
				if (stream != null)
					return FullTypes.Signal.Artifact & stream.Type;

				return null;
			}
		}

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			artifactLocator.Initialize((int)args.Position);

			// artifactStartTime was set by the previous EndSession. The span from there to this
			// session's start is recorded, then cleared so it is added only once.
			if (artifactStartTime.HasValue)
			{
				DateTime end = stream.PositionToTime(args.Position);
				xpneaLinkManager.AddArtifact(new Period(artifactStartTime.Value, end));
				artifactStartTime = null;
			}
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			artifactLocator.Finalize((int)args.Position);
			// Remembers where this session ended so the next StartSession can report the gap.
			artifactStartTime = stream.PositionToTime(args.Position);
		}
	}
}
