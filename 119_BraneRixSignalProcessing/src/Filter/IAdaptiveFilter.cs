namespace BraneRix.SignalProcessing.Filter
{
	/// <summary>
	/// Adaptive filter that removes a reference disturbance from a measured signal by adjusting its
	/// taps.
	/// </summary>
	public interface IAdaptiveFilter
	{
		/// <summary>
		/// Processes a couple of perturbed signal and perturbance signal, and returns the filtered signal.
		/// </summary>
		/// <param name="perturbedSignal"></param>
		/// <param name="perturbanceSignal"></param>
		/// <returns></returns>
		double[] Process(double[] perturbedSignal, double[] perturbanceSignal);

		/// <summary>
		/// Reset taps but keep delay line.
		/// </summary>
		void Reset();

		/// <summary>
		/// Size of filter.
		/// </summary>
		int Size { get; }

		/// <summary>
		/// Step size of convergance.
		/// </summary>
		double StepSize { get; }

		/// <summary>
		/// The tap values.
		/// </summary>
		double[] Taps { get; }

		/// <summary>
		/// Resets the delay line as described by the Reset() method.
		/// </summary>
		void ResetDelayLine();
	}
}
