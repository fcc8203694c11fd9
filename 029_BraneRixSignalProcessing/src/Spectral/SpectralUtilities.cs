using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	public static class SpectralUtilities
	{
		public static double[] CalculateARSpectrum(double[] den, double scale, int spectrumSize, bool fullSpectrum)
		{
			// Evaluation points run over 0..pi, or 0..2pi when fullSpectrum is set.
			double tick = Math.PI / spectrumSize;
			if (fullSpectrum)
			{
				tick = 2 * tick;
			}

			double[] spectrum = new double[spectrumSize];

			for (int i = 0; i < spectrumSize; i++)
			{
				double cosi = Math.Cos(tick * i), sini = Math.Sin(tick * i);

				double a = 1.0, b = 0.0, t = 0.0, re = 0.0, im = 0.0;

				for (int j = 0; j < den.Length; j++)
				{
					// This rotates (a, b) by one more step, giving cos and sin of (j+1) times the
					// angle.
					t = a; a = a * cosi - b * sini; b = b * cosi + t * sini;
					re -= den[j] * a; im -= den[j] * b;
				}

				// Power is scale / |A|^2; a zero of the denominator gives infinity.
				spectrum[i] = scale / (re * re + im * im);
			}

			return spectrum;
		}


		/// <summary>
		/// Calculate the center frequency (per ISO 2954).
		/// This is the median of the spectrum (i.e. the frequency equal to the
		/// median energy level of the vibration).
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static double CenterFreq(double[] data, double samplingRate)
		{
			double fs = samplingRate;
			int N = data.GetLength(0);
			int fftN = FFT.NextFFTLength(N);
			// The bin width uses the padded FFT length, not N.
			double freqInterval = fs / fftN;

			//Hamming window
			data = SignalWindow.ApplyWindow(data, WindowType.Hamming);

			// Compute the (single sided) magnitude spectrum
			Spectrum mag = FFT.ForwardDirect(data, BraneRix.SignalProcessing.Spectral.FFT.FFTActions.ZeroFill);
			DoubleVector powers = (DoubleVector)mag.Power;

			// discard half of magnitude spectrum
			fftN /= 2;
			powers = powers.SubVector(0, fftN);

			//Total energy
			double totalEnergy = Maths.Sum(powers) / 2.0;

			//Find the 1/2 energy level
			double sum = 0;
			int indx = 0;
			for (int i = 0; i < fftN; i++)
			{
				sum += powers[i];
				if (sum > totalEnergy)
				{
					// If the sum never exceeds half, indx stays 0 and the result is 0 Hz.
					indx = i; break;
				}
			}

			//Calculate the freq for the median amplitude/half energy level
			return (freqInterval * indx);
		}

		public static double Harmonics(double[] data, out double frequency)
		{
			int N = data.GetLength(0);
			// The sampling rate is fixed at 8000, whatever the data rate is.
			int fs = 8000;
			double freqInterval = fs / (double)FFT.NextFFTLength(N);

			int RPMmin = 50;

			//min RPM we're concerned with (3000/60)
			int xX = (int)Math.Ceiling(RPMmin / freqInterval);

			//only care about freqs up to 8000/8 = 1000 Hz
			int lastBin = FFT.NextFFTLength(N) / (2 * 4);

			//Use a hamming window
			int fftN = FFT.NextFFTLength(data.GetLength(0));
			data = SignalWindow.ApplyWindow(data, WindowType.Hamming);

			// Compute the (single sided) magnitude spectrum
			Spectrum spec = FFT.ForwardDirect(data, BraneRix.SignalProcessing.Spectral.FFT.FFTActions.ZeroFill);
			DoubleVector powers = (DoubleVector)spec.Power;

			fftN /= 2;
			powers = powers.SubVector(0, fftN);
			// Powers are divided by N^2 although the bins come from the padded FFT length.
			powers /= ((double)N * (double)N);

			double maxInterval = 0;
			int maxIndx = -1;

			double runningPeak = 0;

			for (int xi = xX; xi <= lastBin; xi++)
			{
				double sum = 0;
				double peak = 0;

				//compare powers[xi] with n*powers[xi], n= [2, N/xi]
				int harmonicCount = lastBin / xi;
				int xn;

				for (int j = 1; j <= harmonicCount; j++)
				{
					xn = xi * j;
					sum = sum + powers[xn];

					// Averages over fewer than four harmonics are never taken as the peak.
					if (sum / j > peak && j >= 4)
					{
						peak = sum / j;
					}
				}

				//if this interval's max is larger than the previous, then store those details
				if (peak > maxInterval)
				{
					maxIndx = xi;
					maxInterval = peak;
				}

				// The running value divides each peak by the number of bins scanned, giving a
				// mean.
				runningPeak = runningPeak + (peak / (lastBin - xX));
			}

			//get interval of frequencies that gives the highest peak
			frequency = (maxIndx * freqInterval);

			//PowerRatio is to be "maximum peak power to the average peak power for all other intervals"
			double PowerRatio = maxInterval / runningPeak;

			return PowerRatio;
		}

		public static double PowerRatio(double[] data, double cutoff, int fs)
		{
			int N = data.GetLength(0);
			int fftN = FFT.NextFFTLength(N);
			double freqInterval = fs / (double)fftN;

			//Use a hamming window
			data = SignalWindow.ApplyWindow(data, WindowType.Hamming);

			// Compute the (single sided) magnitude spectrum
			Spectrum mag = FFT.ForwardDirect(data, BraneRix.SignalProcessing.Spectral.FFT.FFTActions.ZeroFill);
			DoubleVector powers = (DoubleVector)mag.Power;

			//discard half of magnitude spectrum
			fftN /= 2;
			powers = powers.SubVector(0, fftN);

			//index for cutoff. round number down so we don't exceed the cutoff
			int cutIndex = (int)Math.Floor(cutoff / freqInterval);

			double sumAll = 0;
			double sumLowHalf = 0;

			//don't count out of range freqs
			for (int i = 0; i < cutIndex; i++)
			{
				sumLowHalf += powers[i];
			}

			for (int j = cutIndex; j < fftN; j++)
			{
				sumAll = sumAll + powers[j];
			}

			// With no power below the cutoff this divides by zero and gives infinity or NaN.
			return (sumAll / sumLowHalf);
		}

		public static double CrestFactor(double[] dataIn)
		{
			int N = dataIn.GetLength(0);

			DoubleVector data = new DoubleVector(N);
			dataIn.CopyTo((double[])data, 0);

			//divide max by rms, exclude outliers (i.e. max is 99 percentile max)
			double rms = Maths.RMS(data);

			//get values, sort the ABS, get max
			data = Maths.Abs(data);
			data.Sort();

			//Find 99th percentile
			int index = (int)Math.Floor((N * 99.0d) / 100.0);
			double start = data[index];

			return (start / rms);
		}
	}
}
