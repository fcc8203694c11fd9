/*
 * Adds two input sessions sample by sample, reading both over a range widened by one and trimming
 * to the shorter input.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class CombinedSession : MultipleInputSession
{
    public CombinedSession(ISession firstSession, ISession secondSession) : base(new ISession[] { firstSession, secondSession })
    {
    }

    public override double[] ReadSamples(long start, long end, ReadOptions options)
    {
        double[] firstSamples = GetSessionSamples(0, start, end + 1, options);
        double[] secondSamples = GetSessionSamples(1, start, end + 1, options);
        // The shorter input bounds the pairs, and the last is dropped: 5 and 4 samples give count
        // 4 and 3 sums; 1 or none gives an empty array.
        int count = Math.Min(secondSamples.Length, firstSamples.Length);
        if (count > 1)
        {
            double[] result = new double[count - 1];
            for (int index = 0; index < result.Length; index++)
            {
                double sum = secondSamples[index] + firstSamples[index];
                result[index] = sum;
            }

            return result;
        }
        return new double[0];
    }
}
