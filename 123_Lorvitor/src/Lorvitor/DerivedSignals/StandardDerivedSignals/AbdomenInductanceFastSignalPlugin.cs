/*
 * Registers AbdomenInductanceFastSignal as a derived-signal plugin in the custom category, with
 * version 1.0.0 and the same label resource the signal uses.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;
    using Strings = Lorvitor.CommonStrings.Strings;

    public class AbdomenInductanceFastSignalPlugin : StandardDerivedSignalPlugin
    {
        public AbdomenInductanceFastSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// AbdomenInductanceFastSignal.GetSignalID reads this value, so changing it also changes
        /// the signal's ID.
        /// </summary>
        public override string ID => "2375dea8-919b-419f-b270-66879d29e2cc";

        public override string Name => Strings.SignalLabel_InductanceAbdomenFast;

        public override ISignal CreateSignal()
        {
            // Each call returns a new signal, which initializes itself in its constructor.
            return new AbdomenInductanceFastSignal();
        }
    }
}
