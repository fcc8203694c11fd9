/*
 * Registers PressureDcSignal as a custom-category derived-signal plugin, version 1.0.0, whose name
 * is the mask pressure label that the signal also uses.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class PressureDcSignalPlugin : StandardDerivedSignalPlugin
    {
        public PressureDcSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// PressureDcSignal.GetSignalID reads this value, so changing it also changes the signal's
        /// ID.
        /// </summary>
        public override string ID => "0bd2ff42-9a1a-460f-95eb-11c08255ce92";

        public override string Name => Strings.Label_MaskPressure;

        public override ISignal CreateSignal()
        {
            return new PressureDcSignal();
        }
    }
}
