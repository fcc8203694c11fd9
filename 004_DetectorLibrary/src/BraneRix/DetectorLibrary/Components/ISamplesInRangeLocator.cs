/*
 * Declares a consumer of sample blocks between start and stop indices that raises found ranges.
 */
using System;
namespace BraneRix.DetectorLibrary.Components {
	public interface ISamplesInRangeLocator {
		event EventHandler<SamplesInRangeEventArgs> SamplesInRangeFound;
		void Finalize(int stopIndex);
		void Initialize(int startIndex);
		void Process(double[] samples);
	}
}
