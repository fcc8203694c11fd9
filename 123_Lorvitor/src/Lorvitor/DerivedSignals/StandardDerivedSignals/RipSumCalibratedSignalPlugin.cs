/*
 * Registers the calibrated RIP sum signal as a custom-category plug-in under a fixed identifier
 * string, named after its signal type text. CreateSignal returns a new RipSumCalibratedSignal each
 * time.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipSumCalibratedSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipSumCalibratedSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "b7ad36b4-36c4-4489-bde3-354301b2042b";

		public override string Name => SignalTypes.RIPSum_CALIBRATED.Text;
	}
}
