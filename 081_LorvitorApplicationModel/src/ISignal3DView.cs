namespace Lorvitor.ApplicationModel {

	/// <summary>
	/// A signal view with a colour-mapped Z axis.
	/// </summary>
	public interface ISignal3DView : ISignalView {
		int Colormap { get; set; }

		double ZAxisLow { get; }
		double ZAxisHigh { get; }

		/// <summary>
		/// Sets both Z axis limits at once; ZAxisLow and ZAxisHigh are read-only.
		/// </summary>
		void SetZAxisLowHigh(double low, double high);

		string ZAxisUnit { get; set; }

		bool ShowMajorGridLines { get; set; }
	}
}
