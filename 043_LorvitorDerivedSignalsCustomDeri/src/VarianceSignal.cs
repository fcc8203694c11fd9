/*
 * Sets up a derived signal that reports the per-epoch variance of one input and supplies
 * VarianceSession to compute it.
 */
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class VarianceSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Variance");

            // Info must be a ChannelTemplate, or the cast after this line throws.
            CreateLabel(Strings.VarianceLabel);
            ((ChannelTemplate)Info).Name = "Variance - Derived Trace";

            SetSourceType(SourceType.LiveSourceEpochs);

            // Type, label, name and epoch source type are all set before base.Initialize runs, and
            // its result is returned.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The session receives the signal's epoch duration and invalid-sample flag as they are
            // when it is created.
            return new VarianceSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.VarianceSignal";
        }
    }
}
