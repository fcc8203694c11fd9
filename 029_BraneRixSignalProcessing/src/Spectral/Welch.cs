using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	public class Welch
	{
		public Welch(WindowType window)
		{
			_signalWindow = window;
		}

		public double[] Calculate(double[] data, double samplingRate)
		{
			int segmentSize, overlapSize;

			GetSegmentSizes(data.Length, out segmentSize, out overlapSize);

			_windowScalingFactor = CalculateWindowScalingFactor(segmentSize);

			int pos = 0, count = 0;

			DoubleVector indata = new DoubleVector(data);
			DoubleVector psdEst = new DoubleVector(FFT.NextFFTLength(segmentSize), 0);

			// The strict < drops a segment that would end exactly at the data end.
			while (pos + segmentSize < data.Length)
			{
				double[] samples = SignalWindow.ApplyWindow(indata.SubVector(pos, pos + segmentSize), _signalWindow);
				double[] periodogram = CalculatePSD(samples, psdEst.Length);
				psdEst += periodogram;
				count++;
				pos += overlapSize;
			}

			// The sum is averaged over the number of segments.
			psdEst /= _windowScalingFactor * count;

			return CalculateSingleSidedSpectrum(psdEst, samplingRate);
		}

		/// <summary>
		/// Converts the periodogram to a single sided spectrum.
		/// </summary>
		/// <param name="periodogram">The periodogram to convert to single sided spectrum.</param>
		/// <param name="samplingFrequency">Sampling frequency in Hertz.</param>
		/// <returns>A single sided spectrum.</returns>
		private double[] CalculateSingleSidedSpectrum(DoubleVector periodogram, double samplingFrequency)
		{
			bool isEven = (periodogram.Length % 2 == 0);

			if (isEven)
			{
				// For even lengths the Nyquist bin is kept and halved.
				DoubleVector singleSided = periodogram.SubVector(0, (periodogram.Length / 2) + 1); // required for an even number of elements
				singleSided *= 2.0 / samplingFrequency;
				singleSided[0] = singleSided[0] / 2; // DC component must be divided by 2
				singleSided[singleSided.Length - 1] = singleSided[singleSided.Length - 1] / 2; // last bin must be divided by 2
				return singleSided;
			}
			else
			{
				DoubleVector singleSided = periodogram.SubVector(0, (periodogram.Length / 2) + 1); // required for an odd number of elements
				singleSided *= 2.0 / samplingFrequency;
				singleSided[0] = singleSided[0] / 2; // DC component must be divided by 2
				return singleSided;
			}
		}

		private double CalculateWindowScalingFactor(int segmentSize)
		{
			double[] window = SignalWindow.ApplyWindow(new DoubleVector(segmentSize, 1), _signalWindow);
			// The window sum of squares, found by windowing a vector of ones.
			return Maths.Sum(new DoubleVector(window) ^ 2);
		}

		private WindowType _signalWindow = WindowType.Hamming;
		private double _windowScalingFactor = 1.0;

		private double[] CalculatePSD(double[] samples, int spectrumSize)
		{
			Spectrum spectrum = FFT.ForwardDirect(samples, FFT.FFTActions.ZeroFill);
			return spectrum.Power;
		}

		public void GetSegmentSizes(int length, out int segmentSize, out int overlapSize)
		{
			// Segment size is length / 4.5 with 50% overlap, which gives 8 segments, e.g. 900
			// samples give 200 per segment and a step of 100.
			segmentSize = (int)(length / 4.5);
			overlapSize = segmentSize / 2;
		}
	}
}
