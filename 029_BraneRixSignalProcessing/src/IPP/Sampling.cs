using BraneRix.SignalProcessing.IPP;
using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Functionality for use when upsampling or downsampling is required
    /// </summary>
    public class Sampling
    {
        #region Imports
        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the upsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleUp_16s")]
        private static extern ErrorHandling.StatusCodes ippsSampleUp_16s(short[] pSrc, int srcLen, short[] pDst, ref int pDstLen, int factor, ref int pPhase);

        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the upsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleUp_32f")]
        private static extern ErrorHandling.StatusCodes ippsSampleUp_32f(float[] pSrc, int srcLen, float[] pDst, ref int pDstLen, int factor, ref int pPhase);

        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the upsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleUp_64f")]
        private static extern ErrorHandling.StatusCodes ippsSampleUp_64f(double[] pSrc, int srcLen, double[] pDst, ref int pDstLen, int factor, ref int pPhase);

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the downsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleDown_16s")]
        private static extern ErrorHandling.StatusCodes ippsSampleDown_16s(short[] pSrc, int srcLen, short[] pDst, ref int pDstLen, int factor, ref int pPhase);

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the downsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleDown_32f")]
        private static extern ErrorHandling.StatusCodes ippsSampleDown_32f(float[] pSrc, int srcLen, float[] pDst, ref int pDstLen, int factor, ref int pPhase);

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="pSrc">Input Signal</param>
        /// <param name="srcLen">Length of the Input Signal</param>
        /// <param name="pDst">Output Signal</param>
        /// <param name="pDstLen">Length of the output Signal</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="pPhase">Number of the first sample in the downsampled sequence</param>
        /// <returns>IPP Status</returns>
        [DllImport("ippspx.dll", EntryPoint = "ippsSampleDown_64f")]
        private static extern ErrorHandling.StatusCodes ippsSampleDown_64f(double[] pSrc, int srcLen, double[] pDst, ref int pDstLen, int factor, ref int pPhase);
        #endregion

        #region Helper Methods
        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="phase">Number of the first sample in the upsampled sequence</param>
        /// <returns>New array containing upsampled signal</returns>
        public static double[] UpSample(double[] samples, int factor, ref int phase)
        {
            ErrorHandling.ThrowOnNull(samples);
            // The buffer is sized for the largest result the native call may produce, srcLen *
            // factor. For example, 100 samples at factor 4 give 400 slots. The multiplication is
            // unchecked, so a very large length times factor can wrap around and give a negative
            // or too-small size.
            var outSamples = new double[samples.Length * factor];
            // The native call writes the real output length here. That value, not the buffer size,
            // decides how many samples are returned.
            var outSampleCount = 0;
            // Phase is passed by reference and is updated by the native call. Feeding it back into
            // the next call lets a signal processed in blocks keep a continuous sampling pattern
            // across block boundaries.
            ErrorHandling.ThrowOnFailure(ippsSampleUp_64f(samples, samples.Length, outSamples, ref outSampleCount, factor, ref phase));
            // The result is copied into an array of exactly outSampleCount elements, so callers
            // never see unused slots at the end of the oversized buffer.
            var ret = new double[outSampleCount];
            // This copies element by element up to the count reported by the native call. If the
            // reported count is zero, the returned array is empty.
            for (var index = 0; index < outSampleCount; index++)
            {
                ret[index] = outSamples[index];
            }
            return ret;
        }

        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="phase">Number of the first sample in the upsampled sequence</param>
        /// <returns>New array containing upsampled signal</returns>
        public static float[] UpSample(float[] samples, int factor, ref int phase)
        {
            ErrorHandling.ThrowOnNull(samples);
            // The buffer has room for srcLen * factor floats, the most the upsampler can write. As
            // in the double overload, the product is unchecked against overflow.
            var outSamples = new float[samples.Length * factor];
            var outSampleCount = 0;
            // The phase is read and then written back by the native call. Callers processing
            // consecutive blocks should pass the same variable each time so the phase carries
            // over.
            ErrorHandling.ThrowOnFailure(ippsSampleUp_32f(samples, samples.Length, outSamples, ref outSampleCount, factor, ref phase));
            // The output is trimmed to the length reported by the native call, not the buffer
            // length.
            var ret = new float[outSampleCount];
            for (var index = 0; index < outSampleCount; index++)
            {
                ret[index] = outSamples[index];
            }
            return ret;
        }

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="phase">Number of the first sample in the downsampled sequence</param>
        /// <returns>New array containing downsampled signal</returns>
        public static double[] DownSample(double[] samples, int factor, ref int phase)
        {
            ErrorHandling.ThrowOnNull(samples);
            // A downsampled signal is never longer than its input when factor is at least 1. For
            // that reason, a buffer the size of the input is enough. For example, 100 samples at
            // factor 3 produce at most 34 outputs.
            var outSamples = new double[samples.Length];
            var outSampleCount = 0;
            // Phase selects which input sample starts the kept sequence, and the native call
            // updates it for the next block. A factor or phase out of range comes back as a
            // failing status, which ThrowOnFailure turns into an exception.
            ErrorHandling.ThrowOnFailure(ippsSampleDown_64f(samples, samples.Length, outSamples, ref outSampleCount, factor, ref phase));
            // Only the outSampleCount samples written by the native call are returned. The rest of
            // the input-sized buffer is discarded.
            var ret = new double[outSampleCount];
            for (var index = 0; index < outSampleCount; index++)
            {
                ret[index] = outSamples[index];
            }
            return ret;
        }

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="phase">Number of the first sample in the downsampled sequence</param>
        /// <returns>New array containing downsampled signal</returns>
        public static float[] DownSample(float[] samples, int factor, ref int phase)
        {
            ErrorHandling.ThrowOnNull(samples);
            // The input length bounds the float downsampler's output, so the buffer needs no
            // factor-based sizing.
            var outSamples = new float[samples.Length];
            var outSampleCount = 0;
            // Phase is carried in and out by reference, the same as in the double overload.
            ErrorHandling.ThrowOnFailure(ippsSampleDown_32f(samples, samples.Length, outSamples, ref outSampleCount, factor, ref phase));
            var ret = new float[outSampleCount];
            for (var index = 0; index < outSampleCount; index++)
            {
                ret[index] = outSamples[index];
            }
            return ret;
        }

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="numSamples">Number of samples in input signal</param>
        /// <param name="outSamples">Output resampled signal</param>
        /// <param name="outSampleCount">Number of output samples</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="phase">Number of the first sample in the downsampled sequence</param>
        public static void DownSample(double[] samples, int numSamples, double[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            // Only samples is checked for null here. The caller owns outSamples and must size it
            // for the result, because the native call writes into it directly with no length check
            // on the managed side.
            ErrorHandling.ThrowOnNull(samples);
            // numSamples may be smaller than samples.Length to process a prefix of the array.
            // Nothing here checks that it does not exceed the array length. outSampleCount
            // receives the number of samples written.
            ErrorHandling.ThrowOnFailure(ippsSampleDown_64f(samples, numSamples, outSamples, ref outSampleCount, factor, ref phase));
        }

        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="numSamples">Number of samples in input signal</param>
        /// <param name="outSamples">Output resampled signal</param>
        /// <param name="outSampleCount">Number of output samples</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="phase">Number of the first sample in the upsampled sequence</param>
        public static void UpSample(double[] samples, int numSamples, double[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            // The caller owns outSamples. It must hold at least numSamples * factor elements,
            // because the native call writes that many without a managed bounds check.
            ErrorHandling.ThrowOnNull(samples);
            // outSampleCount is set by the native call. The caller should read only that many
            // elements from outSamples.
            ErrorHandling.ThrowOnFailure(ippsSampleUp_64f(samples, numSamples, outSamples, ref outSampleCount, factor, ref phase));
        }

        /// <summary>
        /// Downsamples input signal by an arbitrary factor of n.
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="numSamples">Number of samples in input signal</param>
        /// <param name="outSamples">Output resampled signal</param>
        /// <param name="outSampleCount">Number of output samples</param>
        /// <param name="factor">Downsample Factor</param>
        /// <param name="phase">Number of the first sample in the downsampled sequence</param>
        public static void DownSample(short[] samples, int numSamples, short[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            // Only the source is null-checked. outSamples must be at least as long as the expected
            // downsampled length and is written directly by the native call.
            ErrorHandling.ThrowOnNull(samples);
            // For short samples, the phase is updated by reference so a stream can be downsampled
            // block by block.
            ErrorHandling.ThrowOnFailure(ippsSampleDown_16s(samples, numSamples, outSamples, ref outSampleCount, factor, ref phase));
        }

        /// <summary>
        /// Upsamples input signal by an arbitrary factor of n.
        /// Length of the output signal pDst is equal to SignalLen * factor. 
        /// Phase parameter specifies the first sample in a sampled sequence.
        /// </summary>
        /// <param name="samples">Input Signal</param>
        /// <param name="numSamples">Number of samples in input signal</param>
        /// <param name="outSamples">Output resampled signal</param>
        /// <param name="outSampleCount">Number of output samples</param>
        /// <param name="factor">Upsample Factor</param>
        /// <param name="phase">Number of the first sample in the upsampled sequence</param>
        public static void UpSample(short[] samples, int numSamples, short[] outSamples, ref int outSampleCount, int factor, ref int phase)
        {
            // outSamples must hold numSamples * factor shorts. The caller supplies and owns this
            // buffer.
            ErrorHandling.ThrowOnNull(samples);
            // The reported outSampleCount is how many shorts of outSamples hold valid data.
            ErrorHandling.ThrowOnFailure(ippsSampleUp_16s(samples, numSamples, outSamples, ref outSampleCount, factor, ref phase));
        }
        #endregion
    }
}
