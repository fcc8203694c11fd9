/*
 * Builds second-order notch filters. Read as polynomials in z^-1, the zeros lie on the unit circle
 * at angle ±wc and the poles lie at the same angle with the given radius. The Hz overload converts
 * to a fraction of half the sampling rate and calls the range-checked overload.
 */
using System;

namespace BraneRix.SignalProcessing.Filter.Designer {
	public class NotchFilterDesigner {
		public static IFilter CreateNotchFilter(double samplingRate, double cutoffFrequency, double	radius) {
			// For example, 50 Hz at 1000 Hz sampling gives 0.1, where 1.0 would mean half the
			// sampling rate.
			double discreteCutoffFrequency = 2.0 * cutoffFrequency / samplingRate;
			return CreateNotchFilter(discreteCutoffFrequency, radius);
		}

		public static IFilter CreateNotchFilter(double cutoffFrequency, double radius) {
			if(cutoffFrequency < 0.001 || cutoffFrequency > 0.999) {
				throw(new ArgumentException("Cutoff frequency should be >= 0.001 and <= 0.999"));
			}
			if(radius < 0.5 || radius >= 1.0) {
				throw(new ArgumentException("Radius should be >= 0.5 and < 1.0"));
			}

			double[] zTransferNumerator = new double[3];
			double[] zTransferDenominator = new double[3];

			double wc = cutoffFrequency * Math.PI;
			double r2 = Math.Pow(radius, 2);
		
			zTransferNumerator[0] = radius;
			zTransferNumerator[1] = -2.0 * radius * Math.Cos(wc);
			zTransferNumerator[2] = radius;

			zTransferDenominator[0] = 1.0;
			zTransferDenominator[1] = -2.0 * radius * Math.Cos(wc);
			zTransferDenominator[2] = r2;

			return new IIRFilter(zTransferNumerator, zTransferDenominator);
		}

		public static double[] CreateNotchFilterCoefs(double samplingRate, double cutoffFrequency, double radius) {
			// Six values: the three numerator terms, each twice the value CreateNotchFilter uses,
			// then the three denominator terms. No range checks run here.
			double[] filterCoefs = new double[6];

			double wc = (2.0 * cutoffFrequency / samplingRate) * Math.PI;
			double r2 = Math.Pow(radius, 2);

			filterCoefs[0] = 2.0 * radius;
			filterCoefs[1] = -4.0 * radius * Math.Cos(wc);
			filterCoefs[2] = 2.0 * radius;
			filterCoefs[3] = 1.0;
			filterCoefs[4] = -2.0 * radius * Math.Cos(wc);
			filterCoefs[5] = r2;
			return filterCoefs;
		}
	}
}
