/*
 * Registers the transcutaneous CO2 pascal signal as a custom-category plug-in under a fixed
 * identifier string, named after its signal type text. CreateSignal returns a new
 * TcCO2PascalSignal each time.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class TcCO2PascalSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new TcCO2PascalSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "0b341e37-6a22-4b76-a00e-f893e67494ba";

		public override string Name => SignalTypes.TRANSCUTANEOUS_CO2_PASCAL.Text;
	}
}
