/*
 * Declares a native import that subtracts one double sequence from another element by element.
 */
using System.Runtime.InteropServices;

namespace SignalProcessingIpp;

public static class Differentiation
{
    [DllImport("ipps")]
    private static extern int ippsSub_64f(in double pSrc1, in double pSrc2, ref double pDst, int length);
}
