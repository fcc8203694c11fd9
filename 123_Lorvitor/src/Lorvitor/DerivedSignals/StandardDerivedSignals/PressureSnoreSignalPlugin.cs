/*
 * Registers a custom-category derived-signal plugin, version 1.0.0, named by the snore string
 * resource, which builds a SnoreSignal.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class PressureSnoreSignalPlugin : StandardDerivedSignalPlugin
    {
        public PressureSnoreSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal is created on each call, and this class keeps no reference to it.
            return new SnoreSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "0E8A6B96-BB49-4248-80C7-EDEA5E5D17AE";

        public override string Name => Strings.SnoreName;
    }
}
