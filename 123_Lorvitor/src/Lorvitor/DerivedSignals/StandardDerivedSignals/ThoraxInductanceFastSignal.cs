/*
 * Derives a fast thorax inductance signal, in henries and hidden by default, from the raw thorax
 * belt signal. It uses the same calibration constants as ThoraxDcSignal, but it passes a factor of
 * 1 to RipDcSession and sets no sampling rate of its own.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class ThoraxInductanceFastSignal : MultipleInputSignal
    {
        public ThoraxInductanceFastSignal()
        {
            OnInitialize();
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Sampled);
            Info.Type = SignalTypes.ThoraxInductanceFast;
            Info.Label = Strings.SignalLabel_InductanceThoraxFast;
            Info.Unit = Strings.UnitHenry;
            Info.HideByDefault = true;

            // Without exactly one source, no scale is derived and false is returned, while the
            // settings above remain.
            if (Sources.Length != 1)
                return false;

            var source = Sources.First();
            Info.Scale = RipDcSession.ComputeCalibratedValue(source.Info.Scale, 10.62e-6, 2.263e15);

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            var source = signals?[SignalTypes.ThoraxBeltRaw];

            if (source == null)
            {
                return false;
            }

            Add(source);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // Keep these constants equal to the ones OnInitialize uses for the scale.
            return new RipDcSession(sessions, (10.62e-6), (2.263e15), 1);
        }

        public override string GetSignalID()
        {
            return new ThoraxInductanceFastSignalPlugin().ID;
        }
    }
}
