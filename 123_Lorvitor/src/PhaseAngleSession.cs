/*
 * Turns two sessions into a per-sample angle in degrees, rotated by 90° and wrapped into (-180,
 * 180].
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class PhaseAngleSession : MultipleInputSession
{
    public PhaseAngleSession(ISession first, ISession second) : base(new[] { first, second })
    {
    }

    public override double[] ReadSamples(long start, long length, ReadOptions options)
    {
        double[] first = GetSessionSamples(0, start, length, options);
        double[] second = GetSessionSamples(1, start, length, options);
        // Output length is the shorter of the two reads. Extra samples in the longer one are
        // dropped.
        int count = Math.Min(first.Length, second.Length);
        if (count > 0)
        {
            var angles = new double[count];
            for (int i = 0; i < angles.Length; i++)
            {
                // Example: first 0, second 1 gives 90 + 90 = 180 and is kept. First -1, second 1
                // gives 135 + 90 = 225, which wraps to -135.
                double angle = Math.Atan2(second[i], first[i]) * 180.0 / Math.PI + 90.0;
                if (angle > 180.0)
                {
                    angles[i] = angle - 360.0;
                }
                else
                {
                    angles[i] = angle;
                }
            }
            return angles;
        }
        // If either source returns nothing, the result is an empty array.
        return new double[0];
    }
}
