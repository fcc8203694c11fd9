using System;
using System.Linq;

using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Welch power spectral density method.
   /// </summary>
   public static class Welch
   {
      /// <exception cref="ArgumentException"></exception>
      public static double[] Calculate(double[] data, double samplingRate, WindowType window, int? segmentSize = null)
      {
         // A null segment size skips this check, because the comparison is false for null. The
         // exception message does not match the condition.
         if (segmentSize <= 2)
         {
            throw new ArgumentException("data2 must be of same length as data1 when calculating cross spectral analysis.");
         }
         int offset;
         DoubleVector avPsd;
         int segmentSz;
         int noAverages;
         int overlapSize;

         // The hop is half the segment, giving 50% overlap.
         overlapSize = GetOverlapSize(data.Length, segmentSize);
         segmentSz = GetSegmentSize(data.Length, segmentSize);

         double integratedWindow = intPeriodogram(segmentSz, window);

         offset = 0;
         noAverages = 0;
         var examinedData = new DoubleVector(data);
         // Each segment is FFT'd padded to the next power of two, so the average uses that length.
         avPsd = new DoubleVector(FFT.NextFFTLength(segmentSz), 0);
         // Only segments ending before the data end are used. A partial final segment is dropped.
         while (offset + segmentSz < data.Length)
         {

            var psd = psdPeriodogram(SignalWindow.ApplyWindow(examinedData.SubVector(offset, offset + segmentSz), window));
            avPsd = avPsd + new DoubleVector(psd);
            noAverages++;
            offset += overlapSize;
         }

         // Divides by the number of averaged segments.
         avPsd = avPsd / (integratedWindow * noAverages);

         return createSingleSidedPower(avPsd, samplingRate);
      }

      /// <summary>
      /// Cross spectral Calculate
      /// </summary>
      /// <exception cref="ArgumentException"></exception>
      public static Complex[] Calculate(double[] data1, double[] data2, double samplingRate, WindowType window, int? segmentSize = null)
      {
         if (segmentSize <= 2)
         {
            throw new ArgumentException("data2 must be of same length as data1 when calculating cross spectral analysis.");
         }
         if (data1.Length == 0 || data2.Length == 0)
         {
            return new Complex[0];
         }

         int noSegments = GetSegmentSize(data1.Length, segmentSize);
         int overlapSize = GetOverlapSize(data1.Length, segmentSize);

         double integratedWindow = intPeriodogram(noSegments, window);

         int offset = 0;
         int noAverages = 0;
         var examinedData1 = new DoubleVector(data1);
         var examinedData2 = new DoubleVector(data2);
         var averageCspsd = new ComplexVector(FFT.NextFFTLength(noSegments), 0);
         // Same segmentation and window as the auto-spectrum, so bins match for coherence.
         while (offset + noSegments < data1.Length)
         {
            var segment1 = SignalWindow.ApplyWindow(examinedData1.SubVector(offset, offset + noSegments), window);
            var segment2 = SignalWindow.ApplyWindow(examinedData2.SubVector(offset, offset + noSegments), window);

            var cspsd = cspsdPeriodogram(segment1, segment2);
            averageCspsd = averageCspsd + cspsd;
            noAverages++;
            offset += overlapSize;
         }

         // Uses the same noAverages divisor as the auto-spectrum, so the scale cancels in the
         // coherence ratio.
         averageCspsd = averageCspsd / (integratedWindow * noAverages);

         return createSingleSidedCsd(averageCspsd, samplingRate);
      }

      private static double[] createSingleSidedPower(DoubleVector spectrum, double samplingRate)
      {
         return createSingleSidedCsd(new ComplexVector(spectrum), samplingRate).Select(c => c.Real).ToArray();
      }

      private static Complex[] createSingleSidedCsd(ComplexVector cspsd, double samplingRate)
      {
         // For an even length this keeps bins 0..n/2-1 doubled and divided by fs, then halves the
         // first and last kept bins.
         if ((cspsd.Length & 1) == 0)
         {
            var result = cspsd.SubVector(0, cspsd.Length / 2) * (2.0 / samplingRate);
            result[0] = result[0] / 2;
            result[result.Length - 1] = result[result.Length - 1] / 2;

            return (Complex[])result;
         }

         var result2 = cspsd.SubVector(0, (cspsd.Length / 2) + 1) * (2.0 / samplingRate);
         // For an odd length this keeps bins 0..n/2, halving only DC.
         result2[0] = result2[0] / 2;

         return (Complex[])result2;
      }

      private static double intPeriodogram(int segmentSz, WindowType window)
      {
         // The sum of squared window values, U, which normalizes the window's power.
         return Maths.Sum((DoubleVector)SignalWindow.ApplyWindow((DoubleVector)(new DoubleVector(segmentSz, 1)), window) ^ 2);
      }

      private static double[] psdPeriodogram(double[] data)
      {
         Spectrum result = FFT.ForwardDirect(data);
         return result.Power;
      }

      private static ComplexVector cspsdPeriodogram(double[] xn, double[] yn)
      {
         Spectrum fftX = FFT.ForwardDirect(xn);
         Spectrum fftY = FFT.ForwardDirect(yn);

         ComplexVector XX = new ComplexVector(fftX.RealPart, fftX.ImagPart);
         ComplexVector YY = new ComplexVector(fftY.RealPart, fftY.ImagPart);
         // conj(X)*Y gives the cross-spectrum of x and y per bin.
         return !XX * YY;
      }

      /// <summary>
      /// Calculates the size of the segments N used in the averaging.
      /// </summary>
      /// <param name="length">
      /// Length of the data.
      /// </param>
      /// <param name="segmentSize">
      /// Optional length of the segments, default length/4.5.
      /// </param>
      /// <returns>
      /// Length of the segments.
      /// </returns>
      public static int GetSegmentSize(int length, int? segmentSize = null)
      {
         if (segmentSize == null)
         {
            // The default is length/4.5 truncated; for example, 1000 samples give 222.
            return (int)(length / 4.5);
         }
         return segmentSize.Value;
      }

      /// <summary>
      /// Calculates the overlap size D used in the averaging segments. D = Unspecified =N/2.
      /// </summary>
      /// <param name="length">
      /// Length of the data.
      /// </param>
      /// <param name="segmentSize">
      /// Optional length of the segments, default length/4.5.
      /// </param>
      /// <returns>
      /// Length of the overlap.
      /// </returns>
      public static int GetOverlapSize(int length, int? segmentSize = null)
      {
         int segmentSz = GetSegmentSize(length, segmentSize);
         // Overlap is half the segment, truncated: 222 gives 111.
         return (int)(segmentSz / 2);
      }
   }
}
