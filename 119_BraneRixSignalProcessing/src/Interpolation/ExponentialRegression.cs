/*
 * Fits y = a * e^(b * x) by regressing ln y linearly on x through Matrix.PseudoInverse, then
 * exponentiating the intercept to recover a.
 */
using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    public static class ExponentialRegression
    {
        /// <summary>
        /// Returns an array representing {a, b} where y = a * e^(b * x)
        /// </summary>
        public static double[] Calculate(double[] xVals, double[] yVals)
        {
            if (xVals.Length != yVals.Length || xVals.Length < 3) return null;
            Matrix M1 = new Matrix(2, xVals.Length, 1d);
            Matrix M2 = new Matrix(yVals.Length, 1);
            for (int i = 0; i < xVals.Length; i++)
            {
                // ln y is undefined for y <= 0, so that point's design column is zeroed and it
                // adds nothing to the fit.
                if (yVals[i] <= 0) { M1[0, i] = 0d; M1[1, i] = 0d; continue; }
                M1[1, i] = xVals[i];
                M2[i, 0] = Math.Log(yVals[i]);
            }
            double[] L = (!Matrix.PseudoInverse(M1) * M2).ToArray();
            // L[0] holds ln a, so exponentiating gives a; for example, 0 becomes 1.
            L[0] = Math.Exp(L[0]);
            return L;
        }
    }
}
