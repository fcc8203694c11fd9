/*
 * Turns raw samples into band powers. It clears NaNs, applies the chosen window, takes a DFT of
 * the whole input, and hands the power spectrum to the shared band integration.
 */
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	public class DFTPowerbands : Powerbands
	{
		bool _normalize;

		public DFTPowerbands(double bandwidth, WindowType type) :
			base(bandwidth, type)
		{
		}

		public DFTPowerbands(double bandwidth, WindowType type, bool normalize) :
			base(bandwidth, type)
		{
			_normalize = normalize;
		}

		public override double[] Calculate(double[] data)
		{
			// Inputs shorter than MinimumSampleSize (4 unless overridden) return an empty array
			// instead of throwing.
			if (data.Length < this.MinimumSampleSize)
			{
				return new double[0];
			}

			Maths.ReplaceNaN(data, 0);
			SignalWindow.ApplyWindow(data, _windowType);
			Spectrum spectrum = DFT.ForwardDirect(data, _normalize);
			// The window's own scaling factor is passed on, so CalculatePowerbands can divide it
			// out of each band's normalization.
			return CalculatePowerbands(spectrum.Power, SignalWindow.GetScalingFactor(_windowType));
		}
	}
}
