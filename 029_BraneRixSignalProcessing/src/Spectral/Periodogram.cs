/*
 * Estimates a power spectrum by Welch's method. The input is cut into overlapping fixed-length
 * segments, each segment is windowed and passed through one reused FFT instance, and the segment
 * power spectra are summed. The sum is then divided by the window's power scaling factor and the
 * segment count. PowerbandInfo describes a frequency band by its low and high edges. It integrates
 * a power or magnitude array over the bins the band covers, either as an absolute value times its
 * scale factor or as a share of the array's total.
 */
using System;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	/// <summary>
	/// Calculates the periodogram of a sequence. A spectrum is like a periodogram expressed 
	/// in differential terms, e.g. dP(f), for each frequency instead of P(f).
	/// </summary>
	public class Periodogram
	{
		WindowType _signalWindowType;
		double _overlap;
		/// <summary>
		/// _overlapSize is the step between segment starts, not the shared length: order 8 with
		/// ratio 0.5 gives _fftSize 256 and a step of 128.
		/// </summary>
		int _fftOrder, _overlapSize, _fftSize;
		FFT _fft;

		public Periodogram(int fftOrder, double overlapRatio, WindowType signalWindowType)
		{
			if (overlapRatio < 0 || overlapRatio > 0.9)
			{
				throw new ArgumentException("The overlap ratio should be in the range of 0.0-0.9");
			}

			_signalWindowType = signalWindowType; _overlap = overlapRatio; _fftOrder = fftOrder;
			_fftSize = FFT.OrderToLength(_fftOrder);
			// Math.Max keeps the step at least 1, so the segment loop always advances.
			_overlapSize = Math.Max(1, (int)(_fftSize * (1 - _overlap)));

			// An order outside 1–20 throws from the FFT constructor. Every segment handed to it is
			// exactly _fftSize long, so its length check passes.
			_fft = new FFT(fftOrder, _signalWindowType, FFT.FFTActions.ZeroFill, false);
		}

		public int FFTOrder
		{
			get { return _fftOrder; }
		}

		public double OverlapRatio
		{
			get { return _overlap; }
		}

		public int MinimumSampleSize
		{
			get
			{
				// For example, order 8 requires ceil(0.2 × 256) = 52 samples.
				return (int)Math.Ceiling(0.2 * _fftSize);
			}
		}

		public WindowType SignalWindow
		{
			get { return _signalWindowType; }
		}

		public double[] Calculate(double[] data, bool fullSpectrum)
		{
			if (data.Length < this.MinimumSampleSize)
			{
				throw new ArgumentException("Input data is too short, must be at least 20% of the fft size.");
			}

			// Welchs Method for periodogram estimation
			bool active = true;
			int pos = 0, seg = 0;
			DoubleVector pdgEst = new DoubleVector(_fftSize, 0.0);
			DoubleVector indata = new DoubleVector(data);

			while (active)
			{
				DoubleVector input;
				double scaler = 1.0;

				// The loop always ends on one zero-padded tail segment. With 600 samples, size 256
				// and step 128, the segments start at 0, 128 and 256 and are full; the segment at
				// 384 holds 216 real samples.
				if (pos + _fftSize > data.Length)
				{
					// pad with zeros
					input = new DoubleVector(_fftSize, 0.0);
					indata.SubVector(pos, data.Length).CopyTo(input, 0);
					// The tail's power is weighted by its share of real samples, 216 / 256 =
					// 0.84375 in that example, but it still counts as a whole segment in seg.
					scaler = (double)(data.Length - pos) / _fftSize;
					active = false;
				}
				else
				{
					input = indata.SubVector(pos, pos + _fftSize);
				}

				input = (DoubleVector)Windowing.SignalWindow.ApplyWindow(input, _signalWindowType);
				Spectrum spectrum = _fft.Forward(input);

				if (scaler != 1.0)
				{
					pdgEst += new DoubleVector(spectrum.Power) * scaler;
				}
				else
				{
					pdgEst += spectrum.Power;
				}

				pos += _overlapSize;
				seg++;
			}

			double scaling = Windowing.SignalWindow.GetPowerScalingFactor(_signalWindowType);

			pdgEst /= scaling * seg;

			if (fullSpectrum)
			{
				return pdgEst;
			}
			else
			{
				// The half spectrum keeps bins 0 to _fftSize/2 − 1, so the Nyquist bin is dropped.
				return pdgEst.SubVector(0, _fftSize / 2);
			}
		}
	}

	/// <summary>
	/// The setters enforce Low ≥ 0, High &gt; 0 and ScaleFactor &gt; 0. Low &lt; High is not
	/// checked here; CalculatePowerband returns NaN when the edges end up inverted.
	/// </summary>
	public class PowerbandInfo
	{
		string _name = string.Empty;
		double _low;
		double _high = 1.0;
		double _scaleFactor = 1.0;
		bool _relative;

		public double Low
		{
			get { return _low; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentException("Low value must be greater or equal than zero.");
				}
				_low = value;
			}
		}

		public override string ToString()
		{
			return string.Format(Resources.Strings.HzRAnge, this.Name, this.Low, this.High);
		}

		public double High
		{
			get { return _high; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("High value must be greater than zero.");
				}
				_high = value;
			}
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public double ScaleFactor
		{
			get { return _scaleFactor; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("Scaling factor must be greater than zero.");
				}
				_scaleFactor = value;
			}
		}

		public bool Relative
		{
			get { return _relative; }
			set { _relative = value; }
		}

		/// <summary>
		/// returns the scaled low frequency as value between [0,1] 
		/// </summary>
		/// <param name="bandwidth"></param>
		/// <returns></returns>
		public double GetLowScaling(double bandwidth)
		{
			// The ratio is clamped above at 1 but not below, so a bandwidth of zero or less gives
			// no useful fraction.
			return Math.Min(_low / bandwidth, 1.0);
		}

		/// <summary>
		/// returns the scaled high frequency as value between [0,1]
		/// </summary>
		/// <param name="bandwidth"></param>
		/// <returns></returns>
		public double HighScaling(double bandwidth)
		{
			return Math.Min(_high / bandwidth, 1.0);
		}

		/// <summary>
		/// Maps the band edges to fractional bin positions and sums the whole bins between them. It
		/// then adds the covered share of each partly covered edge bin. For a full spectrum only
		/// the first length/2 + 1 bins, from DC to Nyquist, span the bandwidth.
		/// </summary>
		public static double CalculatePowerband(double[] magnitude, PowerbandInfo powerbandInfo, double bandwidth, bool fullSpectrum = true)
		{
			int size = (magnitude.Length / 2) + 1;

			if (!fullSpectrum)
			{
				size = magnitude.Length;
			}

			// Worked case: length 256 full, so size is 129. With bandwidth 100 and a band of
			// 10–20, low = 12.9 and high = 25.8.
			double low = (Math.Min(powerbandInfo.Low, bandwidth) / bandwidth) * size;
			double high = (Math.Min(powerbandInfo.High, bandwidth) / bandwidth) * size;

			if (high <= low)
			{
				return double.NaN;
			}

			// In that case lft = 0.1 of bin 12 and rft = 0.8 of bin 25, and bins 13 to 24 are
			// added whole.
			double lft = Math.Ceiling(low) - low;
			double rft = high - Math.Floor(high);

			int lowIndex = (int)Math.Ceiling(low);
			int highIndex = (int)Math.Floor(high);

			double powerband = 0;

			if (highIndex > lowIndex)
			{
				for (int i = lowIndex; i < highIndex; i++)
				{
					powerband += magnitude[i];
				}

				if (lowIndex > 0)
				{
					powerband += lft * magnitude[lowIndex - 1];
				}

				if (highIndex < magnitude.Length / 2)
				{
					powerband += rft * magnitude[highIndex];
				}
			}
			else
			{
				// When both edges fall inside one bin, for example 12.3 to 12.7, that bin
				// contributes its value times the covered width, here 0.4.
				powerband = magnitude[highIndex] * (high - low);
			}

			// A relative band is its share of the whole array's sum. It is doubled because a full
			// spectrum holds both mirrored halves.
			if (powerbandInfo.Relative)
			{
				powerband /= Maths.Sum(magnitude);
				return powerband * 2.0;
			}

			return powerband * powerbandInfo.ScaleFactor;
		}

		/// <summary>
		/// This variant floors both edges and adds only whole bins, with no partial edge shares. A
		/// band lying within a single bin therefore sums to zero.
		/// </summary>
		public static double CalculatePowerband2(double[] magnitude, PowerbandInfo powerbandInfo, double bandwidth, bool fullSpectrum = true)
		{
			int size = (magnitude.Length / 2) + 1;

			if (!fullSpectrum)
			{
				size = magnitude.Length;
			}

			double low = (Math.Min(powerbandInfo.Low, bandwidth) / bandwidth) * size;
			double high = (Math.Min(powerbandInfo.High, bandwidth) / bandwidth) * size;

			if (high <= low)
			{
				return double.NaN;
			}

			int lowIndex = (int)Math.Floor(low);
			int highIndex = (int)Math.Floor(high);

			double powerband = 0;

			if (highIndex > lowIndex)
			{
				for (int i = lowIndex; i < highIndex; i++)
				{
					powerband += magnitude[i];
				}
			}

			if (powerbandInfo.Relative)
			{
				powerband /= Maths.Sum(magnitude);
				if (!fullSpectrum)
				{
					return powerband;
				}
				else
				{
					return powerband * 2.0;
				}
			}

			// The absolute result is a per-bin average: in the 12.9–25.8 case, bins 12 to 24 are
			// summed and the sum is divided by 12.9.
			return powerband * powerbandInfo.ScaleFactor / (high - low);
		}
	}
}
