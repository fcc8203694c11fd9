/*
 * Contract for a sheet that shows signals, event groups and marker keys over a shared time axis,
 * owns a signal canvas and marker selection state, and reports changes through events. Content
 * enters through the Add overloads or AddAllSignals and leaves through Remove or RemoveAll, with
 * Contains to check membership. SignalsAdded, SignalsRemoved and SignalCollectionChanged let
 * listeners follow the collection. Because it also inherits template, navigation, playback,
 * generic sheet and time-sync contracts, one implementer serves all five roles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using log4net;
using BraneRix.ParameterLibrary;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Default is the first member and so has the value 0, which means an unset field of this type
    /// reads as Default.
    /// </summary>
    public enum SingleSignalShownMode
    {
        Default,
        FadeOut,
        SingleSplitScreen
    }

    /// <summary>
    /// Every implementer must also satisfy ITemplateSheet, INavigationSheet, IPlaybackSheet, ISheet
    /// and ITimeSyncSheet.
    /// </summary>
    public interface ISignalSheet : ITemplateSheet, INavigationSheet, IPlaybackSheet, ISheet, ITimeSyncSheet
    {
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
        event EventHandler PendingTaskAdded;
        event EventHandler NoMorePendingTasks;
        event EventHandler IsVisibleChanged;

       
        /// <summary>
        /// Each content kind has a matching Add, Remove and Contains overload, chosen at compile
        /// time by the static type of the argument.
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
        void SubstitueSignal(ISignal source, ISignal newSignal);
        /// <summary>
        /// Creates a new signal sheet template
        /// </summary>
        /// <param name="views">The views to use</param>
        /// <returns>The new signal sheet template. Null, if not valid.</returns>
        ISheetViewGroup CreateDefaultSheetGroup(ISheetView[] views);
        /// <summary>
        /// BeginLoad and EndLoad take no arguments, so any state that spans a load is held by the
        /// implementer.
        /// </summary>
        void BeginLoad();
        void EndLoad();

        ISignal ActiveSignal { get; set; }
        ISignal[] Signals { get; }
        bool IsEmpty { get; }
        bool LockToWholeRecording { get; }
        bool CanShowSleepScoring { get; }
        bool IsOverviewSheet { get; }
        object Tag { get; set; }
        bool IsBordered { get; set; }
        ISignalCanvas SignalCanvas { get; }
        ISelectedAreas Selections { get; }
        Marker SelectedMarker { get; set; }
        Marker HoverMarker { get; set; }
        ISearchBoxModel SearchModel { get; }
        SignalSheetColors Colors { get; }
        bool ShowScoringWatermark { get; set; }
        bool DrawMajorGrid { get; set; }
        bool DrawMinorGrid { get; set; }
        bool CanCalculateInBackground { get; set; }
        bool SmoothTraceDrawing { get; set; }
        bool AutoCenterAfterScroll { get; set; }
        bool ShowDeletedMarkers { get; set; }
        bool AutoArrangeSignals { get; set; }
        bool LockLayout { get; set; }
        ITimeAxis TimeAxis { get; }

        /// <summary>
        /// Copy the current state of the signal sheet to the clipboard.
        /// </summary>
        void Copy();

        /// <summary>
        /// Get the signal sheet as an image
        /// </summary>
        Image GetAsImage();

        /// <summary>
        /// SignalCanvas has no setter, so callers cannot assign a canvas; within this contract,
        /// this method is where one is created at the given size.
        /// </summary>
        void CreateSignalCanvas(Size size);
        void EpochSizeChanged();
        void JumpToEpoch(int epochIdx);
        void NotifyRecordingStatusChanged();
        void NewSignalsInRecording(IEnumerable<ISignal> signal);
        SheetLink SheetLink { get; set; }
        bool SingleClickScoring { get; set; }

        /// <summary>
        /// A pending task is keyed by a Guid and carries an Action and a TimeSpan;
        /// PendingTaskAdded, NoMorePendingTasks and UpdatePendingTasks make up the rest of this
        /// pending-task surface.
        /// </summary>
        void AddPendingTask(Guid id, Action action, TimeSpan span);
        void UpdatePendingTasks();
    }
}
