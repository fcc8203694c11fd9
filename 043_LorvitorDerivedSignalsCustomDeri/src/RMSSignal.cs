/*
 * Sets up a derived signal that reports the per-epoch RMS of one input and supplies RMSSession to
 * compute it.
 */
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class RMSSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            ValidateInputSource();

            CreateSignalType("RMS");

            // Info must be a ChannelTemplate, or the cast after this line throws.
            CreateLabel(Strings.RMSLabel);
            ((ChannelTemplate)Info).Name = "RMS - Derived Trace";


            SetSourceType(SourceType.LiveSourceEpochs);

            // Type, label, name and epoch source type are all set before base.Initialize runs, and
            // its result is returned.
            return base.Initialize();
        }

        protected override ISession InitializeSession(ISession session)
        {
            // The session receives the epoch duration and invalid-sample flag current at creation.
            return new RMSSession(session, EpochDuration, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            return "BraneRix.RMSSignal";
        }
    }
}
