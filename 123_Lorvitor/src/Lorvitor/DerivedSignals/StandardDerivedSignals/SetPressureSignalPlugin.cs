/*
 * Registers the set-pressure signal as a custom-category plug-in under a fixed identifier string,
 * named with the set-pressure name constant. CreateSignal builds a new SetPressureSignal per call.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class SetPressureSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new SetPressureSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "7b293bb1-28bd-4567-adf3-fc934cc2b255";

		public override string Name => SignalTypes.SET_PRESSURE_NAME;
	}
}
