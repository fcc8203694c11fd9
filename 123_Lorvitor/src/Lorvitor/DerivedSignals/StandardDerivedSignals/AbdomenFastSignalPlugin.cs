/*
 * Registers the fast abdomen derived signal as a Y-over-time plugin in the custom category, with
 * version 1.0.0, the ID "AbdomenFast" and the matching label as its name. CreateSignal returns a
 * new AbdomenFastSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    public class AbdomenFastSignalPlugin : StandardDerivedSignalPlugin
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
                // AbdomenFastSignal.GetSignalID returns this value.
                return "AbdomenFast";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.AbdomenFast;
            }
        }

        public override ISignal CreateSignal()
        {
            // A fresh signal is built on every call.
            return new AbdomenFastSignal();
        }
    }
}
