/*
 * Registers the flattening derived signal. CreateSignal builds a FlatteningSignalBase that
 * averages over 5 breath indices, with the summary-group flattening type, the flow limitation
 * label and window mode on.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class FlatteningSignalPlugin : StandardDerivedSignalPlugin
    {
        public FlatteningSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            // The ID string passed here is what the created signal returns from GetSignalID, and
            // the label passed here is a different string resource from this plugin's Name.
            return new FlatteningSignalBase(
                5,
                SignalType.Parse(SignalTypes.GroupSummary, SignalTypes.NameValue.Flattening),
                "33ED9615-30BE-483D-95A3-61D8389AE8AC",
               Strings.FlowLimitation,
                true);
        }

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "e9bc29c6-0634-4992-9b1d-0ff7c3bb2810";

        public override string Name => Strings.Flattening;
    }
}
