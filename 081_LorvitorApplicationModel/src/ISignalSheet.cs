/*
 * Combines ISheet, ITemplateSheet, INavigationSheet, IPlaybackSheet and ITimeSyncSheet into a
 * sheet that holds signals, event groups and marker keys. It owns a signal canvas, selections, the
 * active signal, the selected and hover markers, display flags and a time axis. It raises events
 * as signals, selection, loading, status, visibility and pending tasks change. BeginLoad and
 * EndLoad form a pair around loading.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.Drawing;

namespace Lorvitor.ApplicationModel {
	public interface ISignalSheet : ISheet, ITemplateSheet, INavigationSheet, IPlaybackSheet, ITimeSyncSheet {
		event EventHandler<SignalItemsArgs> SignalsAdded;
		event EventHandler<SignalItemsArgs> SignalsRemoved;
		event EventHandler SignalCollectionChanged;

		event EventHandler<SignalSelectionArgs> ActiveSignalChanged;
		event EventHandler<SignalSheetArgs> LoadComplete;
		event EventHandler EmptyStateChanged;
		event EventHandler<MarkerSelectionArgs> SelectedMarkerChanged;
		event EventHandler<MarkerSelectionArgs> MouseHoverMarkerChanged;

		event EventHandler<SignalSheetArgs> StatusChanged;
		event EventHandler<SignalSheetArgs> ShowDeletedMarkersChanged;
		event EventHandler SingleClickScoringChanged;
		event EventHandler SwipeModeChanged;
		event EventHandler PendingTaskAdded;
		event EventHandler NoMorePendingTasks;

		// So that we can catch when a sheet becomes visible
		event EventHandler IsVisibleChanged;

		/// <summary>
		/// Signals, event groups and marker keys each have matching Add, Remove and Contains
		/// overloads, while AddAllSignals and RemoveAll act on every signal or item at once.
		/// </summary>
		void Add(ISignal signal);
		void Add(IEventGroup markerGroup);
		void Add(MarkerKey markerKey);

		void AddAllSignals();

		void Remove(ISignal signal);
		void Remove(IEventGroup markerGroup);
		void Remove(MarkerKey markerKey);

		void RemoveAll();

		bool Contains(ISignal signal);
		bool Contains(IEventGroup group);
		bool Contains(MarkerKey key);

		/// <summary>
		/// Takes the signal already in the sheet first and the signal that replaces it second.
		/// </summary>
		void SubstitueSignal(ISignal source, ISignal newSignal);

		ISignal ActiveSignal { get; set; }
		ISignal[] Signals { get; }

		ISheetViewGroup CreateDefaultSheetGroup(ISheetView[] views);

		bool IsEmpty { get; }

		bool LockToWholeRecording { get; }

		bool CanShowSleepScoring { get; }

		ISignalCanvas SignalCanvas { get; }
		ISelectedAreas Selections { get; }
		Marker SelectedMarker { get; set; }

		Marker HoverMarker { get; set; }

		bool IsOverviewSheet { get; }

		object Tag { get; set; }

		bool IsBordered { get; set; }

		ISearchBoxModel SearchModel { get; }

		SignalSheetColors Colors { get; }

		bool ShowScoringWatermark { get; set; }
		bool ShowEpochWatermark { get; set; }
		bool ShowWatermark { get; }
		bool DrawMajorGrid { get; set; }
		bool DrawMinorGrid { get; set; }

		bool CanCalculateInBackground { get; set; }
		bool SmoothTraceDrawing { get; set; }

		bool ShowDeletedMarkers { get; set; }
		bool AutoArrangeSignals { get; set; }

		bool LockLayout { get; set; }
		void BeginLoad();
		void EndLoad();

		void Copy();

		Image GetAsImage();

		void CreateSignalCanvas(Size size);

		ITimeAxis TimeAxis { get; }

		void EpochSizeChanged();

		ISignal EcgSignal { get; }

		void JumpToEpoch(int epochIdx);
		void NotifyRecordingStatusChanged();

		void NewSignalsInRecording(System.Collections.Generic.IEnumerable<ISignal> signal);

		RecordingVariant RecordingVariant { get; }

		SheetLink SheetLink { get; set; }

		bool SingleClickScoring { get; set; }

		IndicatorLineMetadata IndicatorLineMetadata { get; }

		/// <summary>
		/// Each pending task carries a Guid, an Action delegate and a TimeSpan. PendingTaskAdded
		/// and NoMorePendingTasks signal when tasks are added and when none remain.
		/// </summary>
		void AddPendingTask(Guid id, Action action, TimeSpan span);

		void UpdatePendingTasks();
	}
}
