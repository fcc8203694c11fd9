using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    /// <summary>Functions for generating the coefficients of a clamped Cubic spline</summary>
    public class CubicSpline
    {
        /// <summary>
        /// Creates a Clamped Cubic spline using the x and y coordinats specified with Parabolic boundary conditions.
        /// </summary>
        /// <param name="x">Array of x coordinates</param>
        /// <param name="y">Array of y coordinates</param>
        /// <returns>An array of coefficients for the cubic spline</returns>
        public static double[] CreateCoefficients(double[] x, double[] y)
        {
           // Parabolic ends on both sides; the two condition values are zero because Parabolical
           // never reads them.
           return CreateCoefficients(x, y, BoundaryCondition.Parabolical, 0, BoundaryCondition.Parabolical, 0);
        }

        /// <summary>
        /// Creates a Clamped Cubic spline using the x and y coordinats specified with the boundary conditions specified.
        /// </summary>
        /// <param name="x">Array of x coordinates</param>
        /// <param name="y">Array of y coordinates</param>
        /// <param name="boundltype">Left boundary condition</param>
        /// <param name="boundl">Left condition value</param>
        /// <param name="boundrtype">Right boundary condition</param>
        /// <param name="boundr">Right condition value</param>
        /// <returns>An array of coefficients for the cubic spline</returns>
        public static double[] CreateCoefficients(double[] x, double[] y, BoundaryCondition boundltype, double boundl, BoundaryCondition boundrtype, double boundr)
        {
            double[] basis = new double[0];
            int i;
            double[] secdiv;        /* second divided differences */
            double[] a, b, c, r;    /* tridiagonal matrix for solving a direct problem */

            // Returns null rather than throwing when the lengths differ or there are fewer than
            // two points.
            if ((x.Length != y.Length) || (x.Length < 2))
            {
                return null;
            }

            int n = x.Length;
            // The sort below reorders in place, so it works on copies and the caller's arrays keep
            // their order.
            x = (double[])x.Clone();
            y = (double[])y.Clone();
            // Row i of this system solves for the first derivative at node i, which is then passed
            // to the Hermite builder.
            secdiv = new double[n - 1 + 1];
            a = new double[n - 1 + 1];
            b = new double[n - 1 + 1];
            c = new double[n - 1 + 1];
            r = new double[n - 1 + 1];
            // With two points, both Parabolical rows read d0 + d1 = 2s, a singular system, so both
            // ends switch to a zero second derivative.
            if (((n == 2) & (boundltype == BoundaryCondition.Parabolical)) & (boundrtype == BoundaryCondition.Parabolical))
            {
                boundltype = BoundaryCondition.SecondDerivative;
                boundl = 0.0;
                boundrtype = BoundaryCondition.SecondDerivative;
                boundr = 0.0;
            }
            // The rows below assume increasing x; equal x values give zero divisors and infinite
            // or NaN coefficients.
            InterpolationUtilities.SortArrays(ref x, ref y, n); /* sorting x into incremental order */
            switch (boundltype)
            {
                //clamped cubic spline
                case BoundaryCondition.Parabolical:
                    a[0] = 0.0;
                    b[0] = 1.0;
                    c[0] = 1.0;
                    // Row d0 + d1 = 2s, with s the slope of the first chord.
                    r[0] = 2 * (y[1] - y[0]) / (x[1] - x[0]);
                    break;
                case BoundaryCondition.FirstDerivative:
                    a[0] = 0.0;
                    b[0] = 1.0;
                    c[0] = 0.0;
                    r[0] = boundl;
                    break;
                case BoundaryCondition.SecondDerivative:
                    a[0] = 0.0;
                    b[0] = 2.0;
                    c[0] = 1.0;
                    // Row 2 d0 + d1 = 3s - boundl h / 2, which sets the second derivative at x[0]
                    // to boundl.
                    r[0] = 3 * (y[1] - y[0]) / (x[1] - x[0]) - 0.5 * boundl * (x[1] - x[0]);
                    break;
            }
            for (i = 1; i <= n - 2; i++)
            {
                // Row i: h(i) d(i-1) + 2(h(i-1) + h(i)) d(i) + h(i-1) d(i+1) = 3(s(i-1) h(i) +
                // s(i) h(i-1)), with h and s the interval widths and slopes; this keeps the second
                // derivative continuous at node i.
                a[i] = x[i + 1] - x[i];
                b[i] = 2 * (x[i + 1] - x[i - 1]);
                c[i] = x[i] - x[i - 1];
                r[i] = 3 * (y[i] - y[i - 1]) / (x[i] - x[i - 1]) * (x[i + 1] - x[i]) + 3 * (y[i + 1] - y[i]) / (x[i + 1] - x[i]) * (x[i] - x[i - 1]);
            }
            switch (boundrtype)
            {
                //clamped cubic spline
                case BoundaryCondition.Parabolical:
                    // Mirrors the left rows, with d(n-2) weighted by a and d(n-1) by b.
                    a[n - 1] = 1;
                    b[n - 1] = 1;
                    c[n - 1] = 0;
                    r[n - 1] = 2 * (y[n - 1] - y[n - 2]) / (x[n - 1] - x[n - 2]);
                    break;
                case BoundaryCondition.FirstDerivative:
                    a[n - 1] = 0;
                    b[n - 1] = 1;
                    c[n - 1] = 0;
                    r[n - 1] = boundr;
                    break;
                case BoundaryCondition.SecondDerivative:
                    a[n - 1] = 1;
                    b[n - 1] = 2;
                    c[n - 1] = 0;
                    r[n - 1] = 3 * (y[n - 1] - y[n - 2]) / (x[n - 1] - x[n - 2]) + 0.5 * boundr * (x[n - 1] - x[n - 2]);
                    break;
            }

            // This is where the Cubic Spline is actually computed
            InterpolationUtilities.SolveTridiagonal(a, b, c, r, n, ref basis); //we got interpolation coefficients at last

            // Populate an array of spline coefficients using the hermite spline method
            double[] coeffs = HermiteSpline.CreateCoefficients(x, y, basis);

            return coeffs;
        }

        /// <summary>
        /// Parabolical ignores its condition value; the other two take a first or second derivative
        /// at that end.
        /// </summary>
        public enum BoundaryCondition
        {
            Parabolical = 0, // b(0) = b(1)
            FirstDerivative = 1, // b(0) = x;
            SecondDerivative = 2, // 2 * b(0) + b(1) = x
        }
    }    
}
