/*
 * Wraps the native IPP infinite-impulse-response filter routines for 32-bit float, 64-bit double
 * and 16-bit integer samples behind static methods. A caller first creates a native filter state
 * with an Init overload from taps and an initial delay line. It then passes the returned handle to
 * Filter, GetDelayLine or SetDelayLine, and finally releases it with Free. The handle types only
 * carry the native pointer while the filter history lives in the native state, so successive
 * Filter calls on one handle continue where the last one stopped. Every native status is handed to
 * ThrowOnFailure.
 */
using System;
using System.Runtime.InteropServices;
using static BraneRix.SignalProcessing.IPP.ErrorHandling;

namespace BraneRix.SignalProcessing.IPP
{
    public class IIRFilter
    {
        #region IPP Import Methods

        /// <summary>
        /// Each import returns the native StatusCodes value rather than throwing; the public
        /// wrappers below decide how that status is handled.
        /// </summary>
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRInitAlloc_32f(out IntPtr pState, Single[] pTaps, int order, Single[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRInitAlloc_64f(out IntPtr pState, Double[] pTaps, int order, Double[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRInitAlloc64f_16s(out IntPtr pState, Double[] pTaps, int order, Double[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRFree_32f(IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRFree_64f(IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRFree64f_16s(IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIROne_32f(Single src, ref Single pDstVal, IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIROne_64f(Double src, ref Double pDstVal, IntPtr pState);

        //Non In Place
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR_32f(Single[] pSrc, Single[] pDst, int len, IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR_64f(Double[] pSrc, Double[] pDst, int len, IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR64f_16s_Sfs(Int16[] pSrc, Int16[] pDst, int len, IntPtr pState, int scaleFactor);

        //In Place
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR_32f_I(Single[] pSrcDst, int len,IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR_64f_I(Double[] pSrcDst, int len, IntPtr pState);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIR64f_16s_ISfs(Int16[] pSrcDst, int len, IntPtr pState, int scaleFactor);

        //Get DelayLine
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRGetDlyLine_32f(IntPtr pState, Single[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRGetDlyLine_64f(IntPtr pState, Double[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRGetDlyLine64f_16s(IntPtr pState, Double[] pDlyLine);

        //Set DelayLine
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRSetDlyLine_32f(IntPtr pState, Single[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRSetDlyLine_64f(IntPtr pState, Double[] pDlyLine);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRSetDlyLine64f_16s(IntPtr pState, Double[] pDlyLine);

        //Calculate StateSize
        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRGetStateSize_32f(int order, ref int pBufferSize);

        [DllImport("ippspx.dll")]
        private static extern StatusCodes ippsIIRGetStateSize_64f(int order, ref int pBufferSize);

        #endregion

        #region Structures

        /// <summary>
        /// Value-type handle for a 32-bit float filter state. Copies share the same native pointer,
        /// and Free does not clear Pointer, so Valid on this or any copy stays true after release.
        /// Valid is false only for a default instance.
        /// </summary>
        public struct IppsIIRState_32f
        {
            private IntPtr _pointer;

            internal IntPtr Pointer
            {
                get { return _pointer; }
                set { _pointer = value; }
            }

            public bool Valid
            {
                // The handle is compared at its full width, so this works in both 32-bit and
                // 64-bit processes.
                get { return _pointer != IntPtr.Zero; }
            }
        }

        public struct IppsIIRState_64f
        {
            private IntPtr _pointer;

            internal IntPtr Pointer
            {
                get { return _pointer; }
                set { _pointer = value; }
            }

            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }
        /// <summary>
        /// Unlike the two state structs, this handle is a reference type, so a variable of it can
        /// be null, and reading Pointer from a null handle throws NullReferenceException before any
        /// native call.
        /// </summary>
        public class IppsIIRState64f_16s
        {
            private IntPtr _pointer;

            internal IntPtr Pointer
            {
                get { return _pointer; }
                set { _pointer = value; }
            }

            public bool Valid
            {
                get { return _pointer != IntPtr.Zero; }
            }
        }

        #endregion
       

        #region public Static Methods

        public static IppsIIRState_32f Init(Single[] taps, Single[] delayLine)
        {
            ThrowOnNull(taps);
            ThrowOnNull(delayLine);
            // The taps array is read as 2*(order+1) coefficients, so order is recovered by halving
            // the length and subtracting one: 6 taps give 6/2-1 = 2. Integer division drops an odd
            // leftover, so 7 taps also give 2. Fewer than two taps give order -1, which is passed
            // on as is. The delay line length is not checked here.
            int order = (taps.GetLength(0) / 2) - 1;
            IntPtr state;
            // The native call fills state through the out parameter, and its status goes to
            // ThrowOnFailure before the pointer is wrapped and returned.
            ThrowOnFailure(ippsIIRInitAlloc_32f(out state, taps, order, delayLine));
            return new IppsIIRState_32f { Pointer = state };
        }

        public static IppsIIRState_64f Init(Double[] taps, Double[] delayLine)
        {
            ThrowOnNull(taps);
            ThrowOnNull(delayLine);
            int order = (taps.GetLength(0) / 2) - 1;
            IntPtr state;
            ThrowOnFailure(ippsIIRInitAlloc_64f(out state, taps, order, delayLine));
            return new IppsIIRState_64f { Pointer = state };
        }

        public static IppsIIRState64f_16s Init64f16s(Double[] taps, Double[] delayLine)
        {
            ThrowOnNull(taps);
            ThrowOnNull(delayLine);
            int order = (taps.GetLength(0) / 2) - 1;
            IntPtr state;
            ThrowOnFailure(ippsIIRInitAlloc64f_16s(out state, taps, order, delayLine));
            return new IppsIIRState64f_16s { Pointer = state };
        }

        /// <summary>
        /// Releases the native state, but the handle keeps its old pointer, so it must not be
        /// passed to Filter or Free again afterwards.
        /// </summary>
        public static void Free(IppsIIRState_32f state)
        {
            ThrowOnFailure(ippsIIRFree_32f(state.Pointer));
        }

        public static void Free(IppsIIRState_64f state)
        {
            ThrowOnFailure(ippsIIRFree_64f(state.Pointer));
        }

        public static void Free(IppsIIRState64f_16s state)
        {
            ThrowOnFailure(ippsIIRFree64f_16s(state.Pointer));
        }

        /// <summary>
        /// Filters one sample and advances the native state by one step, so consecutive calls on
        /// one handle form one continuous stream, and they can be mixed with the array overloads.
        /// </summary>
        public static Single Filter(Single sample, IppsIIRState_32f state)
        {
            // The variable is initialised only because C# requires definite assignment for ref;
            // the native routine writes the output here.
            Single result = 0;
            ThrowOnFailure(ippsIIROne_32f(sample, ref result, state.Pointer));
            return result;
        }

        public static Double Filter(Double sample, IppsIIRState_64f state)
        {
            Double result = 0;
            ThrowOnFailure(ippsIIROne_64f(sample, ref result, state.Pointer));
            return result;
        }

        public static Single[] Filter(Single[] samples, IppsIIRState_32f state)
        {
            ThrowOnNull(samples);
            // A fresh output buffer of the same length is allocated, leaving samples unchanged;
            // the native call runs even when samples is empty.
            Single[] result = new Single[samples.GetLength(0)];

            ThrowOnFailure(ippsIIR_32f(samples, result, samples.GetLength(0), state.Pointer));

            return result;
        }

        public static Double[] Filter(Double[] samples, IppsIIRState_64f state)
        {
            ThrowOnNull(samples);
            Double[] result = new Double[samples.GetLength(0)];
            // An empty input skips the native call and returns an empty array, so no status is
            // checked for zero length.
            if (samples.Length > 0)
            {
                ThrowOnFailure(ippsIIR_64f(samples, result, samples.GetLength(0), state.Pointer));
            }

            return result;
        }

        public static void Filter(Int16[] samples, Int16[] result, IppsIIRState64f_16s state, int scaleFactor)
        {
            // This overload does not check for null, but a failing native status is thrown as an
            // exception; result must be allocated by the caller with at least
            // samples.Length elements.
            ThrowOnFailure(ippsIIR64f_16s_Sfs(samples, result, samples.GetLength(0), state.Pointer, scaleFactor));
        }

        /// <summary>
        /// This is the in-place variant: the array's contents are overwritten with the filtered
        /// output, and the ref parameter itself is never reassigned.
        /// </summary>
        public static void Filter(ref Single[] samples, IppsIIRState_32f state)
        {
            ThrowOnNull(samples);
            ThrowOnFailure(ippsIIR_32f_I(samples, samples.GetLength(0), state.Pointer));
        }

        public static void Filter(ref Double[] samples, IppsIIRState_64f state)
        {
            ThrowOnNull(samples);
            ThrowOnFailure(ippsIIR_64f_I(samples, samples.GetLength(0), state.Pointer));
        }

        public static void Filter(ref Int16[] samples, IppsIIRState64f_16s state, int scaleFactor)
        {
            ThrowOnNull(samples);
            ThrowOnFailure(ippsIIR64f_16s_ISfs(samples, samples.GetLength(0), state.Pointer, scaleFactor));
        }

        /// <summary>
        /// The caller must supply an allocated array, which is not checked for null here; the
        /// native routine copies the current delay line into it without replacing the array
        /// reference.
        /// </summary>
        public static void GetDelayLine(ref Single[] delayLine, IppsIIRState_32f state)
        {
            ThrowOnFailure(ippsIIRGetDlyLine_32f(state.Pointer, delayLine));
        }

        public static void GetDelayLine(ref Double[] delayLine, IppsIIRState_64f state)
        {
            ThrowOnFailure(ippsIIRGetDlyLine_64f(state.Pointer, delayLine));
        }

        public static void GetDelayLine(ref Double[] delayLine, IppsIIRState64f_16s state)
        {
            ThrowOnFailure(ippsIIRGetDlyLine64f_16s(state.Pointer, delayLine));
        }

        /// <summary>
        /// Overwrites the state's delay line from the given array, which changes the history the
        /// next Filter call starts from, for example to restore values saved by GetDelayLine.
        /// </summary>
        public static void SetDelayLine(Single[] delayLine, IppsIIRState_32f state)
        {
            ThrowOnFailure(ippsIIRSetDlyLine_32f(state.Pointer, delayLine));
        }

        public static void SetDelayLine(Double[] delayLine, IppsIIRState_64f state)
        {
            ThrowOnFailure(ippsIIRSetDlyLine_64f(state.Pointer, delayLine));
        }

        public static void SetDelayLine(Double[] delayLine, IppsIIRState64f_16s state)
        {
            ThrowOnFailure(ippsIIRSetDlyLine64f_16s(state.Pointer, delayLine));
        }

        /// <summary>
        /// Asks the native library for the state size at a given order; stateSize starts at 0 and
        /// is returned only after ThrowOnFailure has seen the status.
        /// </summary>
        public static int CalculateStateSize32(int order)
        {
            int stateSize = 0;
            ThrowOnFailure(ippsIIRGetStateSize_32f(order, ref stateSize));
            return stateSize;
        }

        public static int CalculateStateSize64(int order)
        {
            int stateSize = 0;
            ThrowOnFailure(ippsIIRGetStateSize_64f(order, ref stateSize));
            return stateSize;
        }

        #endregion
    }

    /// <summary>
    /// Pairs an exception with a native StatusCodes value, read back through StatusCode. The
    /// constructor passes no message to the base class, so Message holds the default text of
    /// Exception.
    /// </summary>
    public class IPPException : Exception
    {
        private StatusCodes _statusCode;

        public IPPException(StatusCodes code)
        {
            _statusCode = code;
        }

        /// <summary>
        /// Returns only Message, so the type name and stack trace that Exception normally adds are
        /// left out.
        /// </summary>
        public override string ToString()
        {
            return this.Message;
        }

        public StatusCodes StatusCode { get { return _statusCode; } }
    }
}
