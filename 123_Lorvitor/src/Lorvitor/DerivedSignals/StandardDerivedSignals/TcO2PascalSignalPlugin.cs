/*
 * Registers the transcutaneous O2 pascal signal as a custom-category plug-in under a fixed
 * identifier string, named after its signal type text. CreateSignal returns a new TcO2PascalSignal
 * each time.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class TcO2PascalSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new TcO2PascalSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "e5dfe228-19f2-4b1b-9919-f622aabfffca";

		public override string Name => SignalTypes.TRANSCUTANEOUS_O2_PASCAL.Text;
	}
}
