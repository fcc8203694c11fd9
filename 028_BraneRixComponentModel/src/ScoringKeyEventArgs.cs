/*
 * Event data carrying one ScoringKey, fixed at construction and exposed read-only.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class ScoringKeyEventArgs : EventArgs
	{
		private ScoringKey _key;

		public ScoringKey Key
		{
			get
			{
				return this._key;
			}
		}

		public ScoringKeyEventArgs(ScoringKey key)
		{
			this._key = key;
		}
	}
}
