/*
 * Wraps the native least-mean-squares adaptive FIR routines for float data. Init allocates a
 * native state from starting taps, a delay line and a delay-line index. Filter then runs blocks
 * against a reference signal, adapting the taps inside the state as it goes. GetTaps, GetDelayLine
 * and SetDealyLine read or replace that state until Free releases it. FilterDirect performs the
 * same adaptation for one sample without a state, using caller-owned taps, delay line and index.
 */
namespace BraneRix.SignalProcessing.IPP
{
    using System;
    using System.Runtime.InteropServices;

    public class FIRLMSFilter
    {
        /// <summary>
        /// None of these imports sets EntryPoint, so each binds to the export with exactly its
        /// method name. Renaming any of them breaks the binding.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSInitAlloc_32f(out IntPtr pState, float[] pTaps, int tapsLen, float[] pDlyLine, int dlyLineIndex);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSFree_32f(IntPtr pState);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSOne_Direct_32f(float src, float reference, ref float pDstVal, float[] pTapsInv, int tapsLen, float mu, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMS_32f(float[] pSrc, float[] pRef, float[] pDst, int len, float mu, IntPtr pState);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSGetTaps_32f(IntPtr pState, float[] pOutTaps);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSGetDlyLine_32f(IntPtr pState, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll")]
        private static extern ErrorHandling.StatusCodes ippsFIRLMSSetDlyLine_32f(IntPtr pState, float[] pDlyLine, int dlyLineIndex);
        /// <summary>
        /// Unlike the FIRFilter Init methods, this one null-checks the delay line as well. The
        /// index sets where in that delay line the state starts.
        /// </summary>
        public static IppsFIRLMSState_32f Init(float[] taps, float[] delayLine, int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnNull(delayLine);
            IntPtr ptr = new IntPtr();
            ErrorHandling.ThrowOnFailure(ippsFIRLMSInitAlloc_32f(out ptr, taps, taps.GetLength(0), delayLine, delayLineIndex));
            return new IppsFIRLMSState_32f { Pointer = ptr };
        }

        public static void Free(IppsFIRLMSState_32f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRLMSFree_32f(state.Pointer));
        }

        /// <summary>
        /// Adapts the caller's taps array with step size mu while filtering one sample against
        /// reference. The caller must keep taps, delayLine and the index variable between calls for
        /// adaptation to accumulate.
        /// </summary>
        public static float FilterDirect(float sample, float reference, float mu, float[] taps, float[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnNull(delayLine);
            float output = 0f;
            ErrorHandling.ThrowOnFailure(ippsFIRLMSOne_Direct_32f(sample, reference, ref output, taps, taps.GetLength(0), mu, delayLine, ref delayLineIndex));
            return output;
        }

        /// <summary>
        /// reference must hold at least samples.Length elements. The output array matches samples
        /// in length, and the taps adapted inside the state carry over to the next call.
        /// </summary>
        public static float[] Filter(float[] samples, float[] reference, float mu, IppsFIRLMSState_32f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(reference);
            float[] destination = new float[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsFIRLMS_32f(samples, reference, destination, samples.GetLength(0), mu, state.Pointer));
            return destination;
        }

        /// <summary>
        /// Copies the state's current adapted taps into the caller's array, which must already be
        /// sized to the tap count.
        /// </summary>
        public static void GetTaps(ref float[] taps, IppsFIRLMSState_32f state)
        {
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnFailure(ippsFIRLMSGetTaps_32f(state.Pointer, taps));
        }

        /// <summary>
        /// Fills both the delay line and its current index from the state, so the pair can later be
        /// restored with SetDealyLine.
        /// </summary>
        public static void GetDelayLine(ref float[] delayLine, ref int delayLineIndex, IppsFIRLMSState_32f state)
        {
            ErrorHandling.ThrowOnNull(delayLine);
            ErrorHandling.ThrowOnFailure(ippsFIRLMSGetDlyLine_32f(state.Pointer, delayLine, ref delayLineIndex));
        }

        public static void SetDealyLine(float[] delayLine, int delayLineIndex, IppsFIRLMSState_32f state)
        {
            ErrorHandling.ThrowOnNull(delayLine);
            ErrorHandling.ThrowOnFailure(ippsFIRLMSSetDlyLine_32f(state.Pointer, delayLine, delayLineIndex));
        }

        /// <summary>
        /// A struct, so copies duplicate the pointer value. Freeing through one copy leaves the
        /// others holding the same released address, and a default instance has a zero pointer, so
        /// its Valid is false.
        /// </summary>
        public struct IppsFIRLMSState_32f
        {
            private IntPtr _pointer;
            internal IntPtr Pointer
            {
                get
                {
                    return _pointer;
                }
                set
                {
                    _pointer = value;
                }
            }

            public bool Valid
            {
                get
                {
                    return (_pointer != IntPtr.Zero);
                }
            }
        }
    }
}
