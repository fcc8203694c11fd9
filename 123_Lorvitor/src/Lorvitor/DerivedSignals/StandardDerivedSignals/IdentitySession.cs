/*
 * A session that passes every read through unchanged to the first of its source sessions;
 * PressureDcSignal uses it.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System.Linq;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;

    public class IdentitySession : MultipleInputSession
    {
        private readonly ISession inputSession;

        public IdentitySession(ISession[] sourceSessions) : base(sourceSessions)
        {
            // First() throws InvalidOperationException on an empty array, so at least one source
            // session is required.
            this.inputSession = sourceSessions.First();
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            return this.inputSession.ReadSamples(index, length, options);
        }
    }
}
