/*
 * Runs the CSValidatedPeriodsLocator over the input stream and appends each range it reports,
 * converted to times, to the Periods list handed in by the caller. Nothing is scored here; the
 * caller reads the filled list.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
	public class CheyneStokesValidationPhase : SignalAnalysisPhase
	{
		private readonly string typeOfInput;
		private CSValidatedPeriodsLocator csValidatedPeriodsLocator;
		/// <summary>
		/// Owned by the caller; this phase only adds to it and never clears it.
		/// </summary>
		private Periods validatedCSPeriods;

		public CheyneStokesValidationPhase(string inputType, Periods outputPeriods)
		{
			typeOfInput = inputType;
			validatedCSPeriods = outputPeriods;
		}

		public override bool Initialize()
		{
			if (!Streams.Contains(typeOfInput)) { return false; }

			Streams.Open(typeOfInput);

			ConnectSessionEvents();

			csValidatedPeriodsLocator = new CSValidatedPeriodsLocator(SourceStream.SamplingRate, 0);
			csValidatedPeriodsLocator.ValidPeriodFound += new EventHandler<EventArgs<DataIndexRange<double>>>(HandleValidPeriodFound);

			return true;
		}

		private void HandleValidPeriodFound(object sender, EventArgs<DataIndexRange<double>> e)
		{
			DateTime firstPeriod = SourceStream.PositionToTime(e.Data.FirstIndex);
			DateTime lastPeriod = SourceStream.PositionToTime(e.Data.LastIndex);
			Period p = new Period(firstPeriod, lastPeriod);
			validatedCSPeriods.Add(p);
		}

		public override bool Process()
		{
			double[] data = SourceStream.Read();
			if (data.Length > 0) csValidatedPeriodsLocator.Process(data);
			// Keeps running while Streams as a whole still has data left, not only this input.
			return !Streams.IsAtEnd;
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			csValidatedPeriodsLocator.Finalize((int)args.Position);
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

		private IStream SourceStream
		{
			get
			{
				return Streams[typeOfInput];
			}
		}
	}
}
