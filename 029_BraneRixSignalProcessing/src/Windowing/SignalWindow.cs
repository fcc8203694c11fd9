using System;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Windowing
{
    public enum WindowType
    {
        Bartlett,
        Blackman,
        Hamming,
        Hanning,
        Rectangular,
        Kaiser,
    }

    /// <summary>
    /// Applies window functions and returns their amplitude and power scaling factors.
    /// </summary>
    public class SignalWindow
    {
        /// <summary>
        /// Applies the specified window function.
        /// </summary>
        /// <param name="data">The data to window.</param>
        /// <param name="type">Type of the window.</param>
        /// <returns>The windowed data</returns>
        public static double[] ApplyWindow(double[] data, WindowType type)
        {
            // The empty input array itself is returned, not a copy.
            if (data.Length == 0)
                return data;

            double[] win = null;

            switch (type)
            {
                case WindowType.Rectangular:
                    // Rectangular leaves values unchanged but still returns a copy, so callers
                    // never share the input array.
                    win = (double[])data.Clone();
                    break;
                case WindowType.Hanning:
                    win = Window.Hanning(data);
                    break;
                case WindowType.Hamming:
                    win = Window.Hamming(data);
                    break;
                case WindowType.Bartlett:
                    win = Window.Bartlett(data);
                    break;
                case WindowType.Blackman:
                    win = Window.Blackman(data, Window.BlackmanType.Standard);
                    break;

                case WindowType.Kaiser:
                    // The enum-based path always uses alpha 1.0; use ApplyKaiserWindow for any
                    // other value.
                    win = Window.Kaiser(data, 1.0);
                    break;
            }

            return win;
        }

        /// <summary>
        /// Applies the kaiser window.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="alpha">The alpha.</param>
        public static double[] ApplyKaiserWindow(double[] data, double alpha)
        {
            return Window.Kaiser(data, alpha);
        }


        /// <summary>Gets the amplitude scaling factor for the specified window type.</summary>
        /// <param name="type">Type of the window.</param>
        /// <returns>The amplitude scaling factor</returns>
        public static double GetScalingFactor(WindowType type)
        {
            // Rectangular keeps the default of 1.0, meaning no correction.
            double winScaling = 1.0;
            switch (type)
            {
                case WindowType.Bartlett:
                    winScaling = 0.50;
                    break;
                case WindowType.Blackman:
                    winScaling = 0.42;
                    break;
                case WindowType.Hamming:
                    winScaling = 0.544;
                    break;
                case WindowType.Hanning:
                    winScaling = 0.50;
                    break;
                case WindowType.Kaiser:
                    // The Kaiser factor is fixed and does not track alpha.
                    winScaling = 0.50;
                    break;
            }

            return winScaling;
        }

        /// <summary>Gets the power scaling factor for the specified window type.</summary>
        /// <param name="type">Type of the window.</param>
        /// <returns>The power scaling factor</returns>
        public static double GetPowerScalingFactor(WindowType type)
        {
            // Power scales with amplitude squared, e.g. Hanning 0.5 gives 0.25.
            return Math.Pow(GetScalingFactor(type), 2);
        }
    }
}
