using static SignalProcessingIpp.DFT;
using static SignalProcessingIpp.FFT;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Calculates the desired specturm of a signal given the DFT specifications
   /// </summary>
   public sealed class DFT
   {
      public DFT()
      {

      }

      /// <summary>
      /// As ForwardDirect(data, normalize), its magnitude divided by the window's scaling factor.
      /// </summary>
      public static Spectrum ForwardDirect(double[] data, bool normalize, double windowScaling)
      {
         Spectrum s = ForwardDirect(data, normalize);
         return new Spectrum(System.Array.ConvertAll(s.RealPart, v => v / windowScaling), System.Array.ConvertAll(s.ImagPart, v => v / windowScaling), s.InputSize);
      }

      /// <summary>
      /// Normalizing selects the scaled transform flag; otherwise the transform is unscaled.
      /// </summary>
      public static Spectrum ForwardDirect(double[] data, bool normalize)
      {
         IppsTransfromFlag flag = normalize ? IppsTransfromFlag.IppsTransformScaled : IppsTransfromFlag.None;

         return ForwardDirect(data, flag);
      }

      /// <summary>
      /// Calculate the spectrum of some signal in polygonal form.
      /// </summary>
      /// <param name="realData">The data to determine the spectrum of</param>
      /// <param name="flag">The transform flag.</param>
      /// <returns>The spectrum of the signal</returns>
      public static Spectrum ForwardDirect(double[] realData, IppsTransfromFlag flag)
      {
         // The real input gets an all-zero imaginary part, because the complex DFT needs both
         // parts.
         var imagData = new DoubleVector(realData.Length, 0);
         var realResult = new DoubleVector(realData.Length);
         var imagResult = new DoubleVector(realData.Length);

         IppsDFTSpec_C_64f spec = null;
         byte[] initBuffer = null;

         try
         {
            // The DFT length equals the input length, with no padding to a power of two.
            Init(realData.Length, flag, IppsTransformHint.None, ref spec, ref initBuffer);
            Forward(realData, imagData, realResult, imagResult, spec, initBuffer);
         }
         finally
         {
            // The spec is freed even when Init or Forward throws.
            Free(spec);
         }

         // The spectrum records the input length, with the bandwidth left at its default of 1.
         return new Spectrum(realResult, imagResult, realData.Length);
      }
   }
}
