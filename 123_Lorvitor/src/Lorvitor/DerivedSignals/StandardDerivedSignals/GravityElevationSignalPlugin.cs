/*
 * Registers a custom-category derived-signal plugin, version 1.0.0, named by the elevation string
 * resource, which builds a GravityElevationSignal.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class GravityElevationSignalPlugin : StandardDerivedSignalPlugin
    {
        public GravityElevationSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal is created on each call, and this class keeps no reference to it.
            return new GravityElevationSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "E554996C-D5CF-4495-BAE5-EEAC1E704F47";

        public override string Name => Strings.ElevationName;
    }
}
