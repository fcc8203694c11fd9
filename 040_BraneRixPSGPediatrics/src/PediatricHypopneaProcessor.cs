/*
 * Mirrors the apnea processor for hypopneas. Runs of reference inputs at or below one minus the
 * hypopnea drop are grouped into one candidate. When the run breaks or the reference finalizes,
 * the result is checked against a breath-based minimum and a fixed maximum before HypopneaFound is
 * raised. Inputs arrive in order through the reference's events, and the candidate is the only
 * state kept between them.
 */
using System;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.PSGPediatrics
{
	public class PediatricHypopneaProcessor
	{
		public event EventHandler<XpneaEventArgs> HypopneaFound;

		readonly double HypopneaThreshold;
		private int _minNumberOfMissedBreaths;
		private TimeSpan _longestDuration;
		PositionToTimeDelegate _converter;
		XpneaCandidate _candidate;
		private readonly BreathManager _breathManager;

		public PediatricHypopneaProcessor(
		double drop,
		int minNumberOfMissedBreaths,
		TimeSpan longestDuration,
		BreathManager breathManager,
		XpneaReferenceProcessor reference,
		PositionToTimeDelegate converter)
		{
			// A drop of 0.30 gives a threshold of 0.70, so inputs keeping up to 70% of the
			// reference extend a run.
			HypopneaThreshold = 1 - drop;
			_minNumberOfMissedBreaths = minNumberOfMissedBreaths;
			_longestDuration = longestDuration;
			_breathManager = breathManager;
			reference.XpneaInputFound += OnHypopneaInputFound;
			reference.Finalized += OnReferenceFinalized;
			_converter = converter;
		}

		void OnReferenceFinalized(object sender, EventArgs e)
		{
			Flush();
		}

		void OnHypopneaInputFound(object sender, XpneaReferenceInputEventArgs e)
		{
			// A missing candidate or an input above the threshold closes the current run, and that
			// input starts the next candidate.
			if (_candidate == null || e.Input.Ratio > HypopneaThreshold)
			{
				Flush();
				_candidate = new XpneaCandidate(e.Input);
				return;
			}

			_candidate.AddContent(e.Input);
		}

		void Flush()
		{
			// Nothing is emitted without HypopneaFound subscribers or candidate content.
			if (_candidate != null && _candidate.HasContent && HypopneaFound != null)
			{
				var hypopnea = _candidate.ToXpnea(_converter);
				var breathDuration = _breathManager.BreathDurationAt(hypopnea.Display);
				// For example, 2 breaths at 2.0 s each give a 4 s minimum, and the event must also
				// not exceed the longest duration.
				var minDuration = TimeSpan.FromSeconds(breathDuration * _minNumberOfMissedBreaths);

				if (hypopnea.Period.Duration >= minDuration && hypopnea.Period.Duration <= _longestDuration)
					HypopneaFound(this, new XpneaEventArgs(hypopnea));
			}
			// Cleared whether or not the event was raised.
			_candidate = null;
		}
	}
}
