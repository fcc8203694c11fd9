/*
 * Wraps one input session and multiplies every sample it returns by a fixed factor.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class ScaledSession : MultipleInputSession
{
    private readonly ISession source;

    public ScaledSession(ISession session) : base(new ISession[] { session })
    {
        source = session;
    }

    public override double[] ReadSamples(long start, long end, ReadOptions options)
    {
        double[] samples = source.ReadSamples(start, end, options);
        for (int index = 0; index < samples.Length; index++)
        {
            // Scales in place, so the array the source returned is the one handed back.
            samples[index] = samples[index] * 133.322368;
        }
        return samples;
    }
}
