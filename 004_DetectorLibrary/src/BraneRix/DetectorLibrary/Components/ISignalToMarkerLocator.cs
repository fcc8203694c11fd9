/*
 * Declares a locator fed sample blocks between long start and stop indices, raising found periods
 * as index ranges.
 */
using BraneRix.ComponentModel;
using System;
namespace BraneRix.DetectorLibrary.Components {
	public interface ISignalToMarkerLocator {
		event EventHandler<EventArgs<IndexRange>> PeriodFound;
		void Initialize(long startIndex);
		void Process(double[] data);
		void Finalize(long stopIndex);
	}
}
