/*
 * Registers PressureAcSignal as a custom-category derived-signal plugin, version 1.0.0, whose name
 * is the nasal pressure label that the signal also uses.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class PressureAcSignalPlugin : StandardDerivedSignalPlugin
    {
        public PressureAcSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// PressureAcSignal.GetSignalID reads this value, so changing it also changes the signal's
        /// ID.
        /// </summary>
        public override string ID => "45a47cef-bca7-4271-a916-84c60e7aa337";

        public override string Name => Strings.Label_NasalPressure;

        public override ISignal CreateSignal()
        {
            return new PressureAcSignal();
        }
    }
}
