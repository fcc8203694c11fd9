/*
 * Computes spectra from an AR denominator and estimates a signal's spectral median frequency from
 * its windowed FFT power.
 */
using System;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Various spectral calculations.
   /// </summary>
   public static class SpectralUtilities
   {
      public static double[] CalculateARSpectrum(double[] den, double scale, int spectrumSize, bool fullSpectrum)
      {
         int a;
         int cnt;
         // Half-spectrum bins span [0, pi), and the full spectrum spans [0, 2pi); with
         // spectrumSize 4, the half-spectrum angles are 0, pi/4, pi/2, 3pi/4.
         double delta = Math.PI / spectrumSize;
         double a1, b1, b2, b3;

         if (fullSpectrum)
         {
            delta = 2 * delta;
         }

         var x = new double[spectrumSize];

         for (a = 0; a < spectrumSize; a++)
         {
            double t0 = Math.Cos(delta * a);
            double t1 = Math.Sin(delta * a);   
            a1 = 1;
            b1 = 0;
            b2 = 0;
            b3 = 0;
            // (a1, b1) is rotated to e^{j·w·(cnt+1)}, so b2 + j·b3 is minus the sum of den times
            // these powers. The extra factor e^{jw} and the sign leave the magnitude unchanged, so
            // a leading 1 in den acts as A(e^{jw}).
            for (cnt = 0; cnt < den.Length; cnt++)
            {
               double t2 = a1;
               a1 = (a1 * t0) - (b1 * t1);
               b1 = (b1 * t0) + (t2 * t1);
               b2 -= den[cnt] * a1;
               b3 -= den[cnt] * b1;
            }
            x[a] = scale / (b2 * b2 + b3 * b3);
         }
         return x;
      }

      public static double CenterFreq(double[] data, double samplingRate)
      {
         double fs = samplingRate;
         int padLength = FFT.NextFFTLength(data.GetLength(0));
         int idx;
         DoubleVector magnitude;
         double total;
         int index;
         // Bin spacing is taken from the full padded length before it is halved; for example, 1000
         // samples pad to 1024, and at 256 Hz that gives 0.25 Hz.
         double res = fs / padLength;

         // window the data
         data = SignalWindow.ApplyWindow(data, WindowType.Hamming);

         // calculate the fft 
         magnitude = (DoubleVector)FFT.ForwardDirect(data).Power;

         padLength = padLength / 2;
         magnitude = magnitude.SubVector(0, padLength);

         double halfMagnitude = Maths.Sum(magnitude) / 2;

         // iterate to terminating condition
         total = 0;
         // If the running sum never exceeds half the total, as with all-zero power, index stays 0
         // and the result is 0 Hz.
         index = 0;
         for (idx = 0; idx < padLength; idx++)
         {
            total = total + magnitude[idx];
            // This is the first bin at which the cumulative power passes half the total, which is
            // the spectral median.
            if (total > halfMagnitude)
            {
               index = idx;
               break;
            }
         }

         // return the estimated center frequency
         return res * index;
      }
   }
}
