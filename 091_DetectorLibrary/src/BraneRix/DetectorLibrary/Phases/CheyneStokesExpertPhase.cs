/*
 * Turns the candidate Cheyne-Stokes periods that CheyneStokesPhase appends to ScoredPeriods into
 * scored markers. Each candidate is checked against the crescendo periods and flow-quality values
 * given through AddIndividualPeriod. Each Process call handles one scored period, combined with
 * ValidatedPeriods, and then advances next, which also drives Progress and IsDone. A marker runs
 * from the start of the first accepted crescendo to the end of the last.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Phases
{
	public class CheyneStokesExpertPhase : SignalAnalysisPhase
	{
		private readonly string typeOfInput;
		private int next;

		/// <summary>
		/// Keyed by each individual period's start in ticks, so two periods with the same start
		/// share one quality value, and the later one wins.
		/// </summary>
		private Dictionary<long, double> packetFlowQuality;
		private Periods individualPeriods;

		private readonly Periods scoredPeriods;
		private readonly Periods validatedPeriods;

		public CheyneStokesExpertPhase(string inputType)
		{
			typeOfInput = inputType;
			individualPeriods = new Periods();
			packetFlowQuality = new Dictionary<long, double>();

			scoredPeriods = new Periods();
			validatedPeriods = new Periods();
		}

		public Periods ScoredPeriods
		{
			get { return scoredPeriods; }
		}

		public Periods ValidatedPeriods
		{
			get { return validatedPeriods; }
		}

		public override bool Initialize()
		{
			return true;
		}

		public override bool Process()
		{
			if (next < ScoredPeriods.Count)
			{
				foreach (Period scoredPeriod in ScoredPeriods[next] & ValidatedPeriods)
				{
					Periods crescendos = HasGoodCrescendos(scoredPeriod);

					if (crescendos != null)
					{
						CreateMarker(new Period(crescendos[0].From, crescendos[crescendos.Count - 1].To));
					}

				}
				next++;
				return true;
			}
			return false;
		}

		public void AddIndividualPeriod(Period period, double value)
		{
			individualPeriods.Add(period);
			packetFlowQuality[period.From.Ticks] = value;
		}

		private Periods HasGoodCrescendos(Period candidatePeriod)
		{
			Periods periods = individualPeriods.FindOverlapping(candidatePeriod);

			// More than ten overlapping crescendos are accepted as they are, with no quality
			// check.
			if (periods.Count > 10)
				return periods;

			if (periods.Count < 3)
			{
				return null;
			}

			// Skips the first crescendo unless more than half of it lies inside the candidate.
			// Example: with qualities 0.5, 0.9, 0.7, 0.85, 0.9, 0.6 and the first mostly inside,
			// first becomes 1 and last 4. That range holds three good values, so periods 1 to 4
			// are returned.
			int first = (((periods.First & candidatePeriod).Duration.TotalSeconds > (0.5 * periods.First.Duration.TotalSeconds)) ? 0 : 1);

			for (; first < periods.Count; first++)
			{
				if (packetFlowQuality[periods[first].From.Ticks] >= 0.8)
					break;
			}

			int last = periods.Count - 1;
			for (; last >= 0; last--)
			{
				if (packetFlowQuality[periods[last].From.Ticks] >= 0.8)
					break;
			}

			// Also covers the case where no value reaches 0.8: first ends at Count and last at -1.
			if (last <= first)
			{
				return null;
			}

			Periods validated = new Periods();
			int numGoodFlowPackets = 0;
			for (int i = first; i <= last; i++)
			{
				if (packetFlowQuality[periods[i].From.Ticks] >= 0.8)
				{
					numGoodFlowPackets++;
				}
				validated.Add(periods[i]);
			}

			if (numGoodFlowPackets < 3)
			{
				return null;
			}

			return validated;
		}

		#region SignalAnalysisPhase implementation

		public override double Progress
		{
			get
			{
				if (ScoredPeriods.Count == 0) return 1.0;
				return (double)next / ScoredPeriods.Count;
			}
		}

		public override Expression ScoredMarkers
		{
			get
			{
				return FullTypes.Breathing.CheyneStokes;
			}
		}
		public override void Finalizing()
		{
		}

		#endregion

		public override bool IsDone
		{
			get
			{
				return next >= ScoredPeriods.Count;
			}
		}


		private void CreateMarker(Period p)
		{
			if (p == null) return;
			Marker m = new Marker(p, FullTypes.Breathing.CheyneStokes, SourceStream.Source.Info.Type);
			ScoreMarker(m);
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
