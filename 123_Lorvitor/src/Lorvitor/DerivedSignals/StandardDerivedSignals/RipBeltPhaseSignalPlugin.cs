/*
 * Registers the RIP phase signal as a custom-category plug-in under a fixed identifier string,
 * named with the RIP phase label. Each CreateSignal call builds a new RipPhaseSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipBeltPhaseSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipPhaseSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "6395859c-0f96-429e-9939-00385a06aa34";

		public override string Name => Lorvitor.CommonStrings.Strings.RIPPhaseName;
	}
}
