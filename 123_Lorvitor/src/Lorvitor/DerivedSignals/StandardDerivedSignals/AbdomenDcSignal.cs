/*
 * Derives the abdomen inductance (DC) channel, in henry, from the raw abdomen belt signal.
 * OnSetSignals adds the raw belt as the only source. CreateSession wraps the sessions in a
 * RipDcSession. OnInitialize computes the display scale from the source scale, using the same two
 * constants that the session receives, and sets the output rate to one eighth of the source rate.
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
    public class AbdomenDcSignal : MultipleInputSignal
    {
        public AbdomenDcSignal() => OnInitialize();

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.OnlineSingleSource);

            Info.Type = SignalTypes.AbdomenBeltDC;
            Info.Label = Strings.SignalLabel_InductanceAbdomen;
            Info.Unit = Strings.UnitHenry;
            // Type, label and unit are set before this check, so they hold even when the scale and
            // rate are not set.
            if (Sources.Length != 1)
            {
                return false;
            }

            var source = Sources.First();

            var scaleSource = source.Info.Scale;

            // The constants 1.205E-5 and 9.315E14 match those passed to RipDcSession in
            // CreateSession. Change them in both places together.
            double scale = RipDcSession.ComputeCalibratedValue(
                scaleSource,
                1.205E-5,
                9.315E14);

            Info.Scale = scale;
            // Example: a 512 Hz source gives 64 Hz.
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
            return new RipDcSession(sessions, 1.205E-5, 9.315E14, 8);
        }

        public override string GetSignalID() {
            return (new AbdomenDcSignalPlugin() as DerivedSignalPlugin).ID;
        }
    }
}
