/*
 * Registers HeartRateSignal as a custom-category derived-signal plugin, version 1.0.0, named by
 * the heart rate string resource.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.DerivedSignal;

    public class HeartRateSignalPlugin : StandardDerivedSignalPlugin
    {
        public HeartRateSignalPlugin()
        {
        }

        public override string Category => Strings.CategoryCustom;

        public override DeriveType DerivedType => DeriveType.DerivedSignal;

        public override ISignal CreateSignal()
        {
            return new HeartRateSignal();
        }

        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// This must equal the literal returned by HeartRateSignal.GetSignalID, which does not read
        /// this property.
        /// </summary>
        public override string ID => "b238ef00-126e-4cff-89bb-984ed9ae8b30";

        public override string Name => Strings.HeartRateName;
    }
}
