using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    /// <summary>Class for Cubic Hermite spline functions</summary>
    public class HermiteSpline
    {
        /// <summary>
        /// Creates a Clamped Hermite spline using the x and y coordinats and the first derivatives (d)
        /// </summary>
        /// <param name="x">Array of x coordinates</param>
        /// <param name="y">Array of y coordinates</param>
        /// <param name="d">Array of derivatives</param>
        /// <returns>An array of coefficients for the cubic spline</returns>
        public static double[] CreateCoefficients(double[] x, double[] y, double[] d)
        {
            // d is not length-checked; it needs at least as many entries as x.
            if ((x.Length != y.Length) || (x.Length < 2)) return null;

            int tab = 0;
            int n = x.Length;

            int intnumber;
            double[] res;


            double t, t2, t3;
            double rightdx;

            x = (double[])x.Clone();
            y = (double[])y.Clone();
            // Copies so the in-place sort leaves the caller's arrays unchanged.
            d = (double[])d.Clone();
            InterpolationUtilities.SortArrays(ref x, ref y, ref d, x.Length); //sorting x into an increasing sequence
            // Layout: size, method tag, node count, the n nodes, then four coefficients per
            // interval; n = 3 gives 3 + 3 + 8 = 14.
            intnumber = 3 + n + (n - 1) * 4;
            res = new double[intnumber - 1 + 1];
            // SplineInterpolation reads only the node count at index 2 and what follows.
            res[0] = intnumber; //setting result array size
            res[1] = 3; //setting method
            res[2] = n; //setting nodes
            for (tab = 0; tab <= n - 1; tab++) res[3 + tab] = x[tab]; //setting nodes
            for (tab = 0; tab <= n - 2; tab++)
            {
                // Equal adjacent x give t = 0 and infinite or NaN coefficients.
                rightdx = x[tab + 1] - x[tab];
                t = rightdx;
                t2 = t * t;
                t3 = t * t2;
                res[3 + n + 4 * tab] = y[tab];
                res[3 + n + 4 * tab + 1] = d[tab];
                // The cubic in t from x[tab] matches value and slope at both ends; y going 0 to 1
                // with zero slopes over width 1 gives 3t^2 - 2t^3.
                res[3 + n + 4 * tab + 2] = (3 * (y[tab + 1] - y[tab]) - 2 * d[tab] * t - d[tab + 1] * t) / t2;
                res[3 + n + 4 * tab + 3] = (2 * (y[tab] - y[tab + 1]) + d[tab] * t + d[tab + 1] * t) / t3;
            }
            return res;
        }
    }
}
