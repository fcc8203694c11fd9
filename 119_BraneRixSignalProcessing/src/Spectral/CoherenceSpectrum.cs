/*
 * Estimates magnitude-squared coherence between two equal-length signals, one value per
 * single-sided frequency bin, from Welch cross- and auto-spectra that share a Hamming window and
 * segment size.
 */
using System;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Represents a coherence analysis of two signals using Welch's method.
   /// </summary>
   public static class CoherenceSpectrum
   {
      /// <exception cref="ArgumentException"></exception>
      public static double[] Calculate(double[] data1, double[] data2, double samplingRate, int? segmentSize = null)
      {
         if (data1 == null || data2 == null)
         {
            throw new ArgumentException(
                "data1 and data2 must not be null when calculating coherence spectral analysis.");
         }
         if (data1.Length != data2.Length)
         {
            throw new ArgumentException(
                "data1 and data2 must be of same length when calculating coherence spectral analysis.");
         }
         if (data1.Length == 0 || data2.Length == 0)
         {
            throw new ArgumentException(
                "data1 and data2 must have length > 0 when calculating coherence spectral analysis.");
         }
         if (segmentSize != null && data1.Length < segmentSize)
         {
            throw new ArgumentException(
                "data1 and data2 must have length > segmentSize when calculating coherence spectral analysis.");
         }
         // A null segmentSize stays null because the lifted comparison is false; sizes of 2 or
         // less are reset to Welch's default of length/4.5, since Welch throws for them.
         if (segmentSize <= 2)
         {
            segmentSize = null;
         }

         // All three spectra use the same window and segment size, so their arrays have equal
         // length and aligned bins.
         Complex[] csdWelch = Welch.Calculate(data1, data2, samplingRate, WindowType.Hamming, segmentSize);
         double[] psdWelchX = Welch.Calculate(data1, samplingRate, WindowType.Hamming, segmentSize);
         double[] psdWelchY = Welch.Calculate(data2, samplingRate, WindowType.Hamming, segmentSize);
         var result = new double[csdWelch.Length];

         for (int idx = 0; idx < csdWelch.Length; idx++)
         {
            // The cross-spectrum bin multiplied by its `!` form, the same pairing Welch uses for
            // its cross product.
            double csd = (!csdWelch[idx] * csdWelch[idx]).Real;

            double psd = psdWelchX[idx] * psdWelchY[idx];
            // A bin with zero auto-power in either signal yields 0 instead of a division by zero.
            if (psd == 0)
            {
               result[idx] = 0;
            }
            else
            {
               result[idx] = csd / psd;
            }
         }
         return result;
      }
   }
}
