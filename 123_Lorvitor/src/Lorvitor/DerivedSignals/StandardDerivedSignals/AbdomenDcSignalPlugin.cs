/*
 * Registers the abdomen inductance derived signal as a Y-over-time plugin in the custom category,
 * with version 1.0.0, the ID "AbdomenZDerived" and the inductance label as its name. CreateSignal
 * returns a new AbdomenDcSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class AbdomenDcSignalPlugin : StandardDerivedSignalPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.CategoryCustom;
            }
        }

        public override DeriveType DerivedType
        {
            get
            {
                return DeriveType.DeriveYTime;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override string ID
        {
            get
            {
                // AbdomenDcSignal.GetSignalID reads this ID, so the two stay tied.
                return "AbdomenZDerived";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.SignalLabel_InductanceAbdomen;
            }
        }

        public override ISignal CreateSignal()
        {
            // Each call returns a new signal.
            return new AbdomenDcSignal();
        }
    }
}
