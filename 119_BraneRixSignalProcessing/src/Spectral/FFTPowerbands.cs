using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Utility class for powerband measurements.
   /// </summary>
   public class FFTPowerbands : Powerbands
   {
      private bool _normalize = false;

      public FFTPowerbands(double bandwidth, WindowType type) : base(bandwidth, type)
      {
      }

      public FFTPowerbands(double bandwidth, WindowType type, bool normalize) : base(bandwidth, type)
      {
         _normalize = normalize;
      }

      /// <summary>
      /// Executes the calculation without updating the results.
      /// </summary>
      /// <returns>
      /// The powerbands of the signal in the order that they are added.
      /// </returns>
      public override double[] Calculate(double[] data)
      {
         // Too-short input gives an empty result rather than an exception.
         if (data.Length < MinimumSampleSize) return new double[0];

			// Replace NaNs with 0 to avoid calculation errors.
         Maths.ReplaceNaN((DoubleVector)data, 0);
         // Windows first and then runs the FFT padded to the next power of two; the power is
         // corrected by the window's scaling factor below.
         Spectrum spectrum = FFT.ForwardDirect(SignalWindow.ApplyWindow(data, _windowType));
         var results = CalculatePowerbands(spectrum.Power, SignalWindow.GetScalingFactor(_windowType));
			
         return results;
      }
   }
}
