/*
 * Registers a custom-category plugin, version 1.0.0, that creates a PulseWaveAmplitudeSignal; its
 * name is a literal, not a string resource.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class PWASignalPlugin : StandardDerivedSignalPlugin
    {
        public PWASignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // Returns a new signal on every call.
            return new PulseWaveAmplitudeSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "8AD98A46-A967-4E88-B4B6-B7CD64C6D11D";

        public override string Name => "Plethysmogram";
    }
}
