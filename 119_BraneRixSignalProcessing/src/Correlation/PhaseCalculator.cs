/*
 * Computes a single angle from two sampled signals by smoothing them, cross-correlating them and
 * examining the local extrema of the correlation. The smoothing step overwrites both input arrays,
 * so callers who need their raw data must pass copies.
 */
using System;

namespace BraneRix.SignalProcessing.Correlation
{
    public static class PhaseCalculator
    {
        public static double Calculate(double[] data1, double[] data2) //single chanel
        {
            if (data1.Length == 0 || data2.Length == 0)
                return 0;

            var i = 0;

            var prvX = data1[0];
            var prvY = data2[0];
            // Two-point moving average done in place: every element except the last becomes the
            // mean of itself and its original successor, e.g. [2, 4, 8] becomes [3, 6, 8]. prvX
            // holds the original value before it is overwritten.
            for (; i < Math.Min(data1.Length, data2.Length) - 1; i++)
            {
                var currX = data1[i + 1];
                var currY = data2[i + 1];
                data1[i] = (prvX + currX) / 2;
                data2[i] = (prvY + currY) / 2;
                prvX = currX;
                prvY = currY;
            }
            int[] zpos, peakInd;
            double[] l2Norm;
            Maths.Locals(SignalProcessingIpp.Correlation.CrossCorrelation(data1, data2, -data1.Length),
                out zpos, out peakInd, out l2Norm);

            if (zpos.Length < 2)
                return 0;

            double maxmiPeak = 0;

            var tmpDif = Int32.MaxValue;
            var posForMax = 0;
            // Picks the extremum position closest to data1.Length; the strict < keeps the first
            // one when two are equally close.
            for (var j = 0; j < zpos.Length; j++)
            {
                var dif = Math.Abs(zpos[j] - data1.Length);
                if(dif<tmpDif)
                {
                    tmpDif = dif;
                    posForMax = j;
                }
            }
            // Needs a neighbour on each side to form forma. E.g. tmpDif 5 with forma 20 gives 45,
            // and a negative peakInd at that position turns it into 135.
            if (posForMax > 0 && posForMax < zpos.Length - 1)
            {
                var threshold = peakInd[posForMax];
                var forma = (l2Norm[posForMax + 1] - l2Norm[posForMax - 1])/2;

                maxmiPeak = Math.Abs(180.0 * tmpDif / (double)forma);
                if (threshold < 0)
                {
                    if (maxmiPeak > 0)
                        maxmiPeak = 180 - maxmiPeak;
                    else
                    {
                        maxmiPeak = 180 + maxmiPeak;
                    }
                }
                return maxmiPeak;
            }
            return 0;
        }
    }
}
