using System;

namespace BraneRix.SignalProcessing.Interpolation
{
    /// <summary>Utilitie functions for interpolation calculations</summary>
    public static class InterpolationUtilities
    {
        /// <summary>
        /// Evaluates a coefficient array laid out by HermiteSpline.CreateCoefficients at x. Points
        /// outside the nodes use the first or last interval's cubic, so they are extrapolated.
        /// </summary>
        public static double SplineInterpolation(double[] c, double x)
        {
            int n = 0;
            int beg = 0;
            int en = 0;
            int i = 0;
            double t;
            //estimate interpolant type
            n = (int)Math.Round(c[2]); /* nodes number */
            beg = 3;
            // Binary search over node indices; beg moves only past nodes below x and en only to
            // nodes at or above x, ending on adjacent nodes.
            en = 3 + n - 2 + 1;
            // bitweenness searching
            while (beg != (en - 1))
            {
                i = (beg + en) / 2;
                // An x equal to an interior node picks the interval to its left, which gives the
                // same value because neighbouring pieces meet at the nodes.
                if (c[i] >= x)
                    en = i;
                else
                    beg = i;
            }
            x -= c[beg]; /* left shifting of x */
            // Nodes 0, 1, 2 and x = 1.5: beg ends at 4, x becomes 0.5 and the coefficients start
            // at 3 + 3 + 4 = 10.
            i = 3 + n + 4 * (beg - 3);
            // Horner form of c0 + c1 t + c2 t^2 + c3 t^3.
            return c[i] + x * (c[i + 1] + x * (c[i + 2] + x * (c[i + 3])));
        }

        /// <summary>
        /// Sorts a and b into incremental arrays based on the values in a.
        /// </summary>
        /// <param name="a">First array of values</param>
        /// <param name="b">Second array of values</param>
        /// <param name="izmer">number of elements in the arrays</param>
        internal static void SortArrays(ref double[] a, ref double[] b, int izmer)
        {
            int i = 0;
            int j;
            int k;
            double v;
            int indincr;
            int indnty;
            j = 0;
            k = 0;
            v = 0;
            bool incr;
            bool nty;
            incr = true;
            nty = true;
            // check order of SQA values
            i = 1;
            // Comparisons are strict: any equal neighbours clear both flags and send the data to
            // heapsort. With izmer of 0 or 1 the loop does not run and the method returns
            // unchanged.
            while (i <= izmer - 1)
            {
                incr = (incr) && (a[i] > a[i - 1]) ? true : false;
                nty = (nty) && (a[i] < a[i - 1]) ? true : false;
                i++;
            }
            if (incr)  /* increasing order */
                return;
            // The values are in decreasing order so re-sort them to increasing order.
            if (nty) /* decreasing order */
            {
                // Strictly decreasing input is reversed in place by swapping ends toward the
                // middle.
                i = 0;
                while (i <= izmer - 1)
                {
                    j = izmer - 1 - i;
                    if (j <= i)
                        break;
                    v = a[i];
                    a[i] = a[j];
                    a[j] = v;
                    v = b[i];
                    b[i] = b[j];
                    b[j] = v;
                    i++;
                }
                return;
            }
            if (izmer == 1)	/* original array is too small */
                return;
            /* Heapsort */
            i = 2; /* creating heap */
            // Heapsort with 1-based positions k and j, hence the -1 on every access. It is not
            // stable, so equal a values may end up with their b values in either order.
            do
            {
                // Builds a max-heap by sifting element i up; setting k to 1 stops once the parent
                // is not smaller.
                k = i; /* pointer to the sorted part of array */
                while (k != 1)
                {
                    j = k / 2; /* pointer to the parent */
                    if (a[j - 1] >= a[k - 1])
                        k = 1;
                    else
                    {
                        v = a[j - 1];
                        a[j - 1] = a[k - 1];
                        a[k - 1] = v;
                        v = b[j - 1];
                        b[j - 1] = b[k - 1];
                        b[k - 1] = v;
                        k = j;
                    }
                }
                i++;
            }
            while (i <= izmer);
            // Repeatedly swaps the maximum to position i and sifts the new root down over the
            // first i elements.
            i = izmer - 1;
            do
            {
                v = a[i];
                a[i] = a[0];
                a[0] = v;
                v = b[i];
                b[i] = b[0];
                b[0] = v; /* now moving the maximum to the end of array */
                k = 1;
                while (k != 0)
                {
                    //reorganization of the heap
                    j = 2 * k; /* pointer to the first child */
                    // The heap now holds i elements, so child j exists only when j <= i.
                    if (j > i) /* no children nodes in the heap */
                        k = 0;
                    else
                    {
                        // j < i means a right child exists; the larger child is taken.
                        indincr = (j < i) && (a[j] > a[j - 1]) ? 1 : 0; /* right child > left index */
                        j += indincr; /* pointer to the maximum child */
                        indnty = (a[k - 1] >= a[j - 1]) ? 1 : 0; /* *k >= *j */
                        if (indnty != 0)
                            k = 0;
                        else
                        {
                            v = a[j - 1];
                            a[j - 1] = a[k - 1];
                            a[k - 1] = v;
                            v = b[j - 1];
                            b[j - 1] = b[k - 1];
                            b[k - 1] = v;
                            k = j;
                        }
                    }
                }
                i--;
            }
            while (i >= 1);
        }

        /// <summary>
        /// Sorts a and b and c into incremental arrays based on the values in a.
        /// </summary>
        /// <param name="a">First array of values</param>
        /// <param name="b">Second array of values</param>
        /// <param name="c">Third array of values</param>
        /// <param name="izmer">number of elements in the arrays</param>
        internal static void SortArrays(ref double[] a, ref double[] b, ref double[] c, int izmer)
        {
            // Same algorithm as the two-array version, with c swapped alongside b.
            int i = 0;
            int j;
            int k;
            double v;
            int indincr;
            int indnty;
            j = 0;
            k = 0;
            v = 0.0;
            bool incr;
            bool nty;
            incr = true;
            nty = true;
            // check order of SQA values
            i = 1;
            while (i <= izmer - 1)
            {
                incr = (incr) && (a[i] > a[i - 1]) ? true : false;
                nty = (nty) && (a[i] < a[i - 1]) ? true : false;
                i++;
            }
            if (incr)  /* increasing order */
                return;
            // The values are in decreasing order so re-sort them to increasing order.
            if (nty) /* decreasing order */
            {
                i = 0;
                while (i <= izmer - 1)
                {
                    j = izmer - 1 - i;
                    if (j <= i)
                        break;
                    v = a[i];
                    a[i] = a[j];
                    a[j] = v;
                    v = b[i];
                    b[i] = b[j];
                    b[j] = v;
                    v = c[i];
                    c[i] = c[j];
                    c[j] = v;
                    i++;
                }
                return;
            }
            if (izmer == 1)	/* original array is too small */
                return;
            /* Heapsort */
            i = 2; /* creating heap */
            do
            {
                k = i; /* pointer to the sorted part of array */
                while (k != 1)
                {
                    j = k / 2; /* pointer to the parent */
                    if (a[j - 1] >= a[k - 1])
                        k = 1;
                    else
                    {
                        v = a[j - 1];
                        a[j - 1] = a[k - 1];
                        a[k - 1] = v;
                        v = b[j - 1];
                        b[j - 1] = b[k - 1];
                        b[k - 1] = v;
                        v = c[j - 1];
                        c[j - 1] = c[k - 1];
                        c[k - 1] = v;
                        k = j;
                    }
                }
                i++;
            } while (i <= izmer);
            i = izmer - 1;
            do
            {
                v = a[i];
                a[i] = a[0];
                a[0] = v;
                v = b[i];
                b[i] = b[0];
                b[0] = v; /* now moving the maximum to the end of array */
                v = c[i];
                c[i] = c[0];
                c[0] = v;
                k = 1;
                while (k != 0)
                {
                    //reorganization of the heap
                    j = 2 * k; /* pointer to the first child */
                    if (j > i) /* no children nodes in the heap */
                        k = 0;
                    else
                    {
                        indincr = (j < i) && (a[j] > a[j - 1]) ? 1 : 0; /* right child > left index */
                        j += indincr; /* pointer to the maximum child */
                        indnty = (a[k - 1] >= a[j - 1]) ? 1 : 0; /* *k >= *j */
                        if (indnty != 0)
                            k = 0;
                        else
                        {
                            v = a[j - 1];
                            a[j - 1] = a[k - 1];
                            a[k - 1] = v;
                            v = b[j - 1];
                            b[j - 1] = b[k - 1];
                            b[k - 1] = v;
                            v = c[j - 1];
                            c[j - 1] = c[k - 1];
                            c[k - 1] = v;
                            k = j;
                        }
                    }
                }
                i--;
            }
            while (i >= 1);
        }

        /// <summary>
        /// Thomas algorithm without pivoting, where row i is a[i] x(i-1) + b[i] x(i) + c[i] x(i+1)
        /// = r[i]. A zero pivot gives infinite or NaN results instead of an exception. Every array
        /// needs at least n entries.
        /// </summary>
        internal static void SolveTridiagonal(double[] a, double[] b, double[] c, double[] r, int n, ref double[] basis)
        {
            int i = 0;
            double premennaja = 0;

            // Elimination overwrites b and r, so it works on copies.
            a = (double[])a.Clone();
            b = (double[])b.Clone();
            c = (double[])c.Clone();
            r = (double[])r.Clone();

            basis = new double[n];

            // Normalize the coefs
            a[0] = 0;
            // a[0] and c[n-1] fall outside the matrix; they are cleared on the copies only.
            c[n - 1] = 0;
            for (i = 1; i <= n - 1; i++)
            {
                // Forward elimination removes the subdiagonal term of row i using row i-1.
                premennaja = a[i] / b[i - 1];
                b[i] = b[i] - premennaja * c[i - 1];
                r[i] = r[i] - premennaja * r[i - 1];
            }
            // Back substitution from the last row upward.
            basis[n - 1] = r[n - 1] / b[n - 1];
            for (i = n - 2; i >= 0; i--)
            {
                basis[i] = (r[i] - c[i] * basis[i + 1]) / b[i];
            }
        }

        /// <summary>
        /// Slope at x of the parabola through three points. x0, x1 and x2 must all differ, or the
        /// divisions give infinite or NaN results.
        /// </summary>
        internal static double QuadraticDerivative(double x, double x0, double y0, double x1, double y1, double x2, double y2)
        {
            double quadraticCoefficient = 0;
            double linearCoefficient = 0;
            x = x - x0;
            x1 = x1 - x0;
            x2 = x2 - x0;
            // The coefficients of t^2 and t, with t = x - x0; points
            // (0,0), (1,1), (2,4) give 1 and 0, so the slope at 3 is 6.
            quadraticCoefficient = (y2 - y0 - x2 / x1 * (y1 - y0)) / (x2 * x2 - x1 * x2);
            linearCoefficient = (y1 - y0 - quadraticCoefficient * (x1 * x1)) / x1;
            return 2 * quadraticCoefficient * x + linearCoefficient;
        }
    }
}
