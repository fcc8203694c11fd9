/*
 * Event data carrying one IScoring, set once through the constructor and read-only afterward.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class ScoringOpenedEventArgs : EventArgs
	{
		private IScoring _scoring;

		public IScoring Scoring
		{
			get
			{
				return this._scoring;
			}
		}

		public ScoringOpenedEventArgs(IScoring scoring)
		{
			this._scoring = scoring;
		}
	}
}
