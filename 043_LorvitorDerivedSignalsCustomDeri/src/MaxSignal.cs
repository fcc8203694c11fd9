/*
 * Sets up a derived signal that reports the per-epoch maximum of one input and supplies MaxSession
 * to compute it.
 */
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class MaxSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Max");

            // Info must be a ChannelTemplate, or the cast after this line throws.
            CreateLabel(Strings.MaxLabel);
            ((ChannelTemplate)Info).Name = "Max - Derived Signal";

            SetSourceType(SourceType.LiveSourceEpochs);

            // Type, label, name and epoch source type are all set before base.Initialize runs, and
            // its result is returned.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The session receives the signal's epoch duration and invalid-sample flag as they are
            // when it is created.
            return new MaxSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MaxSignal";
        }
    }
}
