/*
 * Wraps the native ippspx FIR routines for float, double, and short samples filtered with double
 * taps, all behind static methods. Init allocates a native filter state from taps and a starting
 * delay line, and returns it inside a small handle class. Filter, GetTaps, GetDelayLine and
 * SetDelayLine then advance or read that state, and Free releases it, so a state's life is Init,
 * any number of filter or accessor calls, then Free. The Direct methods take no state: the caller
 * owns the taps, delay line and delay-line index and passes them on each call. Every native status
 * goes through ErrorHandling.ThrowOnFailure.
 */
namespace BraneRix.SignalProcessing.IPP
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds no instance data; its public surface is static wrappers plus three nested handle
    /// types, one for each native state flavour.
    /// </summary>
    public class FIRFilter
    {
        /// <summary>
        /// Each import names its export through EntryPoint, so the C# method names can differ from
        /// the native ones. The _32f, _64f and 64f_16s suffixes select the element types. Array
        /// arguments go to native code as pointers to their first element.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIRInitAlloc_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterInitAllocate(out IntPtr pState, float[] pTaps, int tapsLen, float[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMRInitAlloc_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterMRInitAllocate(out IntPtr pState, float[] pTaps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, float[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRInitAlloc_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterInitAllocate64f(out IntPtr pState, double[] pTaps, int tapsLen, double[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMRInitAlloc_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterMRInitAllocate64f(out IntPtr pState, double[] pTaps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, double[] pDlyLine);
        /// <summary>
        /// The 64f_16s flavour keeps double taps but filters short samples, so its delay line is a
        /// short array.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIRInitAlloc64f_16s")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterInitAllocate64f16s(out IntPtr pState, double[] pTaps, int tapsLen, short[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRFree_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterFree(IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRFree_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterFree64f(IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRFree64f_16s")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterFree64f16s(IntPtr pState);
        /// <summary>
        /// Filters one input value. The output comes back through the ref parameter, and the
        /// state's internal delay line advances by one sample.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIROne_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterOne(float src, ref float pDstVal, IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIROne_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterOne64f(double src, ref double pDstVal, IntPtr pState);
        /// <summary>
        /// Direct imports take taps, a delay line and a ref index instead of a state pointer. The
        /// native call moves the index, and that index is the only position information carried
        /// between calls.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIROne_Direct_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterOneDirect(float src, ref float pDstVal, float[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll", EntryPoint="ippsFIROne_Direct_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterOneDirect64f(double src, ref double pDstVal, double[] pTaps, int tapsLen, double[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVector(float[] pSrc, float[] pDst, int numIters, IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVector64f(double[] pSrc, double[] pDst, int numIters, IntPtr pState);
        /// <summary>
        /// The Sfs routines take a scaleFactor for integer output. Results are scaled by two to the
        /// power of minus scaleFactor before being stored as short, so a scaleFactor of 2 divides
        /// by 4.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIR64f_16s_Sfs")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVector64f16s(short[] pSrc, short[] pDst, int numIters, IntPtr pState, int scaleFactor);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_32f_I")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorInPlace(float[] pSrcDst, int numIters, IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_64f_I")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorInPlace64f(double[] pSrcDst, int numIters, IntPtr pState);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR64f_16s_ISfs")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorInPlace64f16s(short[] pSrcDst, int numIters, IntPtr pState, int scaleFactor);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_Direct_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorDirect(float[] pSrc, float[] pDst, int numIters, float[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_Direct_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorDirect64f(double[] pSrc, double[] pDst, int numIters, double[] pTaps, int tapsLen, double[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_Direct_32f_I")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorDirectInPlace(float[] pSrcDst, int numIters, float[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport("ippspx.dll", EntryPoint="ippsFIR_Direct_64f_I")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterVectorDirectInPlace64f(double[] pSrcDst, int numIters, double[] pTaps, int tapsLen, double[] pDlyLine, ref int pDlyLineIndex);
        /// <summary>
        /// The multirate Direct routines take up and down factors and phases, with no delay-line
        /// index parameter.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMR_Direct_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterMRVectorDirect(float[] pSrc, float[] pDst, int numIters, float[] pTaps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, float[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMR_Direct_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRFilterMRVectorDirect64f(double[] pSrc, double[] pDst, int numIters, double[] pTaps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, double[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetTaps_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetTaps(IntPtr pState, float[] pTaps);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetTaps_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetTaps64f(IntPtr pState, double[] pTaps);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetDlyLine_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetDlyLine(IntPtr pState, float[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetDlyLine_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetDlyLine64f(IntPtr pState, double[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRSetDlyLine_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRSetDlyLine(IntPtr pState, float[] pDlyLine);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRSetDlyLine_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRSetDlyLine64f(IntPtr pState, double[] pDlyLine);
        /// <summary>
        /// These report how large a native state would be for a given tap count, or for a tap count
        /// plus up and down factors.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetStateSize_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetStateSize(int tapsLen, ref int pBufferSize);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGetStateSize_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGetStateSize64f(int tapsLen, ref int pBufferSize);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMRGetStateSize_32f")]
        private static extern ErrorHandling.StatusCodes ippsFIRMRGetStateSize32(int tapsLen, int upFactor, int downFactor, ref int pBufferSize);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRMRGetStateSize_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRMRGetStateSize64(int tapsLen, int upFactor, int downFactor, ref int pBufferSize);
        public static IppsFIRState_32f Init(float[] taps, float[] delayLine)
        {
            // Only taps is null-checked here. delayLine goes to the native call exactly as given,
            // null included.
            ErrorHandling.ThrowOnNull(taps);
            // ptr starts at IntPtr.Zero and is filled by the out parameter with the address of the
            // natively allocated state.
            IntPtr ptr = new IntPtr();
            ErrorHandling.ThrowOnFailure(ippsFIRFilterInitAllocate(out ptr, taps, taps.GetLength(0), delayLine));
            // The handle carries nothing but the pointer. Pointer has an internal setter, so code
            // outside this assembly can obtain a usable handle only from Init.
            return new IppsFIRState_32f { Pointer = ptr };
        }

        /// <summary>
        /// Multirate overload: it builds a state that upsamples by upFactor and downsamples by
        /// downFactor, with the two phases choosing the starting offsets.
        /// </summary>
        public static IppsFIRState_32f Init(float[] taps, float[] delayLine, int upFactor, int upPhase, int downFactor, int downPhase)
        {
            ErrorHandling.ThrowOnNull(taps);
            IntPtr ptr = new IntPtr();
            ErrorHandling.ThrowOnFailure(ippsFIRFilterMRInitAllocate(out ptr, taps, taps.GetLength(0), upFactor, upPhase, downFactor, downPhase, delayLine));
            return new IppsFIRState_32f { Pointer = ptr };
        }

        public static IppsFIRState_64f Init(double[] taps, double[] delayLine)
        {
            ErrorHandling.ThrowOnNull(taps);
            IntPtr ptr = new IntPtr();
            // This overload uses taps.Length where the others use GetLength(0). For these
            // one-dimensional arrays, both give the element count.
            ErrorHandling.ThrowOnFailure(ippsFIRFilterInitAllocate64f(out ptr, taps, taps.Length, delayLine));
            return new IppsFIRState_64f { Pointer = ptr };
        }

        public static IppsFIRState_64f Init(double[] taps, double[] delayLine, int upFactor, int upPhase, int downFactor, int downPhase)
        {
            ErrorHandling.ThrowOnNull(taps);
            IntPtr ptr = new IntPtr();
            ErrorHandling.ThrowOnFailure(ippsFIRFilterMRInitAllocate64f(out ptr, taps, taps.GetLength(0), upFactor, upPhase, downFactor, downPhase, delayLine));
            return new IppsFIRState_64f { Pointer = ptr };
        }

        /// <summary>
        /// Uses double taps with a short delay line, producing the state used by the short-sample
        /// Filter overloads and by the 16s Free.
        /// </summary>
        public static IppsFIRState64f_16s Init(double[] taps, short[] delayLine)
        {
            ErrorHandling.ThrowOnNull(taps);
            IntPtr ptr = new IntPtr();
            ErrorHandling.ThrowOnFailure(ippsFIRFilterInitAllocate64f16s(out ptr, taps, taps.GetLength(0), delayLine));
            return new IppsFIRState64f_16s { Pointer = ptr };
        }

        /// <summary>
        /// Releases the native state but leaves Pointer unchanged, so Valid still returns true
        /// afterwards. The handle must not be passed to any method again, and must not be freed
        /// twice.
        /// </summary>
        public static void Free(IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRFilterFree(state.Pointer));
        }

        public static void Free(IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRFilterFree64f(state.Pointer));
        }

        /// <summary>
        /// output starts at 0 and is overwritten by the native call. Because the state keeps its
        /// delay line, successive calls continue one signal rather than restarting it.
        /// </summary>
        public static float Filter(float sample, IppsFIRState_32f state)
        {
            float output = 0f;
            ErrorHandling.ThrowOnFailure(ippsFIRFilterOne(sample, ref output, state.Pointer));
            return output;
        }

        public static void Free(IppsFIRState64f_16s state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRFilterFree64f16s(state.Pointer));
        }

        /// <summary>
        /// Returns a new array as long as samples and advances the state by that many samples.
        /// Filtering a signal in consecutive blocks therefore continues the stream exactly as one
        /// longer call would.
        /// </summary>
        public static float[] Filter(float[] samples, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            // An empty samples array yields a zero-length destination and a count of 0, and the
            // native status for that count is what gets checked.
            float[] destination = new float[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVector(samples, destination, samples.GetLength(0), state.Pointer));
            return destination;
        }

        /// <summary>
        /// Overwrites samples with the filtered values. The array reference itself is never
        /// replaced, so the ref has no effect on the caller's variable.
        /// </summary>
        public static void Filter(ref float[] samples, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorInPlace(samples, samples.GetLength(0), state.Pointer));
        }

        /// <summary>
        /// Writes into a caller-allocated result. iterations is passed straight through as the
        /// native count, so both samples and result must hold at least that many elements.
        /// </summary>
        public static void Filter(float[] samples, ref float[] result, int iterations, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(result);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVector(samples, result, iterations, state.Pointer));
        }

        /// <summary>
        /// Stateless single-sample filtering. The caller keeps delayLine and delayLineIndex alive
        /// between calls, and must pass the same index variable back each time so the updated
        /// position carries over.
        /// </summary>
        public static float FilterDirect(float sample, float[] taps, float[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnNull(delayLine);
            float output = 0f;
            ErrorHandling.ThrowOnFailure(ippsFIRFilterOneDirect(sample, ref output, taps, taps.GetLength(0), delayLine, ref delayLineIndex));
            return output;
        }

        /// <summary>
        /// Block version of the direct filter. It returns a fresh array as long as samples and
        /// leaves delayLine and delayLineIndex ready for the next block.
        /// </summary>
        public static float[] FilterDirect(float[] samples, float[] taps, float[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnNull(delayLine);
            float[] destination = new float[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorDirect(samples, destination, samples.GetLength(0), taps, taps.GetLength(0), delayLine, ref delayLineIndex));
            return destination;
        }

        /// <summary>
        /// In-place direct filtering over the whole of samples. Taps, delay line and index follow
        /// the same ownership rule as the single-sample overload.
        /// </summary>
        public static void FilterDirect(ref float[] samples, float[] taps, float[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnNull(delayLine);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorDirectInPlace(samples, samples.GetLength(0), taps, taps.GetLength(0), delayLine, ref delayLineIndex));
        }

        /// <summary>
        /// Stateless multirate filtering. taps is not passed through ThrowOnNull, so a null taps
        /// fails at taps.GetLength(0) with a NullReferenceException instead.
        /// </summary>
        public static float[] FilterMRDirect(float[] samples, float[] taps, float[] delayLine, int iterations, int upFactor, int upPhase, int downFactor, int downPhase)
        {
            ErrorHandling.ThrowOnNull(samples);
            // The output size is iterations times upFactor; for example, 4 iterations with
            // upFactor 3 give 12 output samples. If the product is negative, including after int
            // wraparound, the allocation throws OverflowException.
            float[] destination = new float[iterations * upFactor];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterMRVectorDirect(samples, destination, iterations, taps, taps.GetLength(0), upFactor, upPhase, downFactor, downPhase, delayLine));
            return destination;
        }

        /// <summary>
        /// Filters short samples into a caller-supplied destination using the count of samples.
        /// destination is not null-checked and must hold at least samples.Length elements.
        /// </summary>
        public static void Filter(short[] samples, short[] destination, IppsFIRState64f_16s state, int scaleFactor)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVector64f16s(samples, destination, samples.GetLength(0), state.Pointer, scaleFactor));
        }

        /// <summary>
        /// In-place short filtering of only the first numSamples elements, so numSamples must not
        /// exceed samples.Length.
        /// </summary>
        public static void Filter(short[] samples, int numSamples, IppsFIRState64f_16s state, int scaleFactor)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorInPlace64f16s(samples, numSamples, state.Pointer, scaleFactor));
        }

        /// <summary>
        /// Double counterpart of the single-sample state filter. output starts at 0.0 and is
        /// overwritten by the native call.
        /// </summary>
        public static double Filter(double sample, IppsFIRState_64f state)
        {
            double output = 0.0;
            ErrorHandling.ThrowOnFailure(ippsFIRFilterOne64f(sample, ref output, state.Pointer));
            return output;
        }

        /// <summary>
        /// Double block filter. It allocates a result of equal length and advances the state by
        /// samples.Length samples.
        /// </summary>
        public static double[] Filter(double[] samples, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            double[] destination = new double[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVector64f(samples, destination, samples.GetLength(0), state.Pointer));
            return destination;
        }

        public static void Filter(ref double[] samples, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorInPlace64f(samples, samples.GetLength(0), state.Pointer));
        }

        /// <summary>
        /// Like the in-place overload above it, but processes only the first length elements.
        /// Elements past length are left untouched.
        /// </summary>
        public static void Filter(ref double[] samples, int length, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorInPlace64f(samples, length, state.Pointer));
        }

        /// <summary>
        /// Fills the caller's result through the same native vector routine as the double Filter
        /// overloads. iterations is the native count, so samples and result must each hold that
        /// many elements.
        /// </summary>
        public static void FilterMR(double[] samples, ref double[] result, int iterations, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(result);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVector64f(samples, result, iterations, state.Pointer));
        }

        /// <summary>
        /// Only taps is null-checked. delayLine is handed to the native routine as given, together
        /// with the caller-held index.
        /// </summary>
        public static double FilterDirect(double sample, double[] taps, double[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(taps);
            double output = 0.0;
            ErrorHandling.ThrowOnFailure(ippsFIRFilterOneDirect64f(sample, ref output, taps, taps.GetLength(0), delayLine, ref delayLineIndex));
            return output;
        }

        /// <summary>
        /// Returns a new array the length of samples. The ref index is advanced so the next block
        /// continues where this one stopped.
        /// </summary>
        public static double[] FilterDirect(double[] samples, double[] taps, double[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(taps);
            double[] destination = new double[samples.GetLength(0)];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorDirect64f(samples, destination, samples.GetLength(0), taps, taps.GetLength(0), delayLine, ref delayLineIndex));
            return destination;
        }

        public static void FilterDirect(ref double[] samples, double[] taps, double[] delayLine, ref int delayLineIndex)
        {
            ErrorHandling.ThrowOnNull(samples);
            ErrorHandling.ThrowOnNull(taps);
            ErrorHandling.ThrowOnFailure(ippsFIRFilterVectorDirectInPlace64f(samples, samples.GetLength(0), taps, taps.GetLength(0), delayLine, ref delayLineIndex));
        }

        /// <summary>
        /// Double multirate direct filter, sized the same way as the float version: iterations
        /// times upFactor output samples. A null taps likewise fails at taps.GetLength(0).
        /// </summary>
        public static double[] FilterMRDirect(double[] samples, double[] taps, double[] delayLine, int iterations, int upFactor, int upPhase, int downFactor, int downPhase)
        {
            ErrorHandling.ThrowOnNull(samples);
            double[] destination = new double[iterations * upFactor];
            ErrorHandling.ThrowOnFailure(ippsFIRFilterMRVectorDirect64f(samples, destination, iterations, taps, taps.GetLength(0), upFactor, upPhase, downFactor, downPhase, delayLine));
            return destination;
        }

        /// <summary>
        /// The native call fills the caller's array, so it must already be allocated to hold every
        /// tap in the state. The ref leaves the caller's reference unchanged.
        /// </summary>
        public static void GetTaps(ref float[] taps, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRGetTaps(state.Pointer, taps));
        }

        public static void GetTaps(ref double[] taps, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRGetTaps64f(state.Pointer, taps));
        }

        /// <summary>
        /// Copies the state's current delay line into the caller's array, which must already be
        /// allocated at the needed length.
        /// </summary>
        public static void GetDelayLine(ref float[] delayLine, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRGetDlyLine(state.Pointer, delayLine));
        }

        /// <summary>
        /// Replaces the delay line held in the state, so the next Filter call treats these values
        /// as the preceding input history.
        /// </summary>
        public static void SetDelayLine(float[] delayLine, IppsFIRState_32f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRSetDlyLine(state.Pointer, delayLine));
        }

        public static void GetDelayLine(ref double[] delayLine, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRGetDlyLine64f(state.Pointer, delayLine));
        }

        public static void SetDelayLine(double[] delayLine, IppsFIRState_64f state)
        {
            ErrorHandling.ThrowOnFailure(ippsFIRSetDlyLine64f(state.Pointer, delayLine));
        }

        /// <summary>
        /// pBufferSize starts at 0 and receives the size the native routine reports for a
        /// single-rate float state with numTaps taps.
        /// </summary>
        public static int CalculateStateSize32(int numTaps)
        {
            int pBufferSize = 0;
            ErrorHandling.ThrowOnFailure(ippsFIRGetStateSize(numTaps, ref pBufferSize));
            return pBufferSize;
        }

        /// <summary>
        /// Multirate float variant: the reported size also depends on the up and down factors.
        /// </summary>
        public static int CalculateStateSize32(int numTaps, int upFactor, int downFactor)
        {
            int pBufferSize = 0;
            ErrorHandling.ThrowOnFailure(ippsFIRMRGetStateSize32(numTaps, upFactor, downFactor, ref pBufferSize));
            return pBufferSize;
        }

        /// <summary>
        /// Single-rate double variant of the size query.
        /// </summary>
        public static int CalculateStateSize64(int numTaps)
        {
            int pBufferSize = 0;
            ErrorHandling.ThrowOnFailure(ippsFIRGetStateSize64f(numTaps, ref pBufferSize));
            return pBufferSize;
        }

        public static int CalculateStateSize64(int numTaps, int upFactor, int downFactor)
        {
            int pBufferSize = 0;
            ErrorHandling.ThrowOnFailure(ippsFIRMRGetStateSize64(numTaps, upFactor, downFactor, ref pBufferSize));
            return pBufferSize;
        }

        /// <summary>
        /// Handle for a float state. It is a reference type, so every copy of the reference shares
        /// one pointer, and one Free affects them all.
        /// </summary>
        public class IppsFIRState_32f
        {
            private IntPtr _pointer = IntPtr.Zero;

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

            /// <summary>
            /// Reports only whether a native address has been stored. It does not track whether
            /// Free has since been called.
            /// </summary>
            public bool Valid
            {
                get
                {
                    // The full pointer width is compared, so this works on 32-bit and 64-bit
                    // processes alike.
                    return (_pointer != IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// Handle for a double state. It follows the same rules as the float handle: the pointer is
        /// set by Init, and Free does not clear it.
        /// </summary>
        public class IppsFIRState_64f
        {
            private IntPtr _pointer = IntPtr.Zero;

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

        /// <summary>
        /// Handle for the short-sample state, created by the Init overload that takes a short delay
        /// line and released by the matching Free.
        /// </summary>
        public class IppsFIRState64f_16s
        {
            private IntPtr _pointer = IntPtr.Zero;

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
