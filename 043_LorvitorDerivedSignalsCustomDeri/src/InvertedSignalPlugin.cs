using System;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Registers the sign-inverted channel. ID must match InvertedSignal.GetSignalID.
	/// </summary>
	public sealed class InvertedSignalPlugin : CustomDerivedSignalPlugin
	{
		#region IPluginComponent Members

		/// <summary>
		/// The version.
		/// </summary>
		public override Version Version => new Version(2, 0, 0);

		/// <summary>
		/// The id.
		/// </summary>
		public override string ID => "BraneRix.InvertedSignal";

		/// <summary>
		/// The component name.
		/// </summary>
		public override string Name => Strings.InvertedLabel;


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
			return new InvertedSignal();
		}

		#endregion

		#region CustomizedDerivePlugin Members

		public override string Category => Strings.CategoryGeneral;

		/// <summary>
		/// Inversion has no settings, so an empty editor is returned.
		/// </summary>
		public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
		{
			return new NoSettingsEditor();
		}
		#endregion
	}
}
