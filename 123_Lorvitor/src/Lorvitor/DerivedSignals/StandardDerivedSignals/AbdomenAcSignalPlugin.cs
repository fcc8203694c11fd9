/*
 * Registers the abdomen AC derived signal as a Y-over-time plugin in the custom category, with
 * version 1.0.0, the ID "RIPAbdomen" and the abdomen label as its name. CreateSignal returns a new
 * AbdomenAcSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class AbdomenAcSignalPlugin : StandardDerivedSignalPlugin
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
                // AbdomenAcSignal.GetSignalID returns this value, so changing it also changes that
                // signal's ID.
                return "RIPAbdomen";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.Label_Abdomen;
            }
        }

        public override ISignal CreateSignal()
        {
            // Each call builds a separate signal instance.
            return new AbdomenAcSignal();
        }

    }
}
