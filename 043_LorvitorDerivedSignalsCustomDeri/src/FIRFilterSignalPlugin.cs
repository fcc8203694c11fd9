using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using System;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the FIR filter channel, classed as a filter rather than an epoch measure. ID must
	/// stay stable for saved signals to be found again.
	/// </summary>
	public sealed class FIRFilterSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.FIRFilterSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.FIRFilterName;

		/// <summary>
		/// The signal type.
		/// </summary>
		public override DeriveType DerivedType => DeriveType.Filter;

		#endregion

		#region ISignalDerivePlugin Members

		/// <summary>
		/// Creates the actual signal.
		/// </summary>
		/// <returns>
		/// The signal.
		/// </returns>
		public override ISignal CreateSignal()
		{
			return new FIRFilterCustomDerivedSignal();
		}

		#endregion

		public override string Category => Strings.CategoryFiltering;

		public override string Description => Strings.FIRFilterDescription;

		/// <summary>
		/// The filter's settings come from its own editor. The power bands it is given go unused.
		/// </summary>
		public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new FIrFilterEditor();
		}
	}
}
