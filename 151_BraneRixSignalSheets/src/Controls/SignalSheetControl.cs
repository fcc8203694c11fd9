/*
 * Hosts a signal sheet in a scrollable canvas and keeps the horizontal scrollbar, the sheet's time
 * axis and live-recording playback in step. SetDocument unwires any previous sheet, builds a
 * time-axis guide, hands the canvas to the new sheet and subscribes to sheet, time-axis, workspace
 * and marker-service events. Scrollbar moves set the axis Low time, and axis changes set the
 * scrollbar back; the _listenToValueChanged and _updatingScrollBars flags stop each side from
 * reacting to the other's writes. Mouse wheel, arrow keys and scrollbar drags move the axis; user
 * scrolling leaves playback, and reaching the end of a recording resumes it. Marker events and
 * analysis-period changes redraw only what is visible.
 */
#nullable disable
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SignalProcessing;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Controls;

[System.ComponentModel.DesignTimeVisible(false)]
public class SignalSheetControl : CanvasControl
{
    private static readonly ILog Logger = LogManager.GetLogger("SignalSheetControl");

    private ISignalSheet _signalSheet;

    /// <summary>
    /// Tooltip that shows hover text for markers; emptied again whenever user scrolling ends or the
    /// hover selection clears.
    /// </summary>
    private readonly System.Drawing.Html.HtmlToolTip _toolTip;

    private TimeAxisGuide _timeAxisGuide;

    /// <summary>
    /// True from the first scroll event of a scrollbar drag until its EndScroll; while set,
    /// UpdateHScrollbar leaves the bar alone and playback is not resumed.
    /// </summary>
    private bool _inScrolling;
    /// <summary>
    /// Cleared while code writes HScrollbar.Value itself, so HScrollbarValueChanged does not treat
    /// that write as a user move and push it back into the time axis.
    /// </summary>
    private bool _listenToValueChanged = true;
    private InstructionPanel _instructionPanel;

    #region Constructor

    /// <summary>
    ///     Default constructor.
    /// </summary>
    public SignalSheetControl()
    {
        // AutoPopDelay is in milliseconds, so a marker tooltip stays up for 30 seconds. The Idle
        // handler runs once after the control is first idle, to decide whether the instruction
        // panel is needed.
        _toolTip = new System.Drawing.Html.HtmlToolTip();
        System.Windows.Forms.Application.Idle += OnApplicationIdle;
        _toolTip.UseAnimation = true;
        _toolTip.UseFading = true;
        _toolTip.AutoPopDelay = 30000;
    }

    #endregion

    #region Event Handlers

    private void OnApplicationIdle(object sender, EventArgs e)
    {
        // Unsubscribes at once so the panel check runs a single time per subscription;
        // OnSheetEmptyStateChanged subscribes again when the sheet's empty state flips.
        System.Windows.Forms.Application.Idle -= OnApplicationIdle;
        UpdateInstructionPanel();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Takes keyboard focus on click so OnKeyDown receives the arrow and Home keys.
        Focus();
        base.OnMouseDown(e);
    }

    private void OnHandleWorkspacePlaybackModeChanged(object sender, EventArgs e)
    {
        // Playback mode changes may be raised off the UI thread, so the guide and scrollbar are
        // updated through InvokeIfRequired.
        this.InvokeIfRequired(() =>
        {
            _timeAxisGuide.UpdateLineIndicator();
            UpdateHScrollbar();
        });
    }

    protected override void ScrollWindow(Control control, int xAmount, int yAmount, Rectangle clipRect,
        bool bErase, bool smoothScroll)
    {
        // In Locked playback mode the horizontal part of a scroll is dropped, so the view stays
        // put in time while vertical scrolling still applies.
        if (_signalSheet.PlayBackMode == PlayBackMode.Locked)
        {
            xAmount = 0;
        }

        base.ScrollWindow(control, xAmount, yAmount, clipRect, bErase,
            smoothScroll);
    }

    private void OnAxisMinChanged(object sender, AxisMinMaxTimeArgs e)
    {
        // Only a change of the axis minimum needs the scrollbar rebuilt, since the thumb position
        // is measured from Min.
        if (e.MinTimeChanged)
        {
            UpdateHScrollbar();
        }
    }

    private void OnAxisMinMaxChanged(object sender, EventArgs e)
    {
        UpdateHScrollbar();
    }

    private void OnSheetEmptyStateChanged(object sender, EventArgs eventArgs)
    {
        // Defers the instruction panel update to the next idle moment rather than running it
        // inside the sheet's event.
        Application.Idle += OnApplicationIdle;
    }

    /// <summary>
    /// Shows the sheet: it takes the control's canvas (its setter initializes the canvas with the sheet), the
    /// time-axis guide follows it, and the control listens to it.
    /// (In no part; written from SignalLayoutContainer's calls and the fields the control's handlers use.)
    /// </summary>
    public void SetDocument(ISignalSheet sheet)
    {
        // Must run before the fields are replaced: UnwireDocument detaches from the old sheet and
        // closes the old time-axis guide through these same fields.
        UnwireDocument();
        _signalSheet = sheet;
        _timeAxisGuide = new TimeAxisGuide(sheet);
        // A concrete SignalSheet gets the canvas through its own property; any other ISignalSheet
        // has the canvas initialized with it directly.
        if (sheet is Core.SignalSheet signalSheet) signalSheet.SignalCanvas = SignalCanvas; else SignalCanvas.Initialize(sheet);
        WireDocument();
    }

    private void WireDocument()
    {
        _signalSheet.MouseHoverMarkerChanged += MouseHoverMarkerChanged;
        // Each subscription here has a matching removal in UnwireDocument; adding one without the
        // other leaves the old sheet calling into this control.
        _signalSheet.Workspace.Recording.Scorings.Active.QuerySourceChanged += OnPerspectiveChanged;
        _signalSheet.Workspace.Periods.AnalysisPeriodsChanged += OnAnalysisPeriodsChanged;
        _signalSheet.TimeAxis.AxisSpanChanged += OnTimeAxisWindowSpanChanged;
        _signalSheet.TimeAxis.AxisTimeChanged += OnAxisTimeChanged;
        _signalSheet.TimeAxis.DelayedAxisMinMaxChanged += OnAxisMinMaxChanged;
        _signalSheet.TimeAxis.AxisMinMaxChanged += OnAxisMinChanged;
        _signalSheet.SingleClickScoringChanged += OnSingleClickScoringChanged;
        _signalSheet.TimeAxis.AxisInitialized += TimeAxisInitialized;
        _signalSheet.Workspace.DeviceStatusChanged += OnRecordingDeviceStatusChanged;

        // Marker changed service
        var markerChangeService =
            ((IServiceProvider)_signalSheet.Workspace).GetService(typeof(IMarkerChangedService)) as
                IMarkerChangedService;
        // The marker service is optional: with no service registered, marker add, remove and
        // modify events simply do not reach this control.
        if (markerChangeService != null)
        {
            markerChangeService.MarkerAdded += MarkerAdded;
            markerChangeService.MarkerRemoved += MarkerRemoved;
            markerChangeService.MarkerModified += MarkerModified;
        }

        _signalSheet.PlayBackModeChanged += OnHandleWorkspacePlaybackModeChanged;
        _signalSheet.EmptyStateChanged += OnSheetEmptyStateChanged;

        _signalSheet.Workspace.RecordingStatusChanged += OnWorkspaceRecordingStatusChanged;
    }

    private void OnAnalysisPeriodsChanged(object sender, EventArgs e)
    {
        // The cached interval markers are dropped and the canvas redrawn on the UI thread, so
        // period changes made elsewhere show at once.
        this.InvokeIfRequired(() =>
        {
            SignalCanvas.MarkerLayer.ClearIntervalMarkers();
            SignalCanvas.Redraw();
        });
    }

    private void TimeAxisInitialized(object sender, EventArgs e)
    {
        var timeAxis = _signalSheet.TimeAxis;
        UpdateHScrollbar();
        var span = timeAxis.Span;
        var offset = timeAxis.Low - timeAxis.Min;
        // Converts the axis start into a scrollbar position: the share of the full span before
        // Low, scaled to ScrollResolution. For a 3600 s span, Low 900 s after Min and a resolution
        // of 1000, the value is 250. The result is clamped to 0..Maximum.
        var fPos = (offset.TotalSeconds / span.TotalSeconds) * Canvas.ScrollResolution;
        HScrollbar.Value = Math.Max(0, Math.Min((int)fPos, HScrollbar.Maximum));
        var pos = SignalCanvas.TimeAxis.DateToPixel(timeAxis.Low);
        Canvas.XLocation = pos;
    }

    private void OnRecordingDeviceStatusChanged(object sender, EventArgs e)
    {
        // Events from the recording device may arrive on another thread; the handler re-posts
        // itself to the UI thread and then repaints at once with Invalidate followed by Update.
        if (InvokeRequired)
        {
            // Invoke it.
            BeginInvoke(new Action<object, EventArgs>(OnRecordingDeviceStatusChanged), sender, e);
            return;
        }

        Invalidate();
        Update();
    }

    private void OnSingleClickScoringChanged(object sender, EventArgs e)
    {
        // Keeps the control's AlwaysUseFullScroll in line with the sheet's single-click scoring
        // setting.
        AlwaysUseFullScroll = _signalSheet.SingleClickScoring;
    }

    private void OnWorkspaceRecordingStatusChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            // Marshals to the UI thread, then lets the sheet react to the recording status change.
            BeginInvoke((Action)(() =>
            {
                OnWorkspaceRecordingStatusChanged(sender, e);
            }));

            return;
        }

        _signalSheet.NotifyRecordingStatusChanged();
    }

    public void UnwireDocument()
    {
        // Does nothing when no sheet has been set yet. Scorings and Periods are checked for null
        // before detaching from them.
        if (_signalSheet != null)
        {
            _signalSheet.MouseHoverMarkerChanged -= MouseHoverMarkerChanged;
            _signalSheet.TimeAxis.AxisSpanChanged -= OnTimeAxisWindowSpanChanged;
            _signalSheet.TimeAxis.AxisTimeChanged -= OnAxisTimeChanged;
            _signalSheet.TimeAxis.DelayedAxisMinMaxChanged -= OnAxisMinMaxChanged;
            _signalSheet.TimeAxis.AxisMinMaxChanged -= OnAxisMinChanged;
            _signalSheet.SingleClickScoringChanged -= OnSingleClickScoringChanged;
            _signalSheet.Workspace.RecordingStatusChanged -= OnWorkspaceRecordingStatusChanged;
            _signalSheet.TimeAxis.AxisInitialized -= TimeAxisInitialized;
            _signalSheet.Workspace.DeviceStatusChanged -= OnRecordingDeviceStatusChanged;
            if (_signalSheet.Workspace.Recording.Scorings != null)
            {
                _signalSheet.Workspace.Recording.Scorings.Active.QuerySourceChanged -= OnPerspectiveChanged;
            }

            if (_signalSheet.Workspace.Periods != null)
            {
                _signalSheet.Workspace.Periods.AnalysisPeriodsChanged -= OnAnalysisPeriodsChanged;
            }

            var mks = ((IServiceProvider)_signalSheet.Workspace).GetService(typeof(IMarkerChangedService)) as
                IMarkerChangedService;
            if (mks != null)
            {
                mks.MarkerAdded -= MarkerAdded;
                mks.MarkerRemoved -= MarkerRemoved;
                mks.MarkerModified -= MarkerModified;
            }

            _signalSheet.EmptyStateChanged -= OnSheetEmptyStateChanged;
            _signalSheet.PlayBackModeChanged -= OnHandleWorkspacePlaybackModeChanged;
            // Tells the guide its sheet is going away; SetDocument creates a fresh guide for the
            // next sheet.
            _timeAxisGuide.SheetClosing();
        }
    }

    private void UpdateInstructionPanel()
    {
        // A null sheet falls to the else branch, so the panel is removed whenever there is no
        // empty sheet to explain.
        if (_signalSheet is { IsEmpty: true })
        {
            if (_instructionPanel == null)
            {
                _instructionPanel = new InstructionPanel();
                _instructionPanel.AutoSize = true;
                _instructionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                // The panel is placed 20 pixels in from the right edge and 50 down, and the
                // Top|Right anchor keeps it there as the control resizes.
                _instructionPanel.Location = new Point(this.Width - _instructionPanel.Width - 20, 50);
                _instructionPanel.BackColor = Color.WhiteSmoke;
                _instructionPanel.Parent = this;
                _instructionPanel.BringToFront();
                Invalidate();
                Update();
            }
        }
        else if (_instructionPanel != null)
        {
            // Disposing removes the panel from the control; the field is cleared so a later empty
            // state builds a new one.
            _instructionPanel.Dispose();
            _instructionPanel = null;
        }
    }

    private void OnTimeAxisWindowSpanChanged(object sender, AxisSpanArgs e)
    {
        var timeAxis = SignalCanvas.TimeAxis;
        // After the window span changes, the canvas is moved to the pixel of the unchanged Low
        // time, and the scrollbar is rebuilt because its thumb size depends on the span.
        var pos = SignalCanvas.TimeAxis.DateToPixel(timeAxis.Low);
        Canvas.SetXLocation(pos);
        UpdateHScrollbar();
    }

    private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
    {
        var timeAxis = SignalCanvas.TimeAxis;
        // Skipped while UpdateHScrollbar is running so a scrollbar rebuild does not feed back into
        // itself.
        if (!_updatingScrollBars)
        {
            var span = timeAxis.Span;
            var offset = timeAxis.Low - timeAxis.Min;
            var fPos = (offset.TotalSeconds / span.TotalSeconds) * Canvas.ScrollResolution;
            // Same position formula as TimeAxisInitialized, but the flag is lowered around the
            // write so HScrollbarValueChanged ignores it.
            _listenToValueChanged = false;

            HScrollbar.Value = Math.Max(0, Math.Min((int)fPos, HScrollbar.Maximum));
            var pos = SignalCanvas.TimeAxis.DateToPixel(timeAxis.Low);
            Canvas.XLocation = pos;
            _listenToValueChanged = true;
        }
    }

    private void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs args)
    {
        if (InvokeRequired)
        {
            // Re-posts itself to the UI thread before clearing cached interval markers for the new
            // query source.
            BeginInvoke(new EventHandler<MarkerQuerySourceChangeEventArgs>(OnPerspectiveChanged), sender, args);
            return;
        }

        SignalCanvas.MarkerLayer.ClearIntervalMarkers();
        SignalCanvas.Redraw();
    }

    private void MarkerModified(object sender, MarkerModifiedEventArgs e)
    {
        // Only a visible sheet whose window, Low to High, overlaps the marker is refreshed; other
        // marker changes are ignored here.
        if (_signalSheet.IsVisible &&
            e.Marker.Period.Overlaps(new Period(SignalCanvas.TimeAxis.Low, SignalCanvas.TimeAxis.High)))
        {
            SignalCanvas.MarkerLayer.RefreshMarker(e.Marker);
            // The marker's earlier state is refreshed too, so the place it was drawn before the
            // change is repainted.
            SignalCanvas.MarkerLayer.RefreshMarker(e.MarkerBeforeModification);
        }
    }

    private void MarkerAdded(object sender, MarkerEventArgs e)
    {
        if (_signalSheet.IsVisible &&
            e.Marker.Period.Overlaps(new Period(SignalCanvas.TimeAxis.Low, SignalCanvas.TimeAxis.High)))
        {
            SignalCanvas.MarkerLayer.RefreshMarker(e.Marker);
        }
    }

    private void MarkerRemoved(object sender, MarkerEventArgs e)
    {
        if (_signalSheet.IsVisible &&
            e.Marker.Period.Overlaps(new Period(SignalCanvas.TimeAxis.Low, SignalCanvas.TimeAxis.High)))
        {
            SignalCanvas.MarkerLayer.RefreshMarker(e.Marker);
        }
    }

    /// <summary>
    ///     Called when the window has been resized.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
        // Resizes are ignored at zero height or at widths of 200 pixels or less; in those cases
        // the base class is not told of the size change either.
        if (Size.Height > 0)
        {
            if (Size.Width > 200)
            {
                Canvas.Size = Size;
                base.OnSizeChanged(e);
                UpdateVScrollbar();
            }
        }
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets the signal canvas as defined by the base class.
    /// </summary>
    public SignalCanvas SignalCanvas => Canvas as SignalCanvas;
    #endregion

    #region Public Members

    protected override Rectangle GetScrollArea(bool verticalScroll)
    {
        var r = ClientRectangle;
        if (verticalScroll)
        {
            // For vertical scrolling the area starts below the top band of ExcludeHeight pixels
            // plus one. With ExcludeHeight 40.6 the cast gives 40, so 41 pixels are cut from the
            // top and from the height.
            var excludeHeight = (int)SignalCanvas.ExcludeHeight;
            excludeHeight++;
            r.Y += excludeHeight;
            r.Height -= excludeHeight;
        }

        return r;
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        // A mouse task that is tracking takes the wheel first. Otherwise Control alone, with no
        // other modifier, scrolls vertically, and any other wheel move scrolls in time.
        if (Canvas.Display.CurrentMouseTask != null && Canvas.Display.CurrentMouseTask.IsTracking)
        {
            Canvas.Display.CurrentMouseTask.OnMouseWheel(e.Button, e.Delta);
        }
        else if (ModifierKeys == Keys.Control)
        {
            ScrollVertically(e.Delta);
        }
        else
        {
            BeginUserScrolling();
            switch (Constants.Settings.MouseWheelScrollingMode)
            {
                case MouseWheelScrollMode.SingleTenthPage:
                    // Moves by one workspace epoch against the wheel direction: with a 30 s epoch,
                    // a delta of +120 moves Low back 30 s and a negative delta moves it forward.
                    MoveByTimeSpan(-TimeSpan.FromSeconds(Math.Sign(e.Delta) * _signalSheet.Workspace.EpochSize.TotalSeconds));
                    break;

                case MouseWheelScrollMode.Page:
                    if (e.Delta > 0)
                    {
                        GoToPreviousPage();
                    }
                    else
                    {
                        GoToNextPage();
                    }

                    break;

                case MouseWheelScrollMode.TenthPage:
                    if (e.Delta > 0)
                    {
                        GoToPreviousTenthPage();
                    }
                    else
                    {
                        GoToNextTenthPage();
                    }

                    break;
            }
            EndUserScrolling();
        }
    }

    /// <summary>
    /// Home only pauses or resumes live playback; Left and Right also move the view, and each ends
    /// with a pixel bounds update before the base class handles the key.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs args)
    {
        switch (args.KeyCode)
        {
            case Keys.Home:
                {
                    // Toggles the pause only while a recording runs and playback is on.
                    if (_signalSheet.PlayBackMode != PlayBackMode.OffPlayback && _signalSheet.Workspace.CurrentDevice.IsRecording())
                    {
                        _signalSheet.TogglePlaybackPause();
                    }
                    break;
                }
            case Keys.Left:
                {
                    if (_signalSheet.PlayBackMode != PlayBackMode.OffPlayback && _signalSheet.Workspace.CurrentDevice.IsRecording())
                    {
                        _signalSheet.TogglePlaybackPause();
                    }
                    if (args.Shift && args.Control)
                    {
                        var sg = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
                        if (sg != null)
                        {
                            // Returns at once after the jump, so the shared steps after the switch
                            // are skipped. Without an active signal view, none of the other Left
                            // branches runs either.
                            sg.JumpToPreviousSession();
                            return;
                        }
                    }
                    else if (args.Shift)
                    {
                        var menuSpans = AppUtilities.FixedMenuSeconds;
                        var nCurrentSpan = (int)_signalSheet.TimeAxis.WindowSpan.TotalSeconds;
                        var x = -1;
                        // Picks the first menu span longer than the current window, so Shift+Left
                        // widens the view. With spans 10, 30, 60 and a 30 s window, x stops at 2
                        // and the span becomes 60 s; at 60 s no entry is larger and x stays on the
                        // last entry.
                        foreach (int t in menuSpans)
                        {
                            x++;
                            if (t > nCurrentSpan)
                            {
                                break;
                            }
                        }
                        var newSpan = TimeSpan.FromSeconds(menuSpans[x]);
                        _signalSheet.TimeAxis.WindowSpan = newSpan;
                    }
                    else if (_signalSheet.SignalCanvas.ScoringCaret.Period.IsRelatedTo(_signalSheet.TimeAxis.AxisPeriod, Period.Relation.StartsBefore))
                    {
                        _signalSheet.SignalCanvas.ScoringCaret = _signalSheet.SignalCanvas.ScoringCaret.ShiftLeft;
                        _signalSheet.SignalCanvas.UpdateCaretDesiredPos();
                    }
                    else if (!args.Control)
                    {
                        // The HalfPageFlip setting swaps which of plain Left and Control+Left
                        // moves half a page and which a full page.
                        if (Constants.Settings.HalfPageFlip)
                        {
                            GoToPreviousHalfPage();
                        }
                        else
                        {
                            GoToPreviousPage();
                        }
                    }
                    else
                    {
                        if (Constants.Settings.HalfPageFlip)
                        {
                            GoToPreviousPage();
                        }
                        else
                        {
                            GoToPreviousHalfPage();
                        }
                    }

                    EndUserScrolling();
                    break;
                }

            case Keys.Right:
                {
                    // If no view exists for the active signal, execution goes on to the Shift
                    // branch below, so Shift+Control+Right then narrows the span.
                    if (args.Shift && args.Control)
                    {
                        var sg = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
                        if (sg != null)
                        {
                            sg.JumpToNextSession();
                            return;
                        }
                    }
                    if (args.Shift)
                    {
                        var menuSpans = AppUtilities.FixedMenuSeconds;
                        var nCurrentSpan = (int)_signalSheet.TimeAxis.WindowSpan.TotalSeconds;
                        var x = menuSpans.Length;
                        // Walks the menu from the end and stops at the largest span shorter than
                        // the window, so Shift+Right narrows the view. With spans 10, 30, 60 and
                        // 30 s, x ends at 0 and the span becomes 10 s; at 10 s the loop finishes
                        // with x at 0.
                        foreach (int t in System.Linq.Enumerable.Reverse(menuSpans))
                        {
                            x--;
                            if (nCurrentSpan > t)
                            {
                                break;
                            }
                        }
                        var newSpan = TimeSpan.FromSeconds(menuSpans[x]);
                        _signalSheet.TimeAxis.WindowSpan = newSpan;
                    }
                    else if (_signalSheet.SignalCanvas.ScoringCaret.Period.Overlaps(_signalSheet.TimeAxis.AxisPeriod))
                    {
                        _signalSheet.SignalCanvas.ScoringCaret = _signalSheet.SignalCanvas.ScoringCaret.ShiftRight;
                        _signalSheet.SignalCanvas.UpdateCaretDesiredPos();
                    }
                    else if (!args.Control)
                    {
                        // As with Left, HalfPageFlip decides whether plain or Control+Right moves
                        // the half page.
                        if (Constants.Settings.HalfPageFlip)
                        {
                            GoToNextHalfPage();
                        }
                        else
                        {
                            GoToNextPage();
                        }
                    }
                    else
                    {
                        if (Constants.Settings.HalfPageFlip)
                        {
                            GoToNextPage();
                        }
                        else
                        {
                            GoToNextHalfPage();
                        }
                    }

                    EndUserScrolling();
                    break;
                }
        }

        Canvas.UpdatePixelBounds();

        base.OnKeyDown(args);
    }

    protected override void HScrollbarValueChanged(ScrollBar scrollbar)
    {
        if (!_listenToValueChanged)
        {
            return;
        }
        UpdateRecordingPlaybackMode();
        // Inverse of the axis-to-scrollbar formula: with a 3600 s span, a resolution of 1000 and
        // value 250, the offset is 900 s and Low becomes Min plus 15 minutes. The canvas is then
        // moved to that pixel.
        var offset = SignalCanvas.TimeAxis.Span.TotalSeconds * scrollbar.Value / Canvas.ScrollResolution;
        var low = SignalCanvas.TimeAxis.Min + TimeSpan.FromSeconds(offset);
        SignalCanvas.TimeAxis.Low = low;
        var pos = SignalCanvas.TimeAxis.DateToPixel(low);
        Canvas.XLocation = pos;
    }

    internal void UpdateRecordingPlaybackMode()
    {
        if (!_inScrolling)
        {
            // Resumes playback only when the thumb is within one unit of the end of a recording
            // that is running, and never while a drag is in progress. With Maximum 1000,
            // LargeChange 8 and Value 991, the test gives 1 and playback is toggled.
            if (HScrollbar.Maximum - HScrollbar.Value - HScrollbar.LargeChange <= 1 &&
                _signalSheet.PlayBackMode == PlayBackMode.OffPlayback &&
                _signalSheet.Workspace.CurrentDevice.IsRecording())
            {
                _signalSheet.TogglePlaybackPause();
            }
        }
    }

    protected override void UpdateHScrollbar(ScrollBar bar)
    {
        // Returns early on re-entry and during a user drag, so the thumb is not moved under the
        // user's pointer.
        if (_updatingScrollBars || _inScrolling)
        {
            return;
        }

        _updatingScrollBars = true;
        var bEnabled = true;
        var timeAxis = SignalCanvas.TimeAxis;
        if (timeAxis != null && SignalCanvas.HScrollEnabled)
        {
            var fullSpan = timeAxis.Span;
            var windowSpan = timeAxis.WindowSpan;
            // When the whole span fits in the window there is nothing to scroll and the bar is
            // disabled.
            if (fullSpan <= timeAxis.WindowSpan)
            {
                bEnabled = false;
            }
            else
            {
                bar.Minimum = 0;
                bar.Maximum = (int)Canvas.ScrollResolution;
                // The thumb size is the window's share of the span, at least 5. A 30 s window in
                // 3600 s at resolution 1000 gives 8, and SmallChange is 8/40 rounded down, raised
                // to 1.
                bar.LargeChange = Math.Max(5, (int)(windowSpan.TotalSeconds / fullSpan.TotalSeconds * Canvas.ScrollResolution));
                bar.SmallChange = Math.Max(1, bar.LargeChange / 40);
                var offset = timeAxis.Low - timeAxis.Min;
                var fPos = (offset.TotalSeconds / fullSpan.TotalSeconds) * Canvas.ScrollResolution;
                // The flag is lowered so this write does not call back into the time axis.
                _listenToValueChanged = false;
                bar.Value = Math.Max(0, Math.Min((int)fPos, HScrollbar.Maximum));
                _listenToValueChanged = true;
            }
        }
        else
        {
            bEnabled = false;
        }

        bar.Enabled = bEnabled;
        _updatingScrollBars = false;
    }

    protected override void OnHScrollbarScroll(object sender, ScrollEventArgs e)
    {
        // Only the first scroll event of a drag stops playback; the flag stays set until
        // EndScroll.
        if (!_inScrolling)
        {
            _inScrolling = true;
            BeginUserScrolling();
        }

        if (e.Type == ScrollEventType.EndScroll)
        {
            _inScrolling = false;
            EndUserScrolling();
        }
    }

    public override void BeginUserScrolling()
    {
        // Only a running recording that is being played back needs stopping. A time-synched sheet
        // switches the workspace's shared playback mode; otherwise only this sheet leaves
        // playback.
        if (!_signalSheet.Workspace.CurrentDevice.IsRecording() || _signalSheet.PlayBackMode == PlayBackMode.OffPlayback)
        {
            return;
        }
        if (_signalSheet.IsTimeSynched)
        {
            _signalSheet.Workspace.SynchedPlaybackMode = PlayBackMode.OffPlayback;
        }
        else
        {
            _signalSheet.PlayBackMode = PlayBackMode.OffPlayback;
        }
    }

    public override void EndUserScrolling()
    {
        // Clears marker tooltips, refreshes pixel bounds and may resume playback if the scroll
        // ended at the recording's end.
        _toolTip.RemoveAll();
        Canvas.UpdatePixelBounds();
        UpdateRecordingPlaybackMode();
    }

    private void MouseHoverMarkerChanged(object sender, MarkerSelectionArgs e)
    {
        // A null selection means the pointer left all markers, so any shown tooltip is removed.
        if (e.NewSelection == null)
        {
            _toolTip.RemoveAll();
            return;
        }

        UpdateMarkerTooltip(e.NewSelection);
        _toolTip.ShowAlways = true;
    }

    private void UpdateMarkerTooltip(Marker marker)
    {
        // Holding Control at hover time is passed to the content builder, which may then produce
        // different tooltip content.
        var ctrlDown = ModifierKeys.HasFlag(Keys.Control);

        var (title, content) = MarkerToolTipContentBuilder.GetContentForMarker(_signalSheet.Workspace, marker, ctrlDown);
        _toolTip.ToolTipIcon = ToolTipIcon.Info;
        _toolTip.ToolTipTitle = title;
        _toolTip.SetToolTip(this, content);
    }
    #endregion

    protected override void CreateCanvas()
    {
        // Creates a SignalCanvas, which the SignalCanvas property and every handler here rely on.
        Canvas = new BraneRix.SignalSheets.Core.SignalCanvas();
    }

    public override void GoToNextPage()
    {
        // A page is one window span, so the view moves to the next window of the same length.
        _signalSheet.TimeAxis.Low += _signalSheet.TimeAxis.WindowSpan;
    }

    public override void GoToPreviousPage()
    {
        _signalSheet.TimeAxis.Low -= _signalSheet.TimeAxis.WindowSpan;
    }


    public override void GoToNextHalfPage()
    {
        MoveByMultipleOfPages(0.5);
    }

    public override void GoToPreviousHalfPage()
    {
        MoveByMultipleOfPages(-0.5);
    }

    private void GoToNextTenthPage()
    {
        MoveByMultipleOfPages(0.1);
    }

    private void GoToPreviousTenthPage()
    {
        MoveByMultipleOfPages(-0.1);
    }

    private void GoToNextEpoch()
    {
        MoveByTimeSpan(TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration));
    }

    private void GoToPreviousEpoch()
    {
        MoveByTimeSpan(-TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration));
    }

    /// <summary>
    /// Scales the window span: a half page of a 30 s window moves Low by 15 s.
    /// </summary>
    private void MoveByMultipleOfPages(double numberOfPages)
    {
        MoveByTimeSpan(TimeSpan.FromSeconds(_signalSheet.TimeAxis.WindowSpan.TotalSeconds * numberOfPages));
    }

    private void MoveByTimeSpan(TimeSpan moveTime)
    {
        // All keyboard and wheel movement ends here; the time axis change then raises the events
        // that update the scrollbar and canvas position.
        _signalSheet.TimeAxis.Low += moveTime;
    }
}
