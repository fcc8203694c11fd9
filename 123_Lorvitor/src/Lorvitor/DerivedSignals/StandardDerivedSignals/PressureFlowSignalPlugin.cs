/*
 * Registers a custom-category derived-signal plugin, version 1.0.0, named by the flow string
 * resource, which builds a PressureFlowSignal.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class PressureFlowSignalPlugin : StandardDerivedSignalPlugin
    {
        public PressureFlowSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // A new signal is created on each call, and this class keeps no reference to it.
            return new PressureFlowSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "b99b0f40-8be3-428e-9a05-514c569c5ab0";

        public override string Name => Strings.FlowName;
    }
}
