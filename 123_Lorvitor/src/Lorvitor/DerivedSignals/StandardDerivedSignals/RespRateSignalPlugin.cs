/*
 * Registers the respiration-rate derived signal as a custom-category plug-in under the
 * respiration-rate plug-in ID and label, and CreateSignal builds a new RespRateSignal on each
 * call.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RespRateSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RespRateSignal();
		}

		public override Version Version => new Version(4, 0, 0);

		public override string ID => SignalTypes.RESPIRATIONRATE.PluginId;

		public override string Name => Lorvitor.CommonStrings.Strings.Label_Resp_Rate;
	}
}
