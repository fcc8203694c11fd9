/*
 * Extends the sample-block contract with a start index, an event carrying index ranges with double
 * data, and a Finalized event.
 */
using BraneRix.ComponentModel;
using System;
namespace BraneRix.DetectorLibrary.Components {
	public interface IValueRangeLocator : ISamplesProcessor {
		event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound;
		event EventHandler Finalized;
		void Finalize(int stopIndex);
		void Initialize(int startIndex);
	}
}
