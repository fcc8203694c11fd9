/*
 * Computes window functions over a double array through native routines that read the source and
 * write into a separate destination array. Each method null-checks the source with NullGuard,
 * allocates a result of the same length, and passes both arrays and that length to one import. It
 * then routes the returned status through ErrorGuard and returns the result. Blackman and Kaiser
 * also pass a fixed alpha argument.
 */
using System.Runtime.InteropServices;

namespace SignalProcessingIpp;

public enum WindowType
{
    Bartlett,
    Blackman,
    Hamming,
    Hanning,
    Rectangular,
    Kaiser
}

public static class Window
{
    [DllImport("ipps")]
    private static extern int ippsWinHamming_64f(double[] pSrc, double[] pDst, int len);

    [DllImport("ipps")]
    private static extern int ippsWinHann_64f(double[] pSrc, double[] pDst, int len);

    [DllImport("ipps")]
    private static extern int ippsWinBartlett_64f(double[] pSrc, double[] pDst, int len);

    [DllImport("ipps")]
    private static extern int ippsWinBlackman_64f(double[] pSrc, double[] pDst, int len, double alpha);

    [DllImport("ipps")]
    private static extern int ippsWinKaiser_64f(double[] pSrc, double[] pDst, int len, double alpha);

    public static double[] Hamming(double[] source)
    {
        IppErrorHandling.NullGuard(source);
        // GetLength(0) of a one-dimensional array equals its Length, so this matches the other
        // methods.
        var result = new double[source.GetLength(0)];
        IppErrorHandling.ErrorGuard(ippsWinHamming_64f(source, result, source.GetLength(0)));
        return result;
    }

    public static double[] Hanning(double[] source)
    {
        IppErrorHandling.NullGuard(source);
        var len = source.Length;
        var result = new double[len];
        IppErrorHandling.ErrorGuard(ippsWinHann_64f(source, result, len));
        return result;
    }


    public static double[] Bartlett(double[] source)
    {
        IppErrorHandling.NullGuard(source);
        var len = source.Length;
        var result = new double[len];
        IppErrorHandling.ErrorGuard(ippsWinBartlett_64f(source, result, len));
        return result;
    }

    public static double[] Blackman(double[] source)
    {
        IppErrorHandling.NullGuard(source);
        var result = new double[source.Length];
        // alpha is fixed at -0.16 for every call, and the float literal is widened to the double
        // parameter.
        IppErrorHandling.ErrorGuard(ippsWinBlackman_64f(source, result, source.GetLength(0), -0.16f));
        return result;
    }

    public static double[] Kaiser(double[] source)
    {
        IppErrorHandling.NullGuard(source);
        var len = source.Length;
        var result = new double[len];
        // Kaiser alpha is fixed at 1.0, so callers cannot set it.
        IppErrorHandling.ErrorGuard(ippsWinKaiser_64f(source, result, len, 1.0f));
        return result;
    }
}
