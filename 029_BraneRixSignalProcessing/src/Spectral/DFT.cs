/*
 * Computes a forward or inverse discrete Fourier transform of any length through the IPP wrapper.
 * Each call builds its own transform spec and frees it after the transform runs. The forward path
 * treats the input as real by pairing it with an all-zero imaginary vector, and it wraps the
 * outputs in a Spectrum that records the input length.
 */
using System;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Spectral
{
	/// <summary>
	/// Discrete Fourier Transform class.
	/// </summary>
	public sealed class DFT
	{
		/// <summary>
		/// Calculates a spectrum from an input source.
		/// </summary>
		/// <param name="data">
		/// The data to process. Must be even.
		/// </param>
		/// <returns>Type Spectrum with the computed spectrum.</returns>
		public static Spectrum ForwardDirect(double[] data)
		{
			return ForwardDirect(data, false);
		}

		/// <summary>
		/// With normalize set, the forward output is divided by N. Otherwise the 1/N factor is
		/// assigned to the inverse direction, which this forward call does not apply.
		/// </summary>
		public static Spectrum ForwardDirect(double[] data, bool normalize)
		{
			DoubleVector im_in = new DoubleVector(data.Length, 0.0); // blank input
			DoubleVector re_out = new DoubleVector(data.Length);
			DoubleVector im_out = new DoubleVector(data.Length);

			IPP.DFT.IppsDFTSpec_C_64f directSpec = new IPP.DFT.IppsDFTSpec_C_64f();
			IPP.DFT.Init(data.Length, normalize ? IPP.Transform.IppsTransformFlags.DivideForwardByN : IPP.Transform.IppsTransformFlags.DivideInverseByN, IPP.Transform.IppsTransformHint.ippAlgHintNone, out directSpec);
			IPP.DFT.Forward(data, im_in, im_out, re_out, directSpec, null);
			IPP.DFT.Free(directSpec);
			Spectrum spectrum = new Spectrum(im_out, re_out, data.Length);

			return spectrum;
		}

		public static double[] InverseDirect(Spectrum spectrum)
		{
			DoubleVector output = new DoubleVector(spectrum.RealPart.Length);
			DoubleVector im_out = new DoubleVector(spectrum.RealPart.Length);
			IPP.DFT.IppsDFTSpec_C_64f inverseSpec = new IPP.DFT.IppsDFTSpec_C_64f();
			// The inverse always builds its spec with the inverse-by-N flag, whatever scaling was
			// used to produce the spectrum.
			IPP.DFT.Init(spectrum.RealPart.Length, IPP.Transform.IppsTransformFlags.DivideInverseByN, IPP.Transform.IppsTransformHint.ippAlgHintNone, out inverseSpec);
			IPP.DFT.Inverse(spectrum.RealPart, spectrum.ImagPart, im_out, output, inverseSpec, null);
			IPP.DFT.Free(inverseSpec);

			return im_out;
		}
	}
}
