/*
 * Registers the calibrated abdomen RIP signal as a custom-category plug-in under a fixed
 * identifier string. It is named after the abdomen breath-effort signal type text, and
 * CreateSignal returns a new RipAbdomenCalibratedSignal each time.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignal;
using System;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipAbdomenCalibratedSignalPlugin : StandardDerivedSignalPlugin
	{
		public override string Category => Lorvitor.CommonStrings.Strings.CategoryCustom;

		public override DeriveType DerivedType => DeriveType.PlugIn;

		public override ISignal CreateSignal()
		{
			return new RipAbdomenCalibratedSignal();
		}

		public override Version Version => new Version(1, 0, 0);

		public override string ID => "051a4914-c524-40d5-bafc-a24720c5ffd5";

		public override string Name => SignalTypes.BREATH_EFFORT_ABDOMEN.Text;
	}
}
