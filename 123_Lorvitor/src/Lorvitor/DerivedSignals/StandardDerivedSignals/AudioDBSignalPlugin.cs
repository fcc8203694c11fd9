/*
 * Registers a plugin in the custom category whose CreateSignal builds an AudioVolumeDBSignal,
 * version 1.0.0; its display name is a literal rather than a string resource.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class AudioDBSignalPlugin : StandardDerivedSignalPlugin
    {
        public AudioDBSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal object is created on every call, and the plugin keeps no reference to
            // it.
            return new AudioVolumeDBSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "593adc00-0668-45b8-a49d-7bcb1ce7411e";

        public override string Name => "Sound (dB)";
    }
}
