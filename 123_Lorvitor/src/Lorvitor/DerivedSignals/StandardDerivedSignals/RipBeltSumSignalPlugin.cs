/*
 * Registers the RIP sum signal as a custom-category plug-in under a fixed identifier string, named
 * with the RIP sum label. Each CreateSignal call builds a new RipSumSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignal;
using Lorvitor.CommonStrings;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipBeltSumSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipSumSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "387e9e15-4c51-4582-a66e-f681b8f1b5be";

		public override string Name => Lorvitor.CommonStrings.Strings.RIPSumName;
	}
}
