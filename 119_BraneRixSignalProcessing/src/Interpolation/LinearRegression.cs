using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    public static class LinearRegression
    {
        /// <summary>
        /// Calculates Linear Regression.
        /// </summary>
        /// <param name="xVals">Array of X values as doubles</param>
        /// <param name="yVals">Array of Y values as doubles</param>
        /// <param name="rsquared">output as double</param>
        /// <param name="yintercept">Y intercept as double for (y = mx + b) format</param>
        /// <param name="slope">Slope as double for (y = mx + b) format</param>
        public static void Calculate(
            double[] xVals,
            double[] yVals,
            out double rsquared,
            out double yintercept,
            out double slope)
        {
            double sumOfX = 0;
            double sumOfY = 0;
            double sumOfXSq = 0;
            double sumOfYSq = 0;
            double ssX;
            double sumCodeviates = 0;
            double sCo;
            double count;

            double x;
            double y;

            // n comes from xVals, and yVals must be at least that long. With no points every
            // result is NaN.
            count = xVals.Length;

            for (int ctr = 0; ctr < xVals.Length; ctr++)
            {
                x = xVals[ctr];
                y = yVals[ctr];
                sumCodeviates += x * y;
                sumOfX += x;
                sumOfY += y;
                sumOfXSq += x * x;
                sumOfYSq += y * y;
            }

            // x = {1,2,3}, y = {2,4,6}: ssX = 14 - 36/3 = 2 and sCo = 28 - 72/3 = 4, so slope 2
            // and intercept 4 - 2*2 = 0.
            ssX = sumOfXSq - ((sumOfX * sumOfX) / count);
            double rNumerator = (count * sumCodeviates) - (sumOfX * sumOfY);
            double rDenom = (count * sumOfXSq - (sumOfX * sumOfX))
             * (count * sumOfYSq - (sumOfY * sumOfY));
            sCo = sumCodeviates - ((sumOfX * sumOfY) / count);

            double meanX = sumOfX / count;
            double meanY = sumOfY / count;
            // r is computed from raw sums; the same data give 12 / sqrt(6 * 24) = 1. All-equal x
            // or y make rDenom zero and rsquared NaN.
            double dblR = rNumerator / Math.Sqrt(rDenom);
            rsquared = dblR * dblR;
            yintercept = meanY - ((sCo / ssX) * meanX);
            // All-equal x make ssX zero, so slope and intercept become infinite or NaN.
            slope = sCo / ssX;
        }
    }
}
