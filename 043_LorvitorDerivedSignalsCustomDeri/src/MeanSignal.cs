/*
 * Sets up a derived signal that reports the per-epoch mean of one input and supplies MeanSession
 * to compute it.
 */
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class MeanSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("Mean");

            // Info must be a ChannelTemplate, or the cast after this line throws.
            CreateLabel(Strings.MeanLabel);
            ((ChannelTemplate)Info).Name = "Mean - Derived Signal";

            SetSourceType(SourceType.LiveSourceEpochs);

            // Type, label, name and epoch source type are all set before base.Initialize runs, and
            // its result is returned.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The session receives the epoch duration and invalid-sample flag current at creation.
            return new MeanSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.MeanSignal";
        }
    }
}
