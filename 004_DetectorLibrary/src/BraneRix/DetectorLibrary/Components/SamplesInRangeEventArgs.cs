/*
 * Wraps a single SamplesInRange reference, exposed as Value, as the arguments of an event.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
	public class SamplesInRangeEventArgs : EventArgs
	{
		private SamplesInRange period;

		public SamplesInRangeEventArgs(SamplesInRange period)
		{
			this.period = period;
		}

		public SamplesInRange Value
		{
			get { return this.period; }
		}
	}
}
