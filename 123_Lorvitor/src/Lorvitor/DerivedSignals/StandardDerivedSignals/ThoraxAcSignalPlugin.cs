/*
 * Registers the thorax AC signal as a custom-category plug-in under the RIP thorax plug-in ID and
 * thorax label. ThoraxAcSignal.GetSignalID reads this ID, and CreateSignal returns a new
 * ThoraxAcSignal.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class ThoraxAcSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override Version Version => new Version(1, 0, 0);

		public override string ID => SignalTypes.RIPThorax.PluginId;

		public override string Name => Lorvitor.CommonStrings.Strings.Label_Thorax;

		public override ISignal CreateSignal()
		{
			return new ThoraxAcSignal();
		}
	}
}
