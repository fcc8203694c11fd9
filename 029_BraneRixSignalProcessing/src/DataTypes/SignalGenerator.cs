/*
 * Fills a new DoubleVector with a sine wave sampled at evenly spaced times, starting at phase
 * zero.
 */
using System;

namespace BraneRix.SignalProcessing.DataTypes
{
    public static class SignalGenerator
    {
        public static DoubleVector SineWave(int numSamples, double samplingrate, double frequency, double amplitude = 1)
        {
            DoubleVector lResult = new DoubleVector(numSamples);
            // Step in radians per sample: frequency 1 at samplingrate 4 gives pi/2, so the samples
            // run 0, amplitude, 0, -amplitude.
            double lW = ((double)2) * Math.PI * frequency / samplingrate;
            for (int i = 0; i < numSamples; i++)
            {
                lResult[i] = amplitude * Math.Sin(lW * i);
            }
            return lResult;
        }
    }
}
