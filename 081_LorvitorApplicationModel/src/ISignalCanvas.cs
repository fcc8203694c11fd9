/*
 * Declares the drawing surface behind a signal sheet. It holds sheet views, finds them by signal,
 * marker key, event group or id, and arranges, fits, centers and scales them. Initialize ties it
 * to an ISignalSheet, Closing ends that use, and SuspendLayout and ResumeLayout form a pair. It
 * draws to a Graphics for screen or print, scores from keys or event types, zooms, and stages time
 * ranges or epochs. It also keeps a focus marker, compare scoring groups and a scoring caret, and
 * raises events when these change.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {

	public interface ISignalCanvas {
		event EventHandler ScoringCaretChanged;
		event EventHandler CompareScoringsViewChanged;
		event EventHandler<DockStatusChangedEventArgs> ToolDockStatusChanged;
		event EventHandler DoubleClickOnNoteMarker;
		event EventHandler<EventPropertiesEventArgs> EventProperties;
		event EventHandler<SettingsTabRequestedEventArgs> SettingsTabRequested;

		/// <summary>
		/// AddView takes a concrete SheetView, while RemoveView and the lookups work with the
		/// ISheetView interface.
		/// </summary>
		void AddView(SheetView view);
		void RemoveView(ISheetView view);

		void RemoveViews();

		/// <summary>
		/// The signal overload returns the narrower ISignalView, while the marker key and event
		/// group overloads return ISheetView.
		/// </summary>
		ISignalView GetView(ISignal signal);
		ISheetView GetView(MarkerKey key);
		ISheetView GetView(IEventGroup group);
		ISheetView[] Views { get; }
		ISheetView FindSheetView(Guid id);

		void ArrangeSignals();
		void ArrangeOverlappingSignals();
		void FitAllSignals();
		void CenterSignals();
		void ScaleSignals();

		void SuspendLayout();
		void ResumeLayout();

		void OnAxisSpanChanged();

		void Initialize(ISignalSheet sheet);
		void Closing();

		Image GetThumbnail(Size thumbnailSize, int axisWidth);
		/// <summary>
		/// Every drawing method takes the same axis width and the same flags for printing and for
		/// drawing only signals.
		/// </summary>
		void DrawTo(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals);
		void DrawBookmark(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals);
		void DrawSignalSheet(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals);
		void DrawOverviewSheet(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals);

		void ScoreKey(Keys keys);
		void ScoreType(IEventType type);
		void DeleteSelectedMarkers();

		void ClearCompareScoringGroups();
		void AddScoringCompareGroup(IScoringGroup group);
		void RemoveCompareScoringGroup(string groupName);

		void GotoNextSignal();
		void GotoPreviousSignal();
		void ClearSingleClickMarker();

		IScoringGroup[] CompareScoringGroups { get; }


		/// <summary>
		/// By keeping track of this we can shortcut drawing of axis-lines as every signalview will draw where
		/// it scaled in case of an axis change.
		/// </summary>
		bool ScaleAllInProgress { get; set; }

		bool DrawAxisPaneBorders { get; set; }

		Marker FocusMarker { get; set; }
		ISheetView FocusView { get; }

		Size Size { get; set; }
		int LayersHeight { get; }

		bool TopDockOpen { get; set; }
		bool BottomDockOpen { get; set; }

		int ViewStartPosY { get; }
		int SplitSize { get; set; }

		long XLocation { get; }

		Cursor Cursor { get; set; }

		void Focus();

		void ZoomToArea(DateTime from, DateTime to);
		void ZoomOut();

		void SleepStageArea(DateTime from, DateTime to, MarkerType type);
		void SleepStageEpoch(int epochIdx, MarkerType type);

		ISignalSheet Sheet { get; }

		/// <summary>
		/// ScoringCaret, caret that represents the current scoring anchor position for the signalsheet of this signalcanvas.
		/// </summary>
		ScoringCaret ScoringCaret { get; set; }

		void UpdateCaretDesiredPos();
	}
}
