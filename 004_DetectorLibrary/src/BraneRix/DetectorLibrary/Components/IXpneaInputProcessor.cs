/*
 * Extends the sample-block contract with a start index, plus marker-found and Finalized events.
 */
using System;
namespace BraneRix.DetectorLibrary.Components {
	public interface IXpneaInputProcessor : ISamplesProcessor {
		event EventHandler<XpneaInputEventArgs> MarkerFound;
		event EventHandler Finalized;
		void Initialize(int startIndex);
	}
}
