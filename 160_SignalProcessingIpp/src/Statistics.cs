/*
 * Computes the sum, extremes, mean, standard deviation and dot product of double data by calling
 * native routines that return a status code and write their results through out or ref parameters.
 * Each public method passes a source and an element count to one import, routes the status through
 * IppErrorHandling.ErrorGuard, then returns the written values. Except for MinMaxIndex, the array
 * methods pass the value returned by NullGuard straight on as the source. The array
 * StandardDeviation wraps its input in a span and delegates to the span overload.
 */
using System;
using System.Runtime.InteropServices;

namespace SignalProcessingIpp;

public class Statistics
{
    /// <summary>
    /// Each in double parameter passes a reference to a first element, so callers supply a span's
    /// GetPinnableReference rather than an array.
    /// </summary>
    [DllImport("ipps")]
    private static extern int ippsDotProd_64f(in double pSrc1, in double pSrc2, int len, out double pDp);

    [DllImport("ipps")]
    private static extern int ippsSum_64f(double[] pSrc, int len, out double pSum);

    [DllImport("ipps")]
    private static extern int ippsMin_64f(double[] pSrc, int len, out double pSum);

    [DllImport("ipps")]
    private static extern int ippsMax_64f(double[] pSrc, int len, out double pSum);

    /// <summary>
    /// ref arguments must be definitely assigned before the call, which is why MinMaxIndex
    /// zero-initialises all four values.
    /// </summary>
    [DllImport("ipps")]
    private static extern int ippsMinMaxIndx_64f(double[] pSrc, int len, ref double pMin, ref int pMinIndex, ref double pMax,
        ref int pMaxIndex);

    [DllImport("ipps")]
    private static extern int ippsMean_64f(double[] pSrc, int len, out double pSum);

    [DllImport("ipps")]
    private static extern int ippsStdDev_64f(in double pSrc, int len, out double pSum);

    public static double Sum(double[] source)
    {
        IppErrorHandling.ErrorGuard(ippsSum_64f(IppErrorHandling.NullGuard(source), source.Length, out double sum));
        return sum;
    }

    public static double Min(double[] source)
    {
        IppErrorHandling.ErrorGuard(ippsMin_64f(IppErrorHandling.NullGuard(source), source.Length, out double min));
        return min;
    }

    public static double Max(double[] source)
    {
        IppErrorHandling.ErrorGuard(ippsMax_64f(IppErrorHandling.NullGuard(source), source.Length, out double max));
        return max;
    }

    /// <summary>
    /// The tuple order is minimum, its index, maximum, its index.
    /// </summary>
    public static (double, int, double, int) MinMaxIndex(double[] source, int sourceLength)
    {
        double pMin = 0, pMax = 0;
        int pMinIndex = 0, pMaxIndex = 0;
        // Unlike the other wrappers, sourceLength is passed through as given; the returned
        // status goes through ErrorGuard.
        IppErrorHandling.ErrorGuard(ippsMinMaxIndx_64f(source, sourceLength, ref pMin, ref pMinIndex, ref pMax, ref pMaxIndex));
        return (pMin, pMinIndex, pMax, pMaxIndex);
    }

    public static double Mean(double[] source)
    {
        IppErrorHandling.ErrorGuard(ippsMean_64f(IppErrorHandling.NullGuard(source), source.Length, out double mean));
        return mean;
    }

    public static double StandardDeviation(double[] source)
    {
        // AsSpan covers the whole array, so the span overload receives source.Length as its count.
        return StandardDeviation(IppErrorHandling.NullGuard(source)
            .AsSpan());
    }

    public static double StandardDeviation(in Span<double> source)
    {
        IppErrorHandling.ErrorGuard(ippsStdDev_64f(source.GetPinnableReference(), source.Length, out double standardDeviation));

        return standardDeviation;
    }

    public static double DotProduct(in Span<double> source1, in Span<double> source2)
    {
        // Only source1.Length is passed as the element count, so source2 must be at least that
        // long; the returned status goes through ErrorGuard.
        if (source2.Length < source1.Length)
            throw new ArgumentException("source2 is shorter than source1.", nameof(source2));
        IppErrorHandling.ErrorGuard(ippsDotProd_64f(source1.GetPinnableReference(), source2.GetPinnableReference(), source1.Length, out var dotProduct));
        return dotProduct;
    }
}
