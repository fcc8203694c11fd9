/*
 * Band powers taken from a Welch periodogram instead of a single transform. The periodogram's own
 * minimum length and window correction replace the base class defaults.
 */
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	public class PeriodogramPowerbands : Powerbands
	{
		Periodogram _periodogram;

		public PeriodogramPowerbands(int fftOrder, double overlap, double bandwidth, WindowType type) :
			base(bandwidth, type)
		{
			_periodogram = new Periodogram(fftOrder, overlap, type);
		}

		/// <summary>
		/// This is 20% of the FFT size, rounded up, instead of the base value of 4.
		/// </summary>
		public override int MinimumSampleSize
		{
			get
			{
				return _periodogram.MinimumSampleSize;
			}
		}

		public override double[] Calculate(double[] data)
		{
			if (data.Length < this.MinimumSampleSize)
			{
				return new double[0];
			}

			// use full spectrum in calculation
			double[] magnitude = _periodogram.Calculate(data, true);

			// the periodogram already factors in the scaling of the windows
			return CalculatePowerbands(magnitude, 1.0);
		}
	}
}
