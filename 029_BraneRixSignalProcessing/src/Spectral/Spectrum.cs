/*
 * Holds the real and imaginary parts of a transform by reference, without copying them. It also
 * holds an optional bandwidth (default 1.0) and the original input length (default 0). Magnitude,
 * phase and power are recomputed from the two arrays on every access.
 */
namespace BraneRix.SignalProcessing.Spectral
{
	public class Spectrum
	{
		double[] _realPart;
		double[] _imagPart;

		int _inputSize;

		public Spectrum(double[] realPart, double[] imagPart)
		{
			_realPart = realPart;
			_imagPart = imagPart;
		}

		double _bandwidth = 1.0;

		public Spectrum(double[] realPart, double[] imagPart, double bandwidth) : this(realPart, imagPart)
		{
			_bandwidth = bandwidth;
		}

		/// <summary>
		/// InputSize stays 0 unless set here. The FFT inverse trims its output to InputSize only
		/// when that value is positive and differs from the transform length.
		/// </summary>
		public Spectrum(double[] realPart, double[] imagPart, int inputSize) : this(realPart, imagPart)
		{
			_inputSize = inputSize;
		}

		public Spectrum(double[] realPart, double[] imagPart, double bandwidth, int inputSize) : this(realPart, imagPart)
		{
			_bandwidth = bandwidth;
			_inputSize = inputSize;
		}

		public double Bandwidth
		{
			get { return _bandwidth; }
		}

		public int InputSize
		{
			get { return _inputSize; }
		}

		public double Tick
		{
			// The bin spacing spreads twice the bandwidth over all bins: a bandwidth of 500 over
			// 1024 bins gives about 0.977 per bin.
			get { return (2.0 * Bandwidth) / _realPart.Length; }
		}

		public double[] RealPart
		{
			get { return _realPart; }
		}

		public double[] ImagPart
		{
			get { return _imagPart; }
		}

		public double[] Magnitude
		{
			get
			{
				return IPP.Conversion.Magnitude(_realPart, _imagPart);
			}
		}

		public double[] Phase
		{
			get
			{
				return IPP.Conversion.Phase(_realPart, _imagPart);
			}
		}

		public double[] Power
		{
			get
			{
				return IPP.Conversion.Power(_realPart, _imagPart);
			}
		}
	}
}
