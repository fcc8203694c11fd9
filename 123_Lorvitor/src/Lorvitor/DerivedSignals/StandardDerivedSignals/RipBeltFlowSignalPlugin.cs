/*
 * Registers a custom-category plug-in under a fixed identifier string, named with the RIP flow
 * label. Its CreateSignal returns a new RipBeltSumSignal on every call.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignal;
using Lorvitor.CommonStrings;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipBeltFlowSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipBeltSumSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "0a284446-6d20-4014-b987-c9b81161a6fb";

		public override string Name => Lorvitor.CommonStrings.Strings.RIPFlowName;
	}
}
