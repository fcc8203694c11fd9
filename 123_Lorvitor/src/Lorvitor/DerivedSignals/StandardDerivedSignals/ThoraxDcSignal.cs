/*
 * Derives a thorax DC inductance signal, in henries, from the raw thorax belt signal that
 * OnSetSignals adds as its only source. OnInitialize takes the scale and sampling rate from that
 * source, and CreateSession builds a RipDcSession with the same two calibration constants.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class ThoraxDcSignal : MultipleInputSignal
    {
        public ThoraxDcSignal()
        {
            OnInitialize();
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Sampled);
            Info.Type = SignalTypes.ThoraxBeltDC;
            Info.Label = Strings.SignalLabel_InductanceThorax;
            Info.Unit = Strings.UnitHenry;

            // Type, label and unit are already set at this point, so they stay in place even when
            // this returns false.
            if (Sources.Length != 1)
                return false;

            var source = Sources.First();
            var currentScale = source.Info.Scale;
            Info.Scale = RipDcSession.ComputeCalibratedValue(currentScale, 10.62e-6, 2.263e15);
            // Divides by 8, the same factor CreateSession passes to RipDcSession, so change both
            // together.
            Info.SamplingRate = source.Info.SamplingRate / 8;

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
            return new RipDcSession(sessions, (10.62e-6), (2.263e15), 8);
        }

        public override string GetSignalID()
        {
            return new ThoraxDcSignalPlugin().ID;
        }
    }
}
