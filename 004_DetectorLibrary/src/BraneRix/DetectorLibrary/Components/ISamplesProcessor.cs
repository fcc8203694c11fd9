/*
 * Declares the shared contract of feeding sample blocks, then closing with a stop index.
 */
namespace BraneRix.DetectorLibrary.Components {
	public interface ISamplesProcessor {
		void Process(double[] samples);
		void Finalize(int stopIndex);
	}
}
