/*
 * Generates windowed FIR tap sets of a caller-chosen length by calling the native ippsFIRGen
 * routines for lowpass, highpass, bandpass and bandstop responses. Each method allocates a double
 * array of size elements, lets the native generator fill it, and returns it once the status has
 * passed ThrowOnFailure. The returned taps suit the double Init overloads of FIRFilter.
 */
namespace BraneRix.SignalProcessing.IPP
{
    using System.Runtime.InteropServices;

    public class FIRFilterDesigner
    {
        /// <summary>
        /// These imports give no EntryPoint, so each binds by its own method name, and renaming one
        /// breaks the binding. The WindowType and bool arguments are marshaled as integers.
        /// </summary>
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGenLowpass_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGenLowpass_64f(double rFreq, double[] taps, int tapsLen, WindowType winType, bool doNormal);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGenHighpass_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGenHighpass_64f(double rFreq, double[] taps, int tapsLen, WindowType winType, bool doNormal);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGenBandpass_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGenBandpass_64f(double rLowFreq, double rHighFreq, double[] pTaps, int tapsLen, WindowType winType, bool doNormal);
        [DllImport("ippspx.dll", EntryPoint="ippsFIRGenBandstop_64f")]
        private static extern ErrorHandling.StatusCodes ippsFIRGenBandstop_64f(double rLowFreq, double rHighFreq, double[] pTaps, int tapsLen, WindowType winType, bool doNormal);
        /// <summary>
        /// Frequency is passed to the native generator unchanged. A negative size throws
        /// OverflowException when the array is allocated, and a size of 0 reaches the native call
        /// with an empty array.
        /// </summary>
        public static double[] LowPassFilter(double frequency, int size, WindowType windowType, bool normalize)
        {
            double[] taps = new double[size];
            ErrorHandling.ThrowOnFailure(ippsFIRGenLowpass_64f(frequency, taps, size, windowType, normalize));
            return taps;
        }

        public static double[] HighPassFilter(double frequency, int size, WindowType windowType, bool normalize)
        {
            double[] taps = new double[size];
            ErrorHandling.ThrowOnFailure(ippsFIRGenHighpass_64f(frequency, taps, size, windowType, normalize));
            return taps;
        }

        /// <summary>
        /// The band edges are passed as given, with lowFrequency first and highFrequency second,
        /// matching the native parameter order.
        /// </summary>
        public static double[] BandPassFilter(double lowFrequency, double highFrequency, int size, WindowType windowType, bool normalize)
        {
            double[] taps = new double[size];
            ErrorHandling.ThrowOnFailure(ippsFIRGenBandpass_64f(lowFrequency, highFrequency, taps, size, windowType, normalize));
            return taps;
        }

        public static double[] BandStopFilter(double lowFrequency, double highfrequency, int size, WindowType windowType, bool normalize)
        {
            double[] taps = new double[size];
            ErrorHandling.ThrowOnFailure(ippsFIRGenBandstop_64f(lowFrequency, highfrequency, taps, size, windowType, normalize));
            return taps;
        }

        /// <summary>
        /// The native side receives only each member's position, 0 for Bartlett through 4 for
        /// Rectangular. Reordering or inserting members changes which window is generated.
        /// </summary>
        public enum WindowType
        {
            Bartlett,
            Blackman,
            Hamming,
            Hanning,
            Rectangular
        }
    }
}
