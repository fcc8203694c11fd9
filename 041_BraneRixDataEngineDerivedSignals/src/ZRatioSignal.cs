/*
 * Signal exposing Z-ratio values per epoch. Initialize validates the input and sets the type,
 * label, name and custom source before the base initialization. InitializeSession wraps the source
 * in a ZRatioSession.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class ZRatioSignal : DerivedEpochSignal
    {
        public override bool Initialize()
        {
            this.ValidateInputSource();
            this.CreateSignalType("ZRatio");
            this.CreateLabel(Resources.Strings.ZRatioLabel);
            _name = "ZRatio - Derived Signal";
            SetSourceType(SourceType.Custom);
            return base.Initialize();
        }

       protected override ISession InitializeSession(ISession session)
        {
            return new ZRatioSession(session, _epochSize, HasInvalidSamples);
        }

        public override string GetSignalID()
        {
            // Same ID that ZRatioSignalPlugin reports.
            return "BraneRix.ZRatioSignal";
        }
    }
}
