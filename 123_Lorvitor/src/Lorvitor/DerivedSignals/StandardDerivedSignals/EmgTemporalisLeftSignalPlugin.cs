/*
 * Registers the left temporalis EMG signal. CreateSignal builds an EmgTemporalisSignal with EOG_E1
 * as the base channel and EOG_E3 as the reference channel, and gives it the EMG group's left
 * temporalis output type.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class EmgTemporalisLeftSignalPlugin : StandardDerivedSignalPlugin
    {
        public EmgTemporalisLeftSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override Version Version => new Version(1, 0, 0);

        public override string ID => "EE4BBB62-F521-41E8-A96E-F50ACE0950BE";

        public override string Name => Strings.EMG_Temporalis_Left;

        public override ISignal CreateSignal()
        {
            // Name and ID are passed into the signal, so its label and its GetSignalID result
            // match this plugin.
            return new EmgTemporalisSignal(
                SignalTypes.EOG_E1,
                SignalTypes.EOG_E3,
                SignalType.Parse(SignalTypes.GroupEmg, SignalTypes.NameValue.EMGTemporalisLeft),
                Name,
                ID);
        }
    }
}
