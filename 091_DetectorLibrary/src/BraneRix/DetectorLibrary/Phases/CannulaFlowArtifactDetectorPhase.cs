/*
 * Finds cannula-flow stretches where the signal stays under 0.009 and scores each one as an
 * artifact marker on that stream. It also adds each span to the artifact periods taken from the
 * ArtifactManager. Initialize opens the stream and wires up the locator, Process feeds it each
 * block that is read, and session ends or the end of the stream finalize it. The locator then
 * raises HandlePeriodFound with sample indices, which are turned into times.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
	public class CannulaFlowArtifactDetectorPhase : SignalAnalysisPhase
	{
		private readonly string cannulaFlowType;
		private StaticThresholdLocator thresholdLocator;
		/// <summary>
		/// Periods list taken from the ArtifactManager for the CannulaFlow type; HandlePeriodFound
		/// appends every span it finds to this list.
		/// </summary>
		private readonly Periods artifactPeriods;



		#region Public Interface

		public CannulaFlowArtifactDetectorPhase(string inputType, ArtifactManager artifacts)
		{
			artifactPeriods = artifacts.ArtifactsIn(SignalTypes.CannulaFlow.ToString());
			cannulaFlowType = inputType;
		}

		public override bool Initialize()
		{
			if (!Streams.Contains(cannulaFlowType)) { return false; }
			// Refuses a stream whose type does not match CannulaFlow, so the phase stays off
			// instead of scoring artifacts on another signal.
			if (!cannulaFlowStream.Type.IsMatch(SignalTypes.CannulaFlow)) { return false; }

			Streams.Open(cannulaFlowType);
			// The length arguments scale with the sampling rate, so they count samples: at 25 Hz
			// the third is 240 × 25 = 6000 and the fifth is 25.
			thresholdLocator = new StaticThresholdLocator(0.009, ThresholdOperator.Less, (long)(240.0 * cannulaFlowStream.SamplingRate), long.MaxValue, (long)cannulaFlowStream.SamplingRate, true);
			thresholdLocator.PeriodFound += HandlePeriodFound;

			ConnectSessionEvents();

			return true;
		}

		public override bool Process()
		{
			double[] data = cannulaFlowStream.Read();
			if (data.Length > 0) thresholdLocator.Process(data);

			if (cannulaFlowStream.IsAtEnd)
			{
				thresholdLocator.Finalize((int)cannulaFlowStream.Position);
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
				if (cannulaFlowStream != null)
					return FullTypes.Signal.Artifact & cannulaFlowStream.Type;
				return null;
			}
		}

		#endregion

		#region Protected Implementation

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			thresholdLocator.Initialize((int)args.Position);
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			thresholdLocator.Finalize((int)args.Position);
		}

		private IStream cannulaFlowStream
		{
			get
			{
				if (!Streams.Contains(cannulaFlowType)) { return null; }
				return Streams[cannulaFlowType];
			}
		}
		#endregion

		#region Private Event Handlers

		private void HandlePeriodFound(object sender, EventArgs<IndexRange> args)
		{
			Period p = new Period(cannulaFlowStream.PositionToTime(args.Data.FirstIndex), cannulaFlowStream.PositionToTime(args.Data.LastIndex));
			Marker m = new Marker(p, FullTypes.Signal.Artifact, cannulaFlowStream.Type);
			
			ScoreMarker(m);
			
			artifactPeriods.Add(p);
		}

		#endregion 
	}
}
