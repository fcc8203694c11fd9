/*
 * Registers a custom-category derived-signal plugin, version 1.0.0, named by the position string
 * resource, which builds a GravityPositionSignal.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class GravityPositionSignalPlugin : StandardDerivedSignalPlugin
    {
        public GravityPositionSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal is created on each call, and this class keeps no reference to it.
            return new GravityPositionSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "1BDA4A9A-1574-49FA-9A97-E7DDF5C86E0A";

        public override string Name => Strings.PositionName;
    }
}
