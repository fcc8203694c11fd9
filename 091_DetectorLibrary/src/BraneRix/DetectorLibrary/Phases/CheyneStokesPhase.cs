/*
 * Runs the PeriodicBreathingLocator over the input stream and passes what it finds to the
 * CheyneStokesExpertPhase instead of scoring markers itself, which is why ScoredMarkers is null.
 * Cheyne-Stokes ranges become candidates in the expert's ScoredPeriods. Crescendo-decrescendo
 * ranges go to AddIndividualPeriod together with the locator's value, which the expert compares
 * against 0.8.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
	public class CheyneStokesPhase : SignalAnalysisPhase
	{
		private readonly string typeOfInput;
		private PeriodicBreathingLocator periodicBreathingLocator;
		private CheyneStokesExpertPhase expert;


		public CheyneStokesPhase(string inputType, TimeSpan minimumXpneaDuration, CheyneStokesExpertPhase expert)
		{
			typeOfInput = inputType;
			this.expert = expert;
		}

		public override bool Initialize()
		{
			if (!Streams.Contains(typeOfInput)) { return false; }
			
			Streams.Open(typeOfInput);

			ConnectSessionEvents();

			// Built from the stream's sampling rate; the index ranges it reports are sample
			// positions, which the handlers turn into times with PositionToTime.
			periodicBreathingLocator = new PeriodicBreathingLocator(SourceStream.SamplingRate);
			periodicBreathingLocator.CheyneStokesFound += new EventHandler<EventArgs<DataIndexRange<double>>>(HandleCheyneStokesFound);
			periodicBreathingLocator.CrescendoDecrescendoFound += new EventHandler<EventArgs<DataIndexRange<double>>>(HandleCrescendoDecrescendoFound);

			return true;
		}

		private void HandleCrescendoDecrescendoFound(object sender, EventArgs<DataIndexRange<double>> e)
		{
			DateTime firstPeriod = SourceStream.PositionToTime(e.Data.FirstIndex);
			DateTime lastPeriod = SourceStream.PositionToTime(e.Data.LastIndex);
			Period p = new Period(firstPeriod, lastPeriod);
			expert.AddIndividualPeriod(p, e.Data.Value);
		}


		private void HandleCheyneStokesFound(object sender, EventArgs<DataIndexRange<double>> e)
		{
			DateTime firstPeriod = SourceStream.PositionToTime(e.Data.FirstIndex);
			DateTime lastPeriod = SourceStream.PositionToTime(e.Data.LastIndex);
			Period p = new Period(firstPeriod, lastPeriod);
			expert.ScoredPeriods.Add(p);
		}


		private IStream SourceStream
		{
			get
			{
				return Streams[typeOfInput];
			}
		}

		/// <summary>
		/// Keeps running while Streams as a whole is not at its end, not just while this input has
		/// data.
		/// </summary>
		public override bool Process()
		{
			double[] data = SourceStream.Read();
			if (data.Length > 0) periodicBreathingLocator.Process(data);
			return !Streams.IsAtEnd;
		}

		public override void Finalizing()
		{
		}

		public override Expression ScoredMarkers
		{
			get
			{
				return null;
			}
		}

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			periodicBreathingLocator.Initialize((int)args.Position);
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			periodicBreathingLocator.Finalize((int)args.Position);
		}
	}
}
