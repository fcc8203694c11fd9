using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Calculate the average of a given powerband over the entire data captured.
   /// The method used for this calculation is called the modified Periodogram.
   /// Note that the fftsize must be 2 in power adn the overlap between 0 and 0.9.
   /// </summary>
   public class PeriodogramPowerbands : Powerbands
   {
      private Periodogram _periodogram;

      public PeriodogramPowerbands(int fftOrder, double overlap, double bandwidth, WindowType type) : base(bandwidth, type)
      {
         _periodogram = new Periodogram(fftOrder, overlap, type);
      }

		/// <summary>
		/// Get the minimum sample size for the powerband calculatation
		/// </summary>
      public override int MinimumSampleSize
      {
         get { return _periodogram.MinimumSampleSize; }
      }

      public override double[] Calculate(double[] data)
      {
         // Too-short input returns an empty array, whereas Periodogram itself would throw.
         if (data.Length < MinimumSampleSize) return new double[] {};
         
         // The full periodogram is used, so CalculatePowerband's fullSpectrum default applies.
         double[] periodogram = _periodogram.Calculate(data, true);

         // The periodogram has already divided by the window's power scaling.
         return CalculatePowerbands(periodogram, 1.0);
      }
   }
}
