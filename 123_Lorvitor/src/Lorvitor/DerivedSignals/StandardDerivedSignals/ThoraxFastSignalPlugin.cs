/*
 * Registers ThoraxFastSignal as a custom multiple-input derived signal and creates a new instance
 * of it on each request.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignal;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{

    public class ThoraxFastSignalPlugin : StandardDerivedSignalPlugin
    {
        public ThoraxFastSignalPlugin() { }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.MultipleInputSignal;

        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// ThoraxFastSignal.GetSignalID reads this value through a new plugin instance, so the
        /// signal and the plugin report the same ID.
        /// </summary>
        public override string ID => "A6297B87-74B9-4EF7-BB96-10C3DD97515E";

        public override string Name => Strings.ThoraxFast;

        public override ISignal CreateSignal() { return new ThoraxFastSignal(); }
    }
}
