/*
 * Registers the calibrated RIP flow signal as a custom-category plug-in under a fixed identifier
 * string, named after its signal type text. CreateSignal returns a new RipFlowCalibratedSignal
 * each time.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipFlowCalibratedSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipFlowCalibratedSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "32b6dc45-1ffb-4902-962f-1a58a4bdfcfb";

		public override string Name => SignalTypes.RIP_FLOW_CALIBRATED.Text;
	}
}
