using System;
using BraneRix.SignalProcessing.Windowing;
using static SignalProcessingIpp.FFT;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Represents a FFT DSP algorithm that calculates the power, magnitude, phase and 
   /// real and imaginary components of the result.
   /// </summary>
   public sealed class FFT
   {
      private readonly int _fftOrder;

      /// <summary>
      /// Initialize a new instance of the class.
      /// </summary>
      /// <param name="fftOrder">
      /// The FFT size in 2^n format, maximum 20.
      /// </param>
      /// <exception cref="ArgumentException">If the FFT order is less than or equal 0 or
      /// greater than 20</exception>
      public FFT(int fftOrder)
      {
         // Order must be 1..20, which is a length of 2 to 1,048,576. The exception message gives a
         // different range than the check enforces.
         if (fftOrder <= 0 || fftOrder > 20)
         {
            throw new ArgumentException("FFT Order must be between 0 and 12");
         }
         _fftOrder = fftOrder;
      }

      /// <summary>
      /// Calculate the FFT of the signal and return 
      /// </summary>
      /// <returns>
      /// The spectrum (fft) of the signal using the set FFT size.
      /// </returns>
      public Spectrum Forward(double[] data)
      {
         // No fixed size is passed, so the input is padded to the next power of two of its own
         // length, and the transform order is taken from that same length.
         return ForwardFixedSize(data, LengthToOrder(data.Length), null);
      }

      /// <summary>
      /// Calculate the FFT of the signal and return 
      /// </summary>
      /// <returns>
      /// The spectrum (fft) of the signal.
      /// </returns>
      public Spectrum ForwardUsingSetFftOrder(double[] data)
      {
         // Input longer than 2^order is rejected; shorter input is zero-padded up to 2^order.
         if (OrderToLength(_fftOrder) < data.Length)
            throw new ArgumentException("Signal length is greater than the preset FFT length.");
         int length = OrderToLength(_fftOrder);
         return ForwardFixedSize(data, _fftOrder, length);
      }

      /// <summary>
      /// Calculates the FFT of the signal. Note that FFT will pad the signal as
      /// required with 0. Direct means that this method bypasses the DFT definition.
      /// </summary>
      /// <param name="data">
      /// The data of which to calculate the FFT.
      /// </param>
      public static Spectrum ForwardDirect(double[] data)
      {
         // The order comes from the data length, so the FFT size is the next power of two. For
         // example, 1000 samples become 1024.
         int order = LengthToOrder(data.Length);
         return ForwardFixedSize(data, order);
      }

      private static Spectrum ForwardFixedSize(double[] data, int order, int? fixedSize = null)
      {
         double[] real, imag;
         (real,imag) = Calculate(pad(data, fixedSize), order, IppsTransfromFlag.None);
         // InputSize records the unpadded length, not the FFT length.
         return new Spectrum(real, imag, data.Length);
      }

      /// <summary>
      /// Converts the signal length to order.
      /// </summary>
      /// <param name="size">The size of signal.</param>
      /// <returns>
      /// <para> Order in 2^order.</para>
      /// </returns>
      public static int LengthToOrder(int size)
      {
         // Ceiling of log2: 1000 gives 10 and 1024 gives 10. A size of 0 gives log of 0, which is
         // negative infinity.
         return (int)Math.Ceiling(Math.Log(size)/Math.Log(2));
      }

      /// <summary>
      /// Converts order to length.
      /// </summary>
      /// <param name="order">FFT order.</param>
      /// <returns>
      /// <para>Length</para>
      /// </returns>
      public static int OrderToLength(int order)
      {
         // 2^order; an order of 20 gives 1,048,576.
         return (int)Math.Pow(2, order);
      }

      /// <summary>
      /// The largest FFT length (a power of two) that fits in size samples.
      /// </summary>
      public static int FFTLength(int size)
      {
         return size < 2 ? 1 : 1 << (int)Math.Floor(Math.Log(size, 2) + 1e-9);
      }

      /// <summary>
      /// The FFT (scaled by 1/N when normalize is set), its magnitude divided by the window's scaling factor.
      /// </summary>
      public static Spectrum ForwardDirect(double[] data, bool normalize, double windowScaling)
      {
         Spectrum s = ForwardDirect(data);
         double f = (normalize ? FFT.OrderToLength(LengthToOrder(data.Length)) : 1) * windowScaling;
         return new Spectrum(Array.ConvertAll(s.RealPart, v => v / f), Array.ConvertAll(s.ImagPart, v => v / f), s.InputSize);
      }

      /// <summary>
      /// Calculate the expected FFT magnitude of a given buffer size.
      /// </summary>
      /// <param name="size">
      /// The buffer size to use to calculate the FFT magnitude.
      /// </param>
      /// <returns>
      /// An FFT magnitude size.
      /// </returns>
      public static int NextFFTLength(int size)
      {
         return OrderToLength(LengthToOrder(size));
      }

      private static double[] pad(double[] data, int? fixedSize = null)
      {
         // the fixedSize is only needed to override the else case below.
         // the override is needed since we do not want to pad UNLESS we choose.
         // by default, it behaves like before with the fft
         if (!fixedSize.HasValue)
         {
            fixedSize = NextFFTLength(data.Length); // original behaviour
            
         }
         int length = data.Length;
         DoubleVector paddedInput;
         // Zero-pads when the target differs from the input length. A target shorter than the data
         // makes CopyTo throw.
         if (length != fixedSize)
         {
            paddedInput = new DoubleVector(fixedSize.Value, 0);
            data.CopyTo(paddedInput.Vector, 0);
         }
         else
         {
            // The input already fits the target length, so it is used unpadded.
            paddedInput = new DoubleVector(data);
         }
         return paddedInput.Vector;
      }
   }
}
