/*
 * Extends ISheetView with the settings of one drawn signal. These cover color, label, font size,
 * inversion, clipping, fill, step plot, display filters, LFF and HFF, axis lines and default
 * marker type and length. The value axis is set by low and high together. It also declares actions
 * to center, scale, shift, jump between sessions, copy and edit properties, and to respond to time
 * axis, new data and swipe changes.
 */
using System;

namespace Lorvitor.ApplicationModel {

	using Lorvitor.ComponentModel;
	using System.Drawing;

	public interface ISignalView : ISheetView {
		void AutoCenter();
		void AutoCenterValueAxis();

		void AutoScale();

		bool ClipTrace { get; set; }

		bool FillPlot { get; set; }

		bool DrawAsStepPlot { get; set; }
		bool DrawSampleSymbols { set; }

		Color SignalColor { get; set; }
		int SignalValueFontSize { get; set; }
		string Label { get; set; }

		bool ShowValues { get; set; }

		bool LockAxis { get; set; }

		bool PowerlineFilter { get; set; }
		bool EcgArtifactFilter { get; set; }
		bool FrontalSignalDisplayFilter { get; set; }

		bool Inverted { get; set; }

		double LFF { get; set; }
		double HFF { get; set; }

		IValueAxis ValueAxis { get; }

		void SetAxisLowHigh(double low, double high);

		MarkerType DefaultMarkerType { get; set; }

		TimeSpan? DefaultMarkerTypeLength { get; set; }

		void IncresePenDeflation();
		void DecreasePenDeflation();

		void ShiftSignalUp();
		void ShiftSignalDown();

		/// <summary>
		/// Copies the settings from the source. This does NOT copy views,
		/// only settings such as axis span / color / etc.
		/// </summary>
		void CopySettingsFrom(ISignalView source);

		void EditProperties();

		void JumpToNextSession();
		void JumpToPreviousSession();

		void Copy();

		void OnTimeAxisSpanChanged();

		void UpdateWithNewData();

		void InvalidatePolygonIsScaled();

		void NotifyNewSignalAdded();

		void OnNewSwipePageBegin();

		void OnStartSwiping();
		void OnStopSwiping();

		void CreateFilter();

		double[] AxisLines { get; set; }
	}
}
