/*
 * Derives a fast thorax belt signal, in volts and stored as 16-bit integers, from the raw thorax
 * belt signal. Unlike the inductance signals, it takes no scale or rate from its source, and
 * CreateSession builds a RespiratorySession from the single input session.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class ThoraxFastSignal : MultipleInputSignal
    {
        public ThoraxFastSignal()
        {
            OnInitialize();
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Sampled);
            Info.Type = SignalTypes.ThoraxBeltFast;
            Info.Label = Strings.ThoraxFast;
            Info.Format = DataFormat.Int16;
            Info.Unit = Strings.UnitVolt;

            return Sources.Length == 1;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // Null signals or a missing raw thorax belt both give null here, so nothing is added
            // and false is returned.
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
            // Any session count other than one yields null instead of a session.
            if(sessions.Length != 1)
            {
                return null;
            }

            return new RespiratorySession(sessions, 200e-9, 0.002, 10, 6, 1080);
        }

        public override string GetSignalID()
        {
            return new ThoraxFastSignalPlugin().ID;
        }
    }
}
