using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	/// <summary>
	/// Fast Fourier Transform object.Should not be be used for small buffer sizes.
	/// </summary>
	public sealed class FFT
	{
		[Flags]
		public enum FFTActions
		{
			None = 0,
			ZeroFill = 1,
		}

		private IPP.FFT.IppsFFTSpec_C_64f _spec = null;
		private int _fftOrder;
		private WindowType _windowType;
		private FFTActions _actions;

		public FFT(int fftOrder, WindowType windowType, FFTActions actions, bool normalize)
		{
			// Order is limited to 1-20, so the longest transform is 2^20 samples.
			if (fftOrder <= 0 || fftOrder > 20)
			{
				throw new ArgumentException("The order should be in the range of 1-20.");
			}
			_windowType = windowType; _fftOrder = fftOrder; _actions = actions;
			_spec = new IPP.FFT.IppsFFTSpec_C_64f();
			// This spec belongs to the instance and is reused by every Forward and Inverse call;
			// it is freed when the instance is finalized.
			IPP.FFT.Init(fftOrder, normalize ? IPP.Transform.IppsTransformFlags.DivideForwardByN : IPP.Transform.IppsTransformFlags.DivideInverseByN, IPP.Transform.IppsTransformHint.ippAlgHintNone, out _spec);
		}

		~FFT()
		{
			if (_spec != null && _spec.Valid)
			{
				IPP.FFT.Free(_spec);
				_spec = null;
			}
		}

		public int FFTOrder
		{
			get { return _fftOrder; }
		}

		public WindowType WindowType
		{
			get { return _windowType; }
		}

		public Spectrum Forward(double[] data)
		{
			if (NextFFTLength(data.Length) != OrderToLength(_fftOrder))
			{
				throw new ArgumentException("The data length does not match the FFT order.");
			}
			return Forward(data, _actions, _spec);
		}

		public double[] Inverse(Spectrum spectrum)
		{
			return Inverse(spectrum, _spec);
		}

		/// <summary>
		/// Calculates an FFT spectrum from data.
		/// Note that it will only do the calculation for arrays with a power of 2 length.
		/// </summary>
		/// <param name="data"></param>
		/// <returns>The spectrum of the data.</returns>
		public static Spectrum ForwardDirect(double[] data)
		{
			return Forward(data, FFTActions.None, null);
		}

		public static Spectrum ForwardDirect(double[] data, FFTActions actions)
		{
			return Forward(data, actions, null);
		}

		private static Spectrum Forward(double[] data, FFTActions actions, IPP.FFT.IppsFFTSpec_C_64f spec)
		{
			// Input whose length is not a power of two either gets zero-padded or throws,
			// depending on ZeroFill.
			DoubleVector input = (DoubleVector)ProcessDataByAction(data, actions);
			DoubleVector im_in = new DoubleVector(input.Length, 0.0); // blank input
			DoubleVector re_out = new DoubleVector(input.Length);
			DoubleVector im_out = new DoubleVector(input.Length);

			// A spec created here is freed after this single use; a spec passed in belongs to the
			// caller.
			bool initAndFree = false;
			if (spec == null)
			{
				spec = new IPP.FFT.IppsFFTSpec_C_64f();
				IPP.FFT.Init(LengthToOrder(input.Length), IPP.Transform.IppsTransformFlags.DivideInverseByN, IPP.Transform.IppsTransformHint.ippAlgHintNone, out spec);
				initAndFree = true;
			}

			IPP.FFT.Forward(input, im_in, im_out, re_out, spec, null);

			if (initAndFree)
			{
				IPP.FFT.Free(spec);
			}

			// The original data length is recorded so Inverse can cut the zero padding back off.
			Spectrum spectrum = new Spectrum(im_out, re_out, data.Length);

			return spectrum;
		}

		public static double[] InverseDirect(Spectrum spectrum)
		{
			return Inverse(spectrum, null);
		}

		private static double[] Inverse(Spectrum spectrum, IPP.FFT.IppsFFTSpec_C_64f spec)
		{
			DoubleVector output = new DoubleVector(spectrum.RealPart.Length);
			DoubleVector im_out = new DoubleVector(spectrum.RealPart.Length);

			bool initAndFree = false;
			if (spec == null)
			{
				spec = new IPP.FFT.IppsFFTSpec_C_64f();
				IPP.FFT.Init(LengthToOrder(spectrum.RealPart.Length), IPP.Transform.IppsTransformFlags.DivideInverseByN,
					 IPP.Transform.IppsTransformHint.ippAlgHintNone, out spec);
				initAndFree = true;
			}

			IPP.FFT.Inverse(spectrum.RealPart, spectrum.ImagPart, im_out, output, spec, null);

			if (initAndFree)
			{
				IPP.FFT.Free(spec);
			}

			// Check to see if the original input data was a power of 2.
			// If not, we need to adjust the output.
			if (spectrum.InputSize > 0 && spectrum.InputSize != im_out.Length)
			{
				double[] returnData = new double[spectrum.InputSize];

				for (int i = 0; i < returnData.Length; i++)
				{
					returnData[i] = im_out[i];
				}

				return returnData;
			}

			return im_out;
		}

		/// <summary>
		/// Converts the length of the data to the FFT order.
		/// </summary>
		/// <param name="size"></param>
		public static int LengthToOrder(int size)
		{
			// Rounds up, so 1000 gives 10 (1024) and 1024 gives exactly 10.
			return (int)System.Math.Ceiling(System.Math.Log(size) / System.Math.Log(2));
		}
		public static int OrderToLength(int order)
		{
			return (int)System.Math.Pow(2, order);
		}
		public static int NextFFTLength(int size)
		{
			return OrderToLength(LengthToOrder(size));
		}

		private static double[] ProcessDataByAction(double[] data, FFTActions actions)
		{
			int fftLength = NextFFTLength(data.Length);
			DoubleVector input = null;

			if (data.Length != fftLength)
			{
				if ((actions & FFTActions.ZeroFill) == FFTActions.ZeroFill)
				{
					input = new DoubleVector(fftLength, 0.0);
					data.CopyTo(input.Vector, 0);
				}
				else
				{
					// ZeroFill is required for any length that is not a power of two.
					throw new ArgumentException("Input data is shorter than the FFT order size specifies.");
				}
			}
			else
			{
				input = new DoubleVector(data);
			}

			return input.Vector;
		}
	}
}
