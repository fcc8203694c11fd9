/*
 * Registers a custom-category derived-signal plugin, version 1.0.0, named by the activity string
 * resource, which builds a GravityActivitySignal.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class GravityActivitySignalPlugin : StandardDerivedSignalPlugin
    {
        public GravityActivitySignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal is created on each call, and this class keeps no reference to it.
            return new GravityActivitySignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "1D6BC541-CF99-479D-922D-0606C5C24045";

        public override string Name => Strings.Activityname;
    }
}
