/*
 * Registers the right temporalis EMG signal. CreateSignal builds an EmgTemporalisSignal with
 * EOG_E2 as the base channel and EOG_E4 as the reference channel, and gives it the EMG group's
 * right temporalis output type.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class EmgTemporalisRightSignalPlugin : StandardDerivedSignalPlugin
    {
        public EmgTemporalisRightSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "9672D89B-1658-4AA0-A9AE-F8B979F8739A";

        public override string Name => Strings.EMG_Temporalis_Right;

        public override ISignal CreateSignal()
        {
            // Name and ID are passed into the signal, so its label and its GetSignalID result
            // match this plugin.
            return new EmgTemporalisSignal(
                SignalTypes.EOG_E2,
                SignalTypes.EOG_E4,
                SignalType.Parse(SignalTypes.GroupEmg, SignalTypes.NameValue.EMGTemporalisRight),
                Name,
                ID);
        }
    }
}
