/*
 * Wraps one session and returns its samples unchanged, with the same start, length and options.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class PassthroughSession : MultipleInputSession
{
    readonly ISession session;

    public PassthroughSession(ISession source) : base(new[] { source })
    {
        this.session = source;
    }

    public override double[] ReadSamples(long start, long length, ReadOptions options)
    {
        return session.ReadSamples(start, length, options);
    }
}
