/*
 * Derives a tracheal pressure signal, labelled as nasal pressure, from one raw pressure channel
 * through a RespiratorySession. Its output type is the one FlatteningSignalBase.SetSignals looks
 * up first.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class PressureAcSignal : CachedFileMultipleInputSignal
    {
        public PressureAcSignal()
        {
            this.OnInitialize();
        }

        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.Block);
            this.Info.Type = SignalType.Parse(
                SignalTypes.GroupPressure,
                SignalTypes.NameValue.Tracheal);
            this.Info.Label = Strings.Label_NasalPressure;

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // A raw nasal pressure channel is preferred and a generic raw pressure channel is the
            // fallback; a null set reaches false through the null-conditional lookups.
            var nasal = signals?[SignalTypes.RawNasalPressure];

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
            // Exactly one source session is required; otherwise no session is built.
            if (sessions.Length != 1)
            {
                return null;
            }

            return new RespiratorySession(sessions, 0.05, 10, 10, 3);
        }

        public override string GetSignalID()
        {
            // The ID is read from a new plugin instance, so this signal and its plugin report the
            // same ID.
            return new PressureAcSignalPlugin().ID;
        }
    }
}
