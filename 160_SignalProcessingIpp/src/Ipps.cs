using System;

namespace SignalProcessingIpp
{
    /// <summary>
    /// Marked Flags so an algorithm value can be combined with other option bits; ippAlgMask
    /// selects the low byte, e.g. 0x0102 &amp; 0x00FF gives 0x0002.
    /// </summary>
    [Flags]
    enum IppAlgType
    {
        ippAlgAuto = 0x0000,
        ippAlgDirect = 0x0001,
        ippAlgFFT = 0x0002,
        ippAlgMask = 0x00FF
    }
    
    /// <summary>
    /// The numeric values are passed to the native library, so they must not be renumbered.
    /// </summary>
    enum IppDataType
    {
        ippUndef = -1, /* undefined data type */

        ipp1u = 0, /* 1-bit unsigned integer */
        ipp8u = 1, /* 8-bit unsigned integer */
        ipp8uc = 2, /*  complex 8-bit unsigned integer [8u,8u] */
        ipp8s = 3, /*  8-bit signed integer */
        ipp8sc = 4, /*  complex 8-bit signed integer [8s,8s] */
        ipp16u = 5, /* 16-bit unsigned integer */
        ipp16uc = 6, /* complex 16-bit unsigned integer [16u,16u] */
        ipp16s = 7, /* 16-bit signed integer */
        ipp16sc = 8, /* complex 16-bit signed integer [16s,16s] */
        ipp32u = 9, /* 32-bit unsigned integer */
        ipp32uc = 10, /* complex 32-bit unsigned integer [32u,32u] */
        ipp32s = 11, /* 32-bit signed integer */
        ipp32sc = 12, /* complex 32-bit signed integer */
        ipp32f = 13, /* 32-bit floating point (single) */
        ipp32fc = 14, /* complex single [32f,32f] */
        ipp64u = 15, /* 64-bit unsigned integer */
        ipp64uc = 16, /* complex 64-bit unsigned integer */
        ipp64s = 17, /* 64-bit signed integer */
        ipp64sc = 18, /* complex 64-bit signed integer */
        ipp64f = 19, /* 64-bit floating point (double) */
        ipp64fc = 20 /* complex double [64f,64f] */
    }

    /// <summary>
    /// The normalization values sit in bits 8 to 15, above the algorithm byte, so both can be ORed
    /// into one int; NormalizationMask recovers them, e.g. 0x0101 &amp; 0xFF00 gives 0x0100.
    /// </summary>
    [Flags]
    enum IppsNormOp
    {
        NoNormalization = 0x000,                    // no normalization
        BiasedNormalization = 0x100,                // scaled by the number of points
        UnbiasedNormalization = 0x200,              // scaled by points number minus index of calculated element
        NormalizationMask = 0xFF00                  // mask of normalization value
    };
}
