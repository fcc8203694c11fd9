using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Contract for the drawing surface of a signal sheet that holds its sheet views, scoring
    /// caret, compare scorings and dock panes. Views are added as the concrete SheetView but
    /// removed and returned as ISheetView.
    /// </summary>
    public interface ISignalCanvas
    {
        /// <summary>
        /// Fired when the mouse is in a caret drag operation.
        /// </summary>
        event EventHandler ScoringCaretChanged;

        /// <summary>
        /// Indended for UI usage.
        /// </summary>
        event EventHandler CompareScoringsViewChanged;

        /// <summary>
        /// Indended for UI usage.
        /// </summary>
        event EventHandler ToolDockStatusChanged;

        /// <summary>
        /// Indended for UI usage.
        /// </summary>
        event EventHandler DoubleClickOnNoteMarker;

        /// <summary>
        /// Indended for UI usage.
        /// </summary>
        event EventHandler<EventPropertiesEventArgs> EventProperties;

        /// <summary>
        /// Add a new signal view to the sheet canvas.
        /// </summary>
        /// <param name="view">The sheet view to be added</param>
        void AddView(SheetView view);

        /// <summary>
        /// Remove a sheet view from the sheet canvas.
        /// </summary>
        /// <param name="view">The sheet view to be removed</param>
        void RemoveView(ISheetView view);

        /// <summary>
        /// Remove all sheet views.
        /// </summary>
        void RemoveViews();

        /// <summary>
        /// Retrieve the signal view of a signal
        /// </summary>
        /// <param name="signal">The signal</param>
        /// <returns>The signal view. Null, if signal unavailable.</returns>
        ISignalView GetView(ISignal signal);

        /// <summary>
        /// Retrieve the sheet view of a marker via its key
        /// </summary>
        /// <param name="key">The marker key</param>
        /// <returns>The signal view. Null, if signal key not availabe</returns>
        ISheetView GetView(MarkerKey key);

        /// <summary>
        /// Retrieve the sheet view of a event group.
        /// </summary>
        /// <param name="group">The interval group</param>
        /// <returns>The sheet view. Null, if interval group not available.</returns>
        ISheetView GetView(IEventGroup group);

        /// <summary>
        /// Retrieve sheet views.
        /// </summary>
        ISheetView[] Views { get; }

        /// <summary>
        /// Locate a sheet view by its ID.
        /// </summary>
        /// <param name="id">The id of the sheet view</param>
        /// <returns>The sheet view</returns>
        ISheetView FindSheetView(Guid id);

        /// <summary>
        /// Arrange all signals
        /// </summary>
        void ArrangeSignals();

        /// <summary>
        /// Arrange overlapping signal sheet views.
        /// </summary>
        void ArrangeOverlappingSignals();

        /// <summary>
        /// Automatically fit all signals
        /// </summary>
        void FitAllSignals();

        /// <summary>
        /// Center the value axis center shown in the value axis depicter with the visible signal.
        /// </summary>
        void CenterSignals();

        /// <summary>
        /// Scale all signals to usable value.
        /// </summary>
        void ScaleSignals();

        /// <summary>
        /// Call this method, before you move the position of the sheet view. e.g called in the splitter move
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// Call this method, when you are finished moving. e.g called in the splitter move.
        /// </summary>
        void ResumeLayout();

        /// <summary>
        /// Update the sheet views, if the axis span is changed.
        /// </summary>
        void OnAxisSpanChanged();

        /// <summary>
        /// Initialzie the canvas with a signal sheet
        /// </summary>
        /// <param name="sheet">The signal sheet</param>
        void Initialize(ISignalSheet sheet);

        /// <summary>
        /// Prepare for closing.
        /// </summary>
        void Closing();

        /// <summary>
        /// Get a thumbnail of the sheet canvas.
        /// </summary>
        /// <param name="thumbnailSize">Size of the thumbnail.</param>
        /// <param name="axisWidth">The axis width</param>
        /// <returns>A thumb nail image</returns>
        Image GetThumbnail(Size thumbnailSize, int axisWidth);

        /// <summary>
        /// Draw the canvas into a graphics canvas.
        /// </summary>
        /// <param name="canvas">The canvas</param>
        /// <param name="axisWidth">Width of the axis width.</param>
        /// <param name="printing">True, if draw for printing.</param>
        /// <param name="drawOnlySignals">True, if only draw signals, but not the entire signal sheet</param>
        void DrawTo(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals);

        /// <summary>
        /// Perform scoring via a key press
        /// </summary>
        /// <param name="keys">The pressed key</param>
        void ScoreKey(Keys keys);

        /// <summary>
        /// Perform scoring via an event type.
        /// </summary>
        /// <param name="type"></param>
        void ScoreType(IEventType type);

        /// <summary>
        /// Call this method to delete all selected markers.
        /// </summary>
        void DeleteSelectedMarkers();

        /// <summary>
        /// Clear all compare scoring groups
        /// </summary>
        void ClearCompareScoringGroups();

        /// <summary>
        /// Retrieve the currently compared to scoring groups.
        /// </summary>
        IScoringGroup[] CompareScoringGroups { get; }

        /// <summary>
        /// Add a new compare scoring group. This will cause the compare scorings to be drawn on top of the signal.
        /// </summary>
        /// <param name="group">The scoring group</param>
        void AddScoringCompareGroup(IScoringGroup group);

        /// <summary>
        /// Remove a scoring compare group.
        /// </summary>
        /// <param name="groupName">The scoring group name</param>
        void RemoveCompareScoringGroup(string groupName);

        /// <summary>
        /// Goto the next signal in the sheet.
        /// </summary>
        void GotoNextSignal();

        /// <summary>
        /// Goto the previous signal in the sheet.
        /// </summary>
        void GotoPreviousSignal();

        /// <summary>
        /// Clear the single click marker, if there is any.
        /// </summary>
        void ClearSingleClickMarker();

        /// <summary>
        /// If true, signal are automatically version scaled to fill out the available visible area.
        /// </summary>
        bool ScaleAllInProgress { get; set; }

        /// <summary>
        /// Get or set wether the axis pane borders should be drawn or not.
        /// </summary>
        bool DrawAxisPaneBorders { get; set; }

        /// <summary>
        /// Get or set the marker having the focus.
        /// </summary>
        Marker FocusMarker { get; set; }

        /// <summary>
        /// Get the signal sheet views which has focus.
        /// </summary>
        ISheetView FocusView { get; }

        /// <summary>
        /// Get or set the preferred size of the canvas.
        /// </summary>
        Size Size { get; set; }

        /// <summary>
        /// Retrieve the layers height. This is the sum of all signal sheets in the canvas.
        /// </summary>
        int LayersHeight { get; }

        /// <summary>
        /// Retrieve the parent sheet.
        /// </summary>
        ISignalSheet Sheet { get; }

        /// <summary>
        /// Get the scoring caret for the canvas.
        /// </summary>
        ScoringCaret ScoringCaret { get; set; }

        /// <summary>
        /// Call this method, if the scoring caret has changed.
        /// </summary>
        void UpdateCaretDesiredPos();

        /// <summary>
        /// Get or set wether the top dock pane is open.
        /// </summary>
        bool TopDockOpen { get; set; }

        /// <summary>
        /// Get or set wether the bottom dock pane is open.
        /// </summary>
        bool BottomDockOpen { get; set; }

        /// <summary>
        /// Get the view start position.
        /// </summary>
        int ViewStartPosY { get; }

        /// <summary>
        /// Get the signal sheet splitter size.
        /// </summary>
        int SplitSize { get; set; }

        /// <summary>
        /// Get the left boundary location of the canvas.
        /// </summary>
        long XLocation { get; }

        /// <summary>
        /// Apply a specific sleep stage to a portion starting from DateTime and MarkerType in the signal sheet. 
        /// It will be applied to all visible signal view sheets in the canvas.
        /// </summary>
        /// <param name="from">Starting time</param>
        /// <param name="to">end time</param>
        /// <param name="type">Marker type</param>
        void SleepStageArea(DateTime from, DateTime to, MarkerType type);

        /// <summary>
        /// Apply a specified sleep stage to an epoch in the signal sheet. 
        /// It will be applied to all visible signal view sheets in the canvas.
        /// </summary>
        /// <param name="epochIdx">The epoch index</param>
        /// <param name="type">The marker type</param>
        void SleepStageEpoch(int epochIdx, MarkerType type);

        /// <summary>
        /// Get or set the cursor to use.
        /// </summary>
        Cursor Cursor { get; set; }

        /// <summary>
        /// Zooms the time axis to the given interval. Pass from earlier than to, since both are
        /// times on one axis.
        /// </summary>
        void ZoomToArea(DateTime from, DateTime to);
        /// <summary>
        /// Reverses a zoom on the time axis.
        /// </summary>
        void ZoomOut();

        /// <summary>
        /// Gives keyboard focus to the canvas so that key scoring through ScoreKey reaches it.
        /// </summary>
        void Focus();
    }
}
