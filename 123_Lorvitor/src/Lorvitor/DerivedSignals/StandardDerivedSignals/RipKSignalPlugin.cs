/*
 * Registers the RipK signal as a custom-category plug-in under a fixed identifier string.
 * RipKSignal.GetSignalID also reads this ID, and CreateSignal returns a new RipKSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipKSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipKSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "f8d1b2c7-014f-40c1-9ca3-74c02135151e";

		public override string Name => "RipK";
	}
}
