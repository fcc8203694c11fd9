using System;
using System.Linq;

namespace BraneRix.SignalProcessing.Windowing
{
	/// <summary>
	/// Supported window types
	/// </summary>
	public enum WindowType
	{
		Bartlett,
		Blackman,
		Hamming,
		Hanning,
		Rectangular,
		Kaiser,
		Welch,
		Cosine,
		Flattop, Gaussian,
		Rectangle = Rectangular, None = Rectangular, Barlett = Bartlett, Triangle = Bartlett, Hann = Hanning, HammingWindow = Hamming, Triangular = Bartlett, FlatTop = Flattop,
		BlackmanHarris = Gaussian + 1,
		RECTANGULAR = Rectangular, HANNING = Hanning, HAMMING = Hamming, FLATTOP = Flattop, BLACKMAN_HARRIS = BlackmanHarris
	}

	/// <summary>
	/// 
	/// This class provides the actions performed with any type of window functions.
	/// Windowing a finite length signals will minimize the side lobe leakage.
	/// 
	/// This class supports and uses the integrated library IPP.
	/// The derived classes from Signals can call any of the windows.
	/// 
	/// </summary>
	public class SignalWindow
	{
		public SignalWindow()
		{

		}

		/// <summary>
		/// Returns a windoes data array.
		/// </summary>
		/// <param name="data">input signal data</param>
		/// <param name="type">window type</param>
		/// <returns>a windowed data block</returns>
		/// <remarks>
		/// in case if the data pointer do not have any sample ,this will send 
		/// same data as output.
		/// </remarks>
		public static double[] ApplyWindow(double[] data, WindowType type)
		{
			double[] windowdata = null;
			// An empty input is returned as the same instance, not a copy.
			if (data.Length == 0)
			{
				return data;
			}
			switch (type)
			{
				case WindowType.Rectangular:
					// The rectangular window leaves values unchanged, but still returns a copy so
					// callers never alias the input.
					windowdata = (double[])data.Clone();
					break;

				case WindowType.Hanning:
					windowdata = SignalProcessingIpp.Window.Hanning(data);
					break;

				case WindowType.Hamming:
					windowdata = SignalProcessingIpp.Window.Hamming(data);
					break;

				case WindowType.Bartlett:
					windowdata = SignalProcessingIpp.Window.Bartlett(data);
					break;

				case WindowType.Blackman:
					windowdata = SignalProcessingIpp.Window.Blackman(data);
					break;


				case WindowType.Kaiser:
					windowdata = SignalProcessingIpp.Window.Kaiser(data);
					break;

				case WindowType.Welch:
					// w(n) = 1 - ((n - c) / c)^2 with c = (N - 1) / 2: 1 at the middle, 0 at both ends.
					double c = (data.Length - 1) / 2.0;
					windowdata = new double[data.Length];
					for (int n = 0; n < data.Length; n++)
						windowdata[n] = data[n] * (c == 0 ? 1 : 1 - Math.Pow((n - c) / c, 2));
					break;

				case WindowType.Cosine:
					// w(n) = sin(pi n / (N - 1)): 1 at the middle, 0 at both ends.
					windowdata = new double[data.Length];
					for (int n = 0; n < data.Length; n++)
						windowdata[n] = data[n] * (data.Length == 1 ? 1 : Math.Sin(Math.PI * n / (data.Length - 1)));
					break;

				case WindowType.BlackmanHarris:
					// 4-term Blackman-Harris: 0.35875 - 0.48829 cos x + 0.14128 cos 2x - 0.01168 cos 3x, x = 2 pi n / (N - 1).
					windowdata = new double[data.Length];
					for (int n = 0; n < data.Length; n++)
					{
						double x = data.Length == 1 ? 0 : 2 * Math.PI * n / (data.Length - 1);
						windowdata[n] = data[n] * (0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x));
					}
					break;

				case WindowType.Flattop:
				case WindowType.Gaussian:
					// Flat top: the 5-term sum of cosines; Gaussian: exp(-((n - c) / (0.4 c))^2 / 2), c = (N - 1) / 2.
					windowdata = new double[data.Length];
					for (int n = 0; n < data.Length; n++)
					{
						double x = data.Length == 1 ? 0 : 2 * Math.PI * n / (data.Length - 1), h = (data.Length - 1) / 2.0;
						windowdata[n] = data[n] * (type == WindowType.Flattop
							? 0.21557895 - 0.41663158 * Math.Cos(x) + 0.277263158 * Math.Cos(2 * x) - 0.083578947 * Math.Cos(3 * x) + 0.006947368 * Math.Cos(4 * x)
							: (h == 0 ? 1 : Math.Exp(-0.5 * Math.Pow((n - h) / (0.4 * h), 2))));
					}
					break;
			}
			// A type with no matching case leaves this null.
			return windowdata;
		}

		/// <summary>
		/// Gets a scaling factor for a given window type.
		/// </summary>
		/// <param name="type">window type</param>
		/// <returns></returns>
		/// <remarks>
		/// If the transform uses a window W(n) then the mean value of that window is used to scale
		/// the magnitude values. The window mean value are given for a few common windows.
		/// </remarks>
		public static double GetScalingFactor(WindowType type)
		{
			// The rectangular window and any unlisted type keep a factor of 1, meaning no scaling.
			double scaling_factor = 1;

			switch (type)
			{
				case WindowType.Bartlett:
					scaling_factor = 0.5;
					break;
				case WindowType.Blackman:
					scaling_factor = 0.42;
					break;
				case WindowType.BlackmanHarris:
					scaling_factor = 0.35875;
					break;
				case WindowType.Hamming:
					// These factors are the mean value of each window, applied when scaling
					// magnitude values.
					scaling_factor = 0.544;
					break;
				case WindowType.Hanning:
					scaling_factor = 0.5;
					break;
				case WindowType.Kaiser:
					scaling_factor = 0.5;
					break;
				case WindowType.Welch:
					scaling_factor = 2.0 / 3;
					break;
				case WindowType.Cosine:
					scaling_factor = 2 / Math.PI;
					break;
			}

			return scaling_factor;
		}

		/// <summary>
		/// Gets the power scalig factor for a given window type.
		/// </summary>
		/// <param name="type">window type</param>
		/// <returns>power scaling factor</returns>
		/// <remarks>
		/// If the transform uses a window W(n) then the mean value of that window is used to scale
		/// the magnitude values. The window mean value are given for a few common windows.
		/// The power scaling factor is simply the square of that window mean.
		/// </remarks>
		public static double GetPowerScalingFactor(WindowType type)
		{
			double scalingFactor = GetScalingFactor(type);
			// Power scales with the square of the amplitude factor, e.g. Hanning 0.5 gives 0.25.
			scalingFactor = Math.Pow(scalingFactor, 2);
			return scalingFactor;
		}
	}
}
