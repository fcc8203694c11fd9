/*
 * Builds a second-order notch filter from a cutoff and a pole radius, returned either as an
 * IIRFilter or as a six-element coefficient array.
 */
using Lorvitor;
using System;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public class NotchFilterDesigner
    {
        public NotchFilterDesigner()
        {
        }


        public static IFilter CreateNotchFilter(double samplingRate, double cutoffFrequency, double radius)
        {
            // Normalizes to half the sampling rate, so 50 at a rate of 1000 becomes 0.1.
            var normalizedCutoffFrequency = 2 * cutoffFrequency / samplingRate;
            return CreateNotchFilter(normalizedCutoffFrequency, radius);
        }

        public static IFilter CreateNotchFilter(double cutoffFrequency, double radius)
        {
            // The normalized cutoff must lie in [0.001, 0.999] and the radius in [0.5, 1).
            if (cutoffFrequency < 0.001 || cutoffFrequency > 0.999)
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gr));

            if (radius < 0.5 || radius >= 1.0)
                throw new System.ArgumentException(Lorvitor.xyz.cg(Localization.gs.gz));

            var num = new double[3];
            var denom = new double[3];

            // A cutoff of 0.1 gives w0 = 0.1 * pi. The numerator is r, -2r cos w0, r and the
            // denominator is 1, -2r cos w0, r squared.
            var w0 = cutoffFrequency * System.Math.PI;
            var rSq = System.Math.Pow(radius, 2);

            num[0] = radius;
            num[1] = -2 * radius * System.Math.Cos(w0);
            num[2] = radius;

            denom[0] = 1;
            denom[1] = -2 * radius * System.Math.Cos(w0);
            denom[2] = rSq;

            return new IIRFilter(num, denom);
        }

        public static double[] CreateNotchFilterCoefs(double samplingRate, double cutoffFrequency, double radius)
        {
            var coefs = new double[6];
            
            // Uses the same angle as the checked overload but applies no range checks. The first
            // three entries are twice that numerator, and the last three are its denominator.
            var w0 = 2 * cutoffFrequency / samplingRate * System.Math.PI;
           
            coefs[0] = 2 * radius;
            coefs[1] = -4 * radius * System.Math.Cos(w0);
            coefs[2] = 2 * radius;

            coefs[3] = 1;
            coefs[4] = -2 * radius * System.Math.Cos(w0);
            coefs[5] = System.Math.Pow(radius, 2);

            return coefs;
        }
    }
}
