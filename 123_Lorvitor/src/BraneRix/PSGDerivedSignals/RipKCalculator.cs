using System;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Interpolation;

namespace BraneRix.PSGDerivedSignals
{
   /// <summary>
   /// Estimates the abdomen-to-thorax factor epoch by epoch. State carries between calls, so each
   /// result depends on the earlier epochs fed in.
   /// </summary>
   public class RipKCalculator
   {
      private double _frequency;
      private DoubleVector _rCurveAccumulation;
      private double[] _parameterBase;

      public RipKCalculator(double samplingRate)
      {
         _frequency = samplingRate;
         // There are eleven entries, one per mix weight 0, 0.1 … 1, matching _parameterBase and
         // the rows built in RCurve.
         _rCurveAccumulation = new DoubleVector(11, 0);
         _parameterBase = Maths.LinearSpace(0, 1, 11);
      }

      public double Process(
         DoubleVector abdomenSamples,
         DoubleVector thoraxSamples)
      {
         // Both inputs must have the same length; otherwise an ArgumentException is thrown.
         if (abdomenSamples.Length != thoraxSamples.Length)
            throw new ArgumentException();
         
         var abdomenWindow = SignalProcessingIpp.Window.Hamming(abdomenSamples);
         var thoraxWindow = SignalProcessingIpp.Window.Hamming(thoraxSamples);

         var rCurveOrig = RCurve(abdomenWindow, thoraxWindow, (int)Math.Round(_frequency, 0));

         // This is exponential decay: an epoch's curve counts 0.9^n after n further epochs, and a
         // steady input settles near ten times its own size.
         _rCurveAccumulation = 0.9 * _rCurveAccumulation + rCurveOrig;

         var maximum = Maths.Max(_rCurveAccumulation);
         var k = FindRipK(_parameterBase, _rCurveAccumulation);
         // Maps k in [0.1, 0.9) to a ratio of roughly 0.11 up to 9. For example, k = 0.5 gives 1.
         return k / (1 - k);
      }

      /// <summary>
      /// Finds the point on the R-curve at which the highest derivative appears.
      /// </summary>
      /// <param name="parameterBase">Parameter space.</param>
      /// <param name="rCurveAccumulation">Values of the R-curve at each point in the parameter space.</param>
      /// <returns>
      /// Parameter space value of the point in question.
      /// </returns>
      private double FindRipK(double[] parameterBase, double[] rCurveAccumulation)
      {
         var spline = CubicSpline.CreateCoefficients(parameterBase, rCurveAccumulation);
         double x = 0.1;
         // Only values above zero are taken, so if none are found, 0.1 is returned. Ties keep the
         // earliest point.
         double largestValue = 0;

         // Find the highest derivative between 0.1 and 0.9. That coefficient
         // is our k
         for (double i = 0.1; i < 0.9; i += 0.001)
         {
            var difference = InterpolationUtilities.SplineInterpolation(spline, i);
            if (difference > largestValue)
            {
               largestValue = difference;
               x = i;
            }
         }

         return x;
      }

      /// <summary>
      /// Calculates the R-curve. The R-curve tells us how related the abdomen and
      /// thorax signals are, at each individual virtual breath. Usually, the curve
      /// will rise to one in a logarithmic shape, where the curve is high in normal
      /// sections (where the thorax and abdomen are highly related) and low in
      /// apneic sections (where the thorax and abdomen are unrelated - ie. the patient
      /// may suffer an apnea, then begin gasping hard with their abdomen, but with
      /// no thoracic volume.)
      /// </summary>
      /// <param name="abdomenSamples">Sampled abdomen respiratory effort signal for this epoch.</param>
      /// <param name="thoraxSamples">Sampled thorax respiratory effort signal for this epoch.</param>
      /// <param name="breathLength">The length of a virtual breath.</param>
      /// <returns>Vector of values of the R-curve for the epoch.</returns>
      private DoubleVector RCurve(DoubleVector abdomenSamples, DoubleVector thoraxSamples, int breathLength)
      {
         var step = breathLength;
         // Windows are five breath lengths long and advance by one. For example, 300 samples with
         // a breath length of 10 give floor(250/10) = 25 windows.
         var length = (int)Math.Floor((double)(abdomenSamples.Length - breathLength * 5)/step);

         int ni;
         int i;
         int breathIndex;

         var r = new Matrix(11, length, 0);

         for(breathIndex = 0; breathIndex < length; breathIndex++) // virtual breaths
         {
            for (i = 0; i < 11; i++)
            {
               // The abdomen weight m runs 0, 0.1 … 1, while the thorax gets 1 - m.
               var m = (double)i / 10;

               var abdomen = abdomenSamples.SubVector(breathIndex*step, breathIndex*step + breathLength*5)*m;
               var thorax = thoraxSamples.SubVector(breathIndex*step, breathIndex*step + breathLength*5)*(1 - m);

               var sumOfIndividualEnergies = Maths.RMS(abdomen) + Maths.RMS(thorax);
               var combinedBreathEnergy = Maths.RMS(thorax + abdomen);

               // When both weighted windows are flat, the score is 0 rather than a division by
               // zero.
               if(sumOfIndividualEnergies == 0)
                  r[i, breathIndex] = 0;
               else
                  r[i, breathIndex] = Math.Max(0, 1 - combinedBreathEnergy/sumOfIndividualEnergies);
            }
         }

         var results = new double[11];
         for (ni = 0; ni < results.Length; ni++)
         {
            results[ni] = Maths.Sum(r.GetRow(ni));
         }
         return results;
      }
   }
}
