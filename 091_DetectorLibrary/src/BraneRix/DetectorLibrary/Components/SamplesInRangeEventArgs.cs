/*
 * Event data carrying one SamplesInRange, exposed through Value as passed in.
 */
namespace BraneRix.DetectorLibrary.Components
{
	using System;

	public class SamplesInRangeEventArgs : EventArgs
	{
		private SamplesInRange value;

		public SamplesInRangeEventArgs(SamplesInRange period)
		{
			value = period;
		}

		public SamplesInRange Value => value;
	}
}
