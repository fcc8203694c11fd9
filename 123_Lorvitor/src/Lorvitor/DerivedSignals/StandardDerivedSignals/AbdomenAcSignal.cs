/*
 * Derives the abdomen belt AC channel from the raw abdomen belt signal. OnSetSignals adds the raw
 * belt as the only source. CreateSession wraps that one session in a RespiratorySession built from
 * fixed numeric settings. OnInitialize sets the type, label, single-precision format and volt
 * unit, and sets the output rate to one eighth of the source rate.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Base;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class AbdomenAcSignal : CachedFileMultipleInputSignal
    {
        public AbdomenAcSignal() => OnInitialize();

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.OnlineSingleSource);

            Info.Type = SignalTypes.AbdomenBeltAC;
            Info.Label = Strings.Label_Abdomen;
            Info.Format = DataFormat.DataFormatSingle;
            Info.Unit = Strings.UnitVolt;
            // Type, label, format and unit are already set before this check, so they stay set
            // when it fails and only the sampling rate is left unchanged.
            if (Sources.Length != 1)
            {
                return false;
            }

            var source = Sources.First();

            // Example: a 512 Hz raw belt gives 64 Hz here.
            Info.SamplingRate = source.Info.SamplingRate / 8d;

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            var abdomen = signals?[SignalTypes.AbdomenBeltRaw];
            if (abdomen == null)
            {   // Signal parameters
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

            // AbdomenFastSignal passes the same 2E-7, 2E-3 and 1868, but uses 10 and 6 in the
            // middle and has no final 8.
            return new RespiratorySession(
                sessions, 
                2E-7, 
                2E-3,
                7,
                3,
                1868,
                8
                );
        }

        public override string GetSignalID() {
            return (new AbdomenAcSignalPlugin() as DerivedSignalPlugin).ID;
        }
    }
}
