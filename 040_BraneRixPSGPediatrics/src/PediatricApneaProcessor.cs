/*
 * Merges consecutive reference inputs whose ratio stays at or below one minus the apnea drop into
 * one candidate. When a higher input arrives or the reference finishes, the candidate is turned
 * into an event. ApneaFound is raised only when the event's duration is at least the missed-breath
 * minimum and no longer than the longest duration.
 */
using System;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGPediatrics
{
	public class PediatricApneaProcessor
	{
		public event EventHandler<XpneaEventArgs> ApneaFound;

		readonly double Threshold;
		private int _minNumberOfMissedBreaths;
		private TimeSpan _longestDuration;
		private readonly BreathManager _breathManager;
		PositionToTimeDelegate _converter;
		XpneaCandidate _candidate;

		public PediatricApneaProcessor(
		double drop,
		int minNumberOfMissedBreaths,
		TimeSpan longestDuration,
		BreathManager breathManager,
		XpneaReferenceProcessor reference,
		PositionToTimeDelegate converter)
		{
			// A drop of 0.90 gives a threshold of 0.10, and any input with a ratio above 0.10 ends
			// the current run.
			Threshold = 1 - drop;
			_minNumberOfMissedBreaths = minNumberOfMissedBreaths;
			_longestDuration = longestDuration;
			_breathManager = breathManager;
			// The processor stays subscribed to the reference for its whole lifetime.
			reference.XpneaInputFound += OnXpneaInputFound;
			reference.Finalized += OnReferenceFinalized;
			_converter = converter;
		}

		void OnReferenceFinalized(object sender, EventArgs e)
		{
			Flush();
		}


		void OnXpneaInputFound(object sender, XpneaReferenceInputEventArgs e)
		{
			// The input that ends a run seeds the next candidate through the constructor, even
			// when its own ratio is above the threshold. Later qualifying inputs are added with
			// AddContent.
			if (_candidate == null || e.Input.Ratio > Threshold)
			{
				Flush();
				_candidate = new XpneaCandidate(e.Input);
				return;
			}

			_candidate.AddContent(e.Input);
		}


		void Flush()
		{
			// With no ApneaFound subscriber, the candidate is dropped unreported.
			if (_candidate != null && _candidate.HasContent && ApneaFound != null)
			{
				var apnea = _candidate.ToXpnea(_converter);
				var breathDuration = _breathManager.BreathDurationAt(apnea.Display);
				// The minimum scales with the local breath length, so 2 missed breaths at 1.5 s
				// each require at least 3 s.
				var minDuration = TimeSpan.FromSeconds(_minNumberOfMissedBreaths * breathDuration);

				if (apnea.Period.Duration >= minDuration && apnea.Period.Duration <= _longestDuration)
					ApneaFound(this, new XpneaEventArgs(apnea));
			}
			// The candidate is cleared in every case, so a rejected one is never reconsidered.
			_candidate = null;
		}
	}
}
