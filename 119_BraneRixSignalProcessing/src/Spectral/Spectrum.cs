using System;

using SignalProcessingIpp;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Represents a type of spectrum made up of the real,imaginary, power, magnitude and phase 
   /// components. In addition this class represents the bandwidth of the analysed data and the
   /// input size of the data.
   /// </summary>
   public class Spectrum
   {
      /// <summary>
      /// Zero unless a constructor with inputSize is used.
      /// </summary>
      private readonly int _inputSize;    // original input size of data to calculate spectrum on, is readonly
      private readonly double[] _realPart;        // real part
      private readonly double[] _imagPart;        // imaginary part
      /// <summary>
      /// Defaults to 1 unless a constructor with bandwidth is used.
      /// </summary>
      private readonly double _bandwidth = 1;      // bandwidth

      /// <summary>
      /// Create a new <see cref="Spectrum"/>.
      /// </summary>
      /// <param name="realPart">The real spcetrum part.</param>
      /// <param name="imagPart">The imaginary spcetrum part.</param>
      public Spectrum(double[] realPart, double[] imagPart)
      {
         _realPart = realPart;
         _imagPart = imagPart;
      }

      /// <summary>
      /// Create a new <see cref="Spectrum"/>.
      /// </summary>
      /// <param name="complexVector">The spectrum as a complex vector.</param>
      public Spectrum(ComplexVector complexVector)
      {
         _realPart = complexVector.Real();
         _imagPart = complexVector.Imag();
      }

      public Spectrum(double[] realPart, double[] imagPart, double bandwidth)
              : this(realPart, imagPart)
      {
         _bandwidth = bandwidth;
      }

      public Spectrum(double[] realPart, double[] imagPart, int inputSize)
              : this(realPart, imagPart)
      {
         _inputSize = inputSize;
      }

      public Spectrum(double[] realPart, double[] imagPart, double bandwidth, int inputSize)
              : this(realPart, imagPart)
      {
         _bandwidth = bandwidth;
         _inputSize = inputSize;
      }

      /// <summary>
      /// Get the bandwidth (Hz) of this spectrum.
      /// </summary>
      public double Bandwidth
      {
         get{ return _bandwidth; }
      }           

      /// <summary>
      /// Get the input size of the data that this spectrum was calculated from.
      /// </summary>
      public int InputSize
      {
         get{ return _inputSize; }
      }

      /// <summary>
      /// Get the magnitude per cell of the frequency (tick).
      /// </summary>
      public double Tick
      {
         // 2*Bandwidth/length Hz per bin. For example, a bandwidth of 64 over 256 bins gives 0.5
         // Hz.
         get { return (2 * Bandwidth) / RealPart.Length; }
      }

      /// <summary>
      /// Get the real part of the spectrum. The frequency (in Hz) for each frequency
      /// bin is calculated by 
      /// <code>i&gt;=0 and i&lt;RealPart.Length f (in Hz) = i * (2 * Bandwidth) / RealPart.Length</code>
      /// </summary>
      public double[] RealPart
      {
         get{ return _realPart; }
      }

      /// <summary>
      /// Get the imaginary part of the spectrum. The frequency (in Hz) for each frequency
      /// bin is calculated by 
      /// <code>i&gt;=0 and i&lt;ImagPart.Length f (in Hz) = i * (2 * Bandwidth) / ImagPart.Length</code>
      /// </summary>
      public double[] ImagPart
      {
         get{ return _imagPart; }
      }

      /// <summary>
      /// Get the magnitude of the spectrum. The frequency (in Hz) for each frequency
      /// bin is calculated by 
      /// <code>i&gt;=0 and i&lt;Magnitude.Length f (in Hz) = i * (2 * Bandwidth) / Magnitude.Length</code>
      /// </summary>
      public double[] Magnitude
      {
         get
         {
            // Recomputed on every access, so callers should cache it in loops.
            return Conversion.Magnitude(RealPart, ImagPart);
         }
      }

      /// <summary> 
      /// Get the phase, in radians, of the spectrum.
      /// </summary>
      /// <remarks>
      /// Range of the output is between -Pi to Pi.
      /// </remarks>
      public double[] Phase
      {
         get
         {
            return Conversion.Phase(RealPart, ImagPart);
         }
      }

      /// <summary>
      /// Get the Power of the spectrum according to:
      /// <code>
      /// Magnitude*Magnitude + ((ImagPart[i]*ImagPart[i]) / RealPart.Length)
      /// </code>
      /// </summary>
      public double[] Power
      {
         get
         {
            return Conversion.Power(RealPart, ImagPart);
         }
      }
   }
}
