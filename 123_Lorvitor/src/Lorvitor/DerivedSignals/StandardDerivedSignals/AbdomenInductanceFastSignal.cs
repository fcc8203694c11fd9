/*
 * Defines a derived signal that takes the raw abdomen belt channel as its only input and serves it
 * through a RipDcSession built with two fixed constants. The constructor runs OnInitialize,
 * OnSetSignals attaches the belt channel, and CreateSession wraps the input session.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System.Linq;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class AbdomenInductanceFastSignal : MultipleInputSignal
    {
        public AbdomenInductanceFastSignal()
        {
            OnInitialize();
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Block);
            Info.Type = SignalTypes.AbdomenInductanceFast;
            Info.Label = Strings.SignalLabel_InductanceAbdomenFast;
            Info.Unit = Strings.UnitHenry;
            Info.HideByDefault = true;

            // Info.Scale is derived only when exactly one source is attached; otherwise
            // initialization returns false and the scale keeps its previous value.
            if (Sources.Length != 1)
            {
                return false;
            }

            var scale = Sources.First().Info.Scale;
            // These two constants are the same pair passed to RipDcSession in CreateSession, so
            // change them together.
            Info.Scale = RipDcSession.ComputeCalibratedValue(scale, 1.205e-05, 9.315e+14);

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            var source = signals?[SignalTypes.AbdomenBeltRaw];

            if (source == null)
            {
                return false;
            }

            Add(source);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            return new RipDcSession(sessions, 1.205e-05, 9.315e+14, 1);
        }

        public override string GetSignalID()
        {
            // The ID is read from a new plugin instance, so this signal and its plugin always
            // report the same ID.
            return new AbdomenInductanceFastSignalPlugin().ID;
        }
    }
}
