/*
 * Derives a fast abdomen channel, in volts, from the raw abdomen belt signal through a
 * RespiratorySession. It uses the same first three settings as the AC variant, but different
 * middle values. Unlike the AC and DC variants, it leaves the sampling rate untouched.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Base;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class AbdomenFastSignal : MultipleInputSignal
    {
        public AbdomenFastSignal() => OnInitialize();

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.OnlineSingleSource);
            Info.Type = SignalTypes.AbdomenBeltFast;
            Info.Label = Strings.AbdomenFast;
            Info.Format = DataFormat.DataFormatSingle;
            Info.Unit = Strings.UnitVolt;
            // True only when exactly one source is present. The fields above are set whatever the
            // outcome.
            return Sources.Length == 1;

        }

        protected override bool OnSetSignals(ISignals signals)
        {
            var abdomen = signals?[SignalTypes.AbdomenBeltRaw];
            if (abdomen == null)
            { // Signal parameters
                return false;
            }

            Add(abdomen);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            if (sessions.Length != 1)
            {
                return null;
            }
            // The settings here are 10 and 6, compared with 7, 3 and 8 in AbdomenAcSignal.
            return new RespiratorySession(sessions,
                2E-7,
                2E-3,
                10, 6, 1868);
        }

        public override string GetSignalID() {
            return (new AbdomenFastSignalPlugin() as DerivedSignalPlugin).ID;
        }
    }
}
