/*
 * Exposes a raw pressure channel unchanged as the mask pressure signal. OnSetSignals picks the raw
 * mask pressure channel or else the generic raw pressure channel, and CreateSession wraps that
 * single input in an IdentitySession.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class PressureDcSignal : MultipleInputSignal
    {
        public PressureDcSignal()
        {
            this.OnInitialize();
        }

        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.Block);
            this.Info.Type = SignalTypes.MaskPressure;
            this.Info.Label = Strings.Label_MaskPressure;

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // RawMaskPressure is tried first and RawPressure second; a null set returns false
            // through the null-conditional lookups.
            var nasal = signals?[SignalTypes.RawMaskPressure];

            if (nasal != null)
            {
                this.Add(nasal);

                return true;
            }

            var pressure = signals?[SignalTypes.RawPressure];

            if (pressure != null)
            {
                this.Add(pressure);

                return true;
            }

            return false;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // Only a single source session is accepted; otherwise null is returned.
            if (sessions.Length != 1)
            {
                return null;
            }

            return new IdentitySession(sessions);
        }

        public override string GetSignalID()
        {
            // The ID is read from a new plugin instance, so this signal and its plugin report the
            // same ID.
            return new PressureDcSignalPlugin().ID;
        }
    }
}
