using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    /// <summary>
    /// PolynomialRegression is simply a wrapper class for a two double array pss method.
    /// </summary>
    public static class PolynomialRegression
    {
        /// <summary>
        /// Performs a PolynomialRegression calculation based on the double arrays passed in (One Order Only).
        /// </summary>
        /// <param name="xVals">Double Array of X values.</param>
        /// <param name="yVals">Double Array of Y values.</param>
        /// <param name="order">Order of correlation.</param>
        /// <returns>A double array of correlation equation coefficients.</returns>
        public static double[] Calculate(double[] xVals, double[] yVals, int order)
        {
            // There must be more points than the order so the order + 1 coefficients are fixed;
            // returns null otherwise, including for order 0.
            if (order < 1 || xVals.Length != yVals.Length || xVals.Length <= order)
                return null;
            Matrix M1 = new Matrix(order + 1, xVals.Length);
            Matrix M2 = new Matrix(yVals.Length, 1);
            for (int i = 0; i < xVals.Length; i++)
            {
                for (int j = 0; j <= order; j++)
                {
                    // Row j holds x to the power j; Math.Pow(0, 0) is 1, so row 0 is all ones even
                    // at x = 0.
                    M1[j, i] = Math.Pow(xVals[i], j);
                }
                M2[i, 0] = yVals[i];
            }
            return (!Matrix.PseudoInverse(M1) * M2).ToArray();
        }
    }
}
