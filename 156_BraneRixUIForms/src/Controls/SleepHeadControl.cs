/*
 * Shows electrode impedance on a head diagram. Each sensor is drawn as a ring placed on the image
 * and coloured by its state, and the same sensor list feeds an ImpedanceList grid in the right
 * split pane. Initialize builds sensor views into a waiting list, and UpdateViewVisibility moves
 * those whose signal and impedance signal exist in the recording into _sensors and fades them in.
 * Values come from the newest online sample or from the sample at the sheet's cursor time,
 * refreshed by axis events and a 500 ms timer. A 20 ms timer repaints on request and restarts a
 * pulsing border animation, which re-arms itself on completion, while hovering a ring shows a
 * tooltip and emphasizes its grid row.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.ApplicationModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Models;
using System.Linq;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.UI.Forms.Controls
{
    public partial class SleepHeadControl : UserControl
    {
        /// <summary>
        /// Drives the fade-in and border-pulse transitions. It is created in Initialize before
        /// UpdateViewVisibility, which already starts transitions on it, and disposed in Dispose.
        /// </summary>
        private Transitions.TransitionManager _transitionManager;
        /// <summary>
        /// Diagram drawn in the head panel; InitSensors swaps it for the SAS image, and all sensor
        /// offsets are in pixels of whichever image is set.
        /// </summary>
        private Image _headImage = Images.Head_Diagram;
        private OffscreenPanel _headPanel;
        private Panel _signalListView;
        private IWorkspace _workspace;
        private ISignalSheet _signalSheet;
        private Timer _animationTimer;
        private Timer _onlineTimer;
        /// <summary>
        /// Set when a sensor view raises UpdateNeeded. The next animation tick with the control
        /// visible clears it and repaints the head panel, so many requests within one 20 ms
        /// interval collapse into a single repaint.
        /// </summary>
        private bool _updatePending;
        private ToolTip _tooltip;
        /// <summary>
        /// Scale from image pixels to panel pixels, stored by the draw methods during each paint
        /// and read by the border animation to size the pulse; it stays 0 until the first paint.
        /// </summary>
        private float _ratio;
        /// <summary>
        /// Mode chosen by the online timer and kept between ticks, so updates triggered by axis
        /// events also use the mode last decided there.
        /// </summary>
        private bool _isInOnlineUpdate;
        private SensorView _mouseHoverSensorView;
        /// <summary>
        /// Views whose signal and impedance signal are in the recording; these are painted,
        /// hit-tested and passed to the grid.
        /// </summary>
        private List<SensorView> _sensors = new List<SensorView>();
        /// <summary>
        /// Views still waiting for their signal to appear; UpdateViewVisibility moves them to
        /// _sensors. The duplicate check in AddSensorView looks only at this list.
        /// </summary>
        private List<SensorView> _offlineSensors = new List<SensorView>();
        private bool _isSasRecordingVariant;
        private bool _impdanceCheckOn;
        private ImpedanceList _impedanceList;
        private LinkLabel _collapseListViewLink;

        public SleepHeadControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the variant and impedance flag must be set before InitSensors reads them,
        /// _workspace before InitSensors reads its recording, and the transition manager before
        /// UpdateViewVisibility starts fade-ins. SetSignalSheet runs before the panels exist, so
        /// its UpdateValues call skips the grid update.
        /// </summary>
        public void Initialize(ISignalSheet sheet, bool showListCollapsed, bool impedanceCheckOn)
        {
            _isSasRecordingVariant = sheet.RecordingVariant == RecordingVariant.SAS;
            this._impdanceCheckOn = impedanceCheckOn;
            _workspace = sheet.Workspace;

            InitSensors();

            _transitionManager = new Transitions.TransitionManager();

            UpdateViewVisibility();

            SetSignalSheet(sheet);

            CreateHeadPanel(showListCollapsed);
        }

        /// <summary>
        /// No sheet is attached here, so the online timer treats every tick as online and
        /// CurrentTime falls back to the workspace sync time. The workspace event and timers are
        /// hooked directly because SetSignalSheet is not called.
        /// </summary>
        public void Initialize(IWorkspace workspace, bool showListCollapsed, bool impedanceCheckOn)
        {
            _isSasRecordingVariant = workspace.ActiveSheet is ISignalSheet signalSheet && signalSheet.RecordingVariant == RecordingVariant.SAS;
            this._impdanceCheckOn = impedanceCheckOn;

            _workspace = workspace;
         
            InitSensors();

            _transitionManager = new Transitions.TransitionManager();

            UpdateViewVisibility();

            CreateHeadPanel(showListCollapsed);

            _workspace.NewSignalsAddedToRecording += OnWorkspaceSignalsAdded;

            InitTimers();
            UpdateValues();
        }

        /// <summary>
        /// Builds the head panel in the left split pane, a scrolling panel holding the
        /// ImpedanceList in the right pane, and a small link on the head panel that toggles the
        /// right pane.
        /// </summary>
        private void CreateHeadPanel(bool showListCollapsed)
        {
            _headPanel = new OffscreenPanel();
            _headPanel.Dock = DockStyle.Fill;
            _headPanel.Location = new Point(0, 0);
            _headPanel.Paint += OnHeadPanelPaint;
            _headPanel.BackColor = Color.WhiteSmoke;

            splitContainer1.Panel1.Controls.Add(_headPanel);

            _headPanel.MouseMove += OnHeadPanelMouseMove;
            _headPanel.MouseLeave += OnHeadPanelMouseLeave;

            //setup list view

            _signalListView = new OffscreenPanel();
            _signalListView.Dock = DockStyle.Fill;
            _signalListView.AutoScroll = true;
            _signalListView.BackColor = Color.White;
            this._impedanceList = new ImpedanceList();
            _impedanceList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _signalListView.Controls.Add(_impedanceList);

            splitContainer1.Panel2.Controls.Add(_signalListView);
            // Fixing Panel2 keeps the list width when the control is resized, so extra space goes
            // to the head diagram.
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.Panel2Collapsed = showListCollapsed;
            splitContainer1.Panel2MinSize = 150;

            //create collapse link

            _collapseListViewLink = new LinkLabel();
            _collapseListViewLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            _collapseListViewLink.Font = new Font("Tahoma", 6, FontStyle.Bold);
            _collapseListViewLink.AutoSize = true;
            // Placed near the bottom-right corner of the head panel and anchored there, so it
            // follows resizes.
            _collapseListViewLink.Location = new Point(_headPanel.Width - 25, _headPanel.Bottom - 20);
            _collapseListViewLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _collapseListViewLink.LinkColor = Color.Gray;

            _headPanel.Controls.Add(_collapseListViewLink);
            _collapseListViewLink.Click += _collapseListViewLink_Click;
            UpdateCollapseListViewLink();
        }

        /// <summary>
        /// Only clears row emphasis in the grid; the list is repainted synchronously so the
        /// highlight disappears at once.
        /// </summary>
        private void OnHeadPanelMouseLeave(object sender, EventArgs e)
        {
            _impedanceList.RemoveRowEmphasizing();
            this._signalListView.Invalidate();
            this._signalListView.Update();
        }

        /// <summary>
        /// Toggles the list pane, then refreshes the arrow text to match the new state.
        /// </summary>
        private void _collapseListViewLink_Click(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2Collapsed)
            {
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
            }

            UpdateCollapseListViewLink();
        }

        /// <summary>
        /// "&lt;&lt;" offers to open the collapsed list, "&gt;&gt;" to collapse it.
        /// </summary>
        private void UpdateCollapseListViewLink()
        {
            if (splitContainer1.Panel2Collapsed)
            {
                _collapseListViewLink.Text = "<<";
            }
            else
            {
                _collapseListViewLink.Text = ">>";
            }
        }

        /// <summary>
        /// New recording signals may complete waiting views, so each arrival reruns the promotion
        /// pass.
        /// </summary>
        private void OnWorkspaceSignalsAdded(object sender, SignalsArgs e)
        {
            UpdateViewVisibility();
        }

        #region Overrides
        /// <summary>
        /// Besides the designer components, this stops both timers, releases the transition manager
        /// and drops the workspace handler, whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            StopTimers();

            if (_transitionManager is object)
            {
                _transitionManager.Dispose();
                _transitionManager = null;
            }

            if (_workspace != null)
                _workspace.NewSignalsAddedToRecording -= OnWorkspaceSignalsAdded;
            _workspace = null;

            base.Dispose(disposing);
        }
        #endregion

        #region Sheet Handling
        /// <summary>
        /// Does nothing when the same sheet is passed again. Switching sheets moves the axis
        /// handlers to the new sheet; passing null drops the workspace handler and stops the
        /// timers. InitTimers only creates timers that do not yet exist, so repeated switches do
        /// not stack them.
        /// </summary>
        public void SetSignalSheet(ISignalSheet signalSheet)
        {
            if (signalSheet != _signalSheet)
            {
                if (_signalSheet is object)
                {
                    //unhook old sheet
                    _signalSheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
                    _signalSheet.TimeAxis.TimeMarkerChanged -= OnAxisTimeMarkerChanged;
                }
              
                _signalSheet = signalSheet;

                if (_signalSheet is object)
                {
                    //set new sheet
                    InitTimers();

                    _signalSheet.TimeAxis.DelayedAxisTimeChanged += OnAxisTimeChanged;
                    _signalSheet.TimeAxis.TimeMarkerChanged += OnAxisTimeMarkerChanged;

                    _workspace.NewSignalsAddedToRecording += OnWorkspaceSignalsAdded;

                    UpdateValues();
                }
                else
                {
                    _workspace.NewSignalsAddedToRecording -= OnWorkspaceSignalsAdded;

                    StopTimers();
                }                
            }
        }

        /// <summary>
        /// Moving the marker or the axis changes the cursor time, so values are re-read at once
        /// rather than on the next timer tick.
        /// </summary>
        private void OnAxisTimeMarkerChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            UpdateValues();
        }

        /// <summary>
        /// The setter always clears grid emphasis first. When the hovered view changes, the hover
        /// flag moves from the old view to the new one and the list repaints synchronously; setting
        /// the same view again only clears emphasis.
        /// </summary>
        private SensorView MouseHoverSensorView
        {
            get
            {
                return _mouseHoverSensorView;
            }
            set
            {
                _impedanceList.RemoveRowEmphasizing();

                if (_mouseHoverSensorView != value)
                {
                    if (_mouseHoverSensorView is object)
                    {
                        _mouseHoverSensorView.MouseHover = false;
                    }

                    _mouseHoverSensorView = value;

                    if (_mouseHoverSensorView is object)
                    {
                        _mouseHoverSensorView.MouseHover = true;
                    }

                    _signalListView.Invalidate();
                    _signalListView.Update();
                }

            }
        }

        /// <summary>
        /// Hit-tests against the Bounds that the last paint stored on each view, and the first view
        /// containing the point wins. Staying on the same view does nothing; a new view gets hover
        /// state and its grid row emphasized.
        /// </summary>
        private void OnHeadPanelMouseMove(object sender, MouseEventArgs e)
        {
            foreach (var sensor in _sensors)
            {
                if (sensor.Bounds.Contains(new Point(e.X, e.Y)))
                {
                    if (_mouseHoverSensorView != sensor)
                    {
                        MouseHoverSensorView = sensor;
                        // A tooltip is built only when none exists, from the two parts returned by
                        // FormatImpedanceValue, prefixed with whichever signal type matched the
                        // recording.
                        if (_tooltip == null)
                        {
                            _tooltip = new ToolTip();
                            var impedance = ImpedancePeriods.FormatImpedanceValue(sensor.Impedance, sensor.IsUnipolar);
                            string tipText = impedance.First + " " + impedance.Second;
                            if (sensor.AltSignalTypeUesd)
                            {
                                tipText = $"{sensor.AltSignalType}- {tipText}";
                            }
                            else
                            {
                                tipText = $"{sensor.SignalType}- {tipText}";
                            }

                            _tooltip.SetToolTip(_headPanel, tipText);
                            _tooltip.ShowAlways = true;
                        }

                        _impedanceList.EmphasizeRow(sensor.Label);
                    }

                    return;
                }
            }

            // The pointer is over no sensor, so hover is cleared and the tooltip dropped; the next
            // hover builds a fresh one.
            MouseHoverSensorView = null;
            if (this._tooltip != null)
            {
                _tooltip.RemoveAll();
                _tooltip = null;
            }
        }

        /// <summary>
        /// A 20 ms animation timer and a 500 ms online polling timer; each is created only if
        /// missing and starts at once.
        /// </summary>
        private void InitTimers()
        {
            if (_animationTimer == null)
            {
                _animationTimer = new Timer();
                _animationTimer.Interval = 20;
                _animationTimer.Enabled = true;
                _animationTimer.Tick += OnAnimationTimerTick;
            }

            if (_onlineTimer == null)
            {
                _onlineTimer = new Timer();
                _onlineTimer.Interval = 500;
                _onlineTimer.Enabled = true;
                _onlineTimer.Tick += OnUpdateOnlineTimer;
            }
        }

        /// <summary>
        /// Handlers are unhooked before disposal and the fields nulled, so calling this again does
        /// nothing.
        /// </summary>
        private void StopTimers()
        {
            if (_animationTimer != null)
            {
                _animationTimer.Tick -= OnAnimationTimerTick;
                _animationTimer.Dispose();
                _animationTimer = null;
            }

            if (_onlineTimer != null)
            {
                _onlineTimer.Tick -= OnUpdateOnlineTimer;
                _onlineTimer.Dispose();
                _onlineTimer = null;
            }
        }

        /// <summary>
        /// Online when no sheet is attached or the current device is recording; otherwise the tick
        /// reads nothing and cursor-driven updates supply values.
        /// </summary>
        private void OnUpdateOnlineTimer(object sender, EventArgs e)
        {
            _isInOnlineUpdate = _signalSheet == null || _workspace.CurrentDevice.IsRecording();
            if (_isInOnlineUpdate)
            {
                UpdateValues();
            }
        }

        /// <summary>
        /// Skipped while hidden. Online mode takes the newest single sample of each impedance
        /// signal; offline mode finds the session covering the cursor time and reads one sample at
        /// that index. An empty read or a missing session keeps the sensor's previous impedance.
        /// The grid is refreshed last and is null until CreateHeadPanel runs.
        /// </summary>
        private void UpdateValues()
        {
            if (Visible)
            {
                if (_isInOnlineUpdate)
                {
                    foreach (var sensor in _sensors)
                    {
                        if (sensor.ImpedanceSignal is object)
                        {
                            var values = sensor.ImpedanceSignal.ReadOnlineSamples(1);
                            if (values.Length > 0)
                            {
                                sensor.Impedance = values[0];
                            }
                        }
                    }

                }
                else
                {
                    foreach (var sensor in _sensors)
                    {
                        if (sensor.ImpedanceSignal is object)
                        {
                            var now = CurrentTime();
                            var session = sensor.ImpedanceSignal.Sessions.FromTime(now);
                            if (session is object)
                            {
                                long index = session.DateToIndex(now);
                                var values = session.ReadSamples(index, 1, ReadOptions.None);
                                if (values.Length > 0)
                                {
                                    sensor.Impedance = values[0];
                                }
                            }
                        }
                    }
                }

                if (this._impedanceList is object)
                {
                    this._impedanceList.Update(this._sensors);
                }
            }
        }

        /// <summary>
        /// With a sheet, the cursor time is the axis low edge plus the marker offset; without one,
        /// it is the workspace sync time.
        /// </summary>
        private DateTime CurrentTime()
        {
            if (_signalSheet == null)
            {
                return _workspace.SyncTime;
            }
            else
            {
                return _signalSheet.TimeAxis.Low + _signalSheet.TimeAxis.TimeMarker;
            }
        }

        /// <summary>
        /// Repaint is throttled to one per tick and skipped while hidden, keeping the pending flag
        /// until the control is visible. The pulse restart is retried each tick until no view is
        /// still animating.
        /// </summary>
        private void OnAnimationTimerTick(object sender, EventArgs e)
        {
            if (_updatePending && this.Visible)
            {
                _updatePending = false;
                _headPanel.Invalidate();
                _headPanel.Update();
            }

            if (_animationUpdatePending)
            {
                UpdateImpetanceAnimation();
            }
        }

        /// <summary>
        /// Rejects a view whose SignalType equals the SignalType or AltSignalType of a view already
        /// waiting. For example, a recording-derived EEG_Fp1 view is dropped in InitSensors because
        /// the fixed Fp1 view is still waiting then. Accepted views are hooked for repaint,
        /// state-change and re-sort events.
        /// </summary>
        private void AddSensorView(SensorView view)
        {
            foreach (var vw in _offlineSensors)
            {
                if (vw.SignalType.CompareTo(view.SignalType) == 0 || (vw.AltSignalType is object && vw.AltSignalType.CompareTo(view.SignalType) == 0))
                {
                    return;
                }
            }

            _offlineSensors.Add(view);
            view.UpdateNeeded += OnViewUpdateNeeded;
            view.ImpetanceChanged += OnViewImpetanceCheckChanged;
            view.ImpedanceSignalset += ImpedanceSignalset;
        }

        /// <summary>
        /// A newly set impedance signal can change ChannelNo, so both lists are re-sorted.
        /// </summary>
        private void ImpedanceSignalset(object sender, EventArgs e)
        {
            SortSensorViews();
        }

        /// <summary>
        /// Repaints only that view's area in the list and asks the next tick to restart the pulse
        /// with the new state.
        /// </summary>
        private void OnViewImpetanceCheckChanged(object sender, EventArgs e)
        {
            var view = (SensorView)sender;
            if (this._signalListView is object)
            {
                this._signalListView.Invalidate(view.ListViewBounds);
            }

            this._animationUpdatePending = true;
        }

        /// <summary>
        /// Set by state changes and by pulse completion; cleared once UpdateImpetanceAnimation gets
        /// past its running check.
        /// </summary>
        bool _animationUpdatePending;

        /// <summary>
        /// Waits while any view is animating, including a fade-in. Otherwise it builds one wait,
        /// one grow and one shrink transition shared by all coloured views, so every ring pulses in
        /// step. Durations come from the first coloured view found, 600 ms for green or yellow and
        /// 300 ms for red; later views join at that speed.
        /// </summary>
        private void UpdateImpetanceAnimation()
        {
            foreach (var sensor in this._sensors)
            {
                if (sensor.AnimationRunning)
                {
                    return;
                }
            }

            Transitions.Transition transition0 = null, transition1 = null, wait = null;

            bool animatedSensors = false;
            _animationUpdatePending = false;
            foreach (var sensor in this._sensors)
            {
                if (sensor.Sensorstate == SensorState.Green)
                {
                    if (transition0 == null)
                    {
                        transition0 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(600));
                        transition1 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(600));
                        wait = new Transitions.Transition(new Transitions.TransitionType_Wait(600));
                    }

                    animatedSensors = true;

                    sensor.AnimationRunning = true;
                    // Pulse width is 10 × ratio clamped to 3–5; ratio 0.4 gives 4 and ratio 0.7
                    // gives 5. Yellow clamps to 3–6, so ratio 0.7 gives 6 there.
                    float width = Math.Min(5, Math.Max(3, 10 * _ratio));
                    transition0.add(sensor, "BorderWidth", width);
                    transition1.add(sensor, "BorderWidth", 2f);
                }

                if (sensor.Sensorstate == SensorState.Yellow)
                {
                    if (transition0 == null)
                    {
                        transition0 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(600));
                        transition1 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(600));
                        wait = new Transitions.Transition(new Transitions.TransitionType_Wait(600));

                    }
                    animatedSensors = true;
                    sensor.AnimationRunning = true;
                    float width = Math.Min(6, Math.Max(3, 10 * _ratio));
                    transition0.add(sensor, "BorderWidth", width);
                    transition1.add(sensor, "BorderWidth", 2f);
                }

                if (sensor.Sensorstate == SensorState.Red)
                {
                    if (transition0 == null)
                    {
                        transition0 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(300));
                        transition1 = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(300));
                        wait = new Transitions.Transition(new Transitions.TransitionType_Wait(300));

                    }
                    animatedSensors = true;
                    sensor.AnimationRunning = true;
                    // Max(4, Min(4, x)) gives 4 for any ratio.
                    transition0.add(sensor, "BorderWidth", Math.Max(4, Math.Min(4, 10 * _ratio)));
                    transition1.add(sensor, "BorderWidth", 2f);
                }
            }

            // With no coloured views nothing is scheduled, and the pulse stays idle until a state
            // change sets the pending flag again. The completion handler goes on the last
            // transition of the chain.
            if (animatedSensors)
            {
                Transitions.Transition.runChain(_transitionManager, new Transitions.Transition[] { wait, transition0, transition1 });
                transition1.TransitionCompletedEvent += OnImpetanceAnimationCompleted;
            }
        }

        /// <summary>
        /// Clears the running flag on every view and asks for another pulse, so pulsing repeats as
        /// long as any view stays coloured.
        /// </summary>
        private void OnImpetanceAnimationCompleted(object sender, Transitions.Transition.Args e)
        {
            ((Transitions.Transition)sender).TransitionCompletedEvent -= OnImpetanceAnimationCompleted;
            foreach (var sensor in this._sensors)
            {
                sensor.AnimationRunning = false;
            }
            _animationUpdatePending = true;

        }
        /// <summary>
        /// Only marks that a repaint is needed; the animation timer performs it.
        /// </summary>
        private void OnViewUpdateNeeded(object sender, EventArgs e)
        {
            var view = (SensorView)sender;
            _updatePending = true;
        }

        /// <summary>
        /// Builds fixed-position views for the SAS or the standard montage. When the check is off,
        /// it also adds EMG views and one view for each non-EMG, non-ECG recording signal that has
        /// an impedance signal, then sorts. Recording-derived views carry their impedance signal
        /// already but have no offset, so they appear only in the grid.
        /// </summary>
        private void InitSensors()
        {
            if (_isSasRecordingVariant)
            {
                _headImage = Images.SAS_impedance1;

                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E4, Offset = new PointF(-155, 265), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E3, Offset = new PointF(155, 265), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E2, Offset = new PointF(-155, 210), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E1, Offset = new PointF(155, 210), DrawSensorText = false });

                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_AF8, Offset = new PointF(-130, 120), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_AF7, Offset = new PointF(130, 120), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_AF4, Offset = new PointF(-100, 80), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_AF3, Offset = new PointF(100, 80), DrawSensorText = false });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_AFz, Offset = new PointF(30, 55), DrawSensorText = false });
            }
            else
            {
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_Fp1, Offset = new PointF(-45, -10) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_Fp2, Offset = new PointF(45, -10) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_F3, Offset = new PointF(-65, 100) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_F4, Offset = new PointF(65, 100) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_C3, Offset = new PointF(-105, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_C4, Offset = new PointF(105, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_P3, Offset = new PointF(-55, 384) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_P4, Offset = new PointF(55, 384) });
                // Point converts implicitly to PointF here.
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_F7, Offset = new Point(-150, 70) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_F8, Offset = new Point(150, 70) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_T3, Offset = new Point(-212, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_T4, Offset = new Point(212, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_T5, Offset = new Point(-185, 380) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_T6, Offset = new Point(185, 380) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_O1, Offset = new Point(-45, 472) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_O2, Offset = new Point(45, 472) });
                // A1 and A2 also match recordings that name these electrodes M1 and M2;
                // UpdateViewVisibility tries the alternative type when the main one is absent.
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_A1, AltSignalType = SignalTypes.EEG_M1, Offset = new Point(-280, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_A2, AltSignalType = SignalTypes.EEG_M2, Offset = new Point(280, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_Fz, Offset = new Point(0, 168) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_Cz, Offset = new Point(0, 244) });
                AddSensorView(new SensorView { SignalType = SignalTypes.EEG_Pz, Offset = new Point(0, 323) });

                // EOG-E1 == EOG-Left (forR2015)
                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E1, AltSignalType = SignalTypes.EOG_Left, Offset = new PointF(-95, -50) });
                // EOG-E2 == EOG-Right (forR2015)                    
                AddSensorView(new SensorView { SignalType = SignalTypes.EOG_E2, AltSignalType = SignalTypes.EOG_Right, Offset = new PointF(95, -50) }); 
            }

            // _impdanceCheckOn is set from the impedanceCheckOn argument before InitSensors runs,
            // so that argument decides whether the extra sensors below are created.
            if (!this._impdanceCheckOn)
            {
                AddSensorView(new SensorView { SignalType = SignalTypes.EMG_1, Offset = new PointF(-50, -114), Label = "EMG-1", TextAnchor = AnchorStyles.Left });
                AddSensorView(new SensorView { SignalType = SignalTypes.EMG_F, Offset = new PointF(0, -109), Label = "EMG-F" });
                AddSensorView(new SensorView { SignalType = SignalTypes.EMG_2, Offset = new PointF(50, -114), Label = "EMG-2", TextAnchor = AnchorStyles.Right });

                foreach (var signal in _workspace.Recording.Signals)
                {
                    if (signal.Info.SourceType != SourceType.EMG && signal.Info.SourceType != SourceType.ECG)
                    {
                        var impedanceSignal = ImpedancePeriods.GetImpedanceSignal(signal.Info.Type, _workspace.Recording.Signals);
                        if (impedanceSignal is object)
                        {
                            var view = new SensorView { SignalType = signal.Info.Type, Label = signal.Info.Label };
                            view.SetImpedanceSignal(signal, impedanceSignal);
                            AddSensorView(view);
                        }
                    }
                }                  
            }
            SortSensorViews();
        }

        /// <summary>
        /// OrderBy builds new lists, so both field references change after each sort.
        /// </summary>
        private void SortSensorViews()
        {
            _offlineSensors = _offlineSensors.OrderBy(o => o.ChannelNo).ToList();
            _sensors = _sensors.OrderBy(o => o.ChannelNo).ToList();
        }

        /// <summary>
        /// Promotes each waiting view once its signal or alternative, plus the matching impedance
        /// signal, is in the recording. It iterates a copy because views are removed inside the
        /// loop. Head-box views get their impedance signal and a 4000 ms fade from transparency 0
        /// to 1, marked running so the pulse waits. Any exception ends the pass silently, leaving
        /// the remaining views waiting until the next call.
        /// </summary>
        private void UpdateViewVisibility()
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                foreach (var view in _offlineSensors.ToArray())
                {
                    var signal = _workspace.Recording.Signals[view.SignalType];
                    if (signal == null && view.AltSignalType is object)
                    {
                        signal = _workspace.Recording.Signals[view.AltSignalType];
                        if (signal is object)
                            view.AltSignalTypeUesd = true;

                    }
                    if (signal is object)
                    {
                        var impedanceSignal = ImpedancePeriods.GetImpedanceSignal(signal.Info.Type, _workspace.Recording.Signals);
                        if (impedanceSignal is object)
                        {
                            _offlineSensors.Remove(view);
                            _sensors.Add(view);
                            if (view.ShowInHeadBox)
                            {
                                view.SetImpedanceSignal(signal, impedanceSignal);
                                var transition = new Transitions.Transition(new Transitions.TransitionType_EaseInEaseOut(4000));
                                view.Transparency = 0;
                                transition.add(view, "Transparency", 1d);
                                view.AnimationRunning = true;
                                transition.Tag = view;
                                transition.TransitionCompletedEvent += OnVisbilityAnimationCompleted;
                                transition.run(_transitionManager);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the view's running flag, unhooks itself and requests a repaint so the final
        /// opacity is drawn.
        /// </summary>
        private void OnVisbilityAnimationCompleted(object sender, Transitions.Transition.Args e)
        {
            var transition = (Transitions.Transition)sender;
            var view = (SensorView)transition.Tag;
            if (view is object)
            {
                view.AnimationRunning = false;
            }

            transition.TransitionCompletedEvent -= OnVisbilityAnimationCompleted;
            view.RaiseUpdateNeeded();
        }



        /// <summary>
        /// Places a circle 38 image pixels across, centred on the anchor plus the view offset, all
        /// scaled. For example, ratio 0.5, offset (-45,-10) and anchor (85,60) give size 19, X =
        /// -22.5 - 9.5 + 85 = 53 and Y = -5 - 9.5 + 60 = 45.5. Bounds are stored even when alpha is
        /// 0, so hit-testing still works.
        /// </summary>
        private void DrawSensorEllipse(Graphics canvas, float ratio, float xCenter, float yStart, SensorView view)
        {
            _ratio = ratio;
            var alpha = (int)((255 * view.Transparency));
            RectangleF sensorRect = Rectangle.Empty;
            sensorRect.Width = 38 * ratio;
            sensorRect.Height = 38 * ratio;

            sensorRect.X = view.Offset.X;
            sensorRect.Y = view.Offset.Y;

            sensorRect.X *= ratio;
            sensorRect.Y *= ratio;

            sensorRect.X -= sensorRect.Width / 2;
            sensorRect.Y -= sensorRect.Height / 2;

            sensorRect.X += xCenter;
            sensorRect.Y += yStart;

            view.Bounds = sensorRect;

            if (alpha > 0)
            {
                float borderWidth = view.BorderWidth;

                // fill background to hide gridlines
                canvas.SmoothingMode = SmoothingMode.AntiAlias;
                canvas.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Draws a whitesmoke disc with a white centre inset 4 px, then the outset border
                // in the state colour at the view's opacity.
                canvas.FillEllipse(Brushes.WhiteSmoke, sensorRect);
                RectangleF inner = sensorRect;
                inner.Inflate(-4, -4);
                canvas.FillEllipse(Brushes.White, inner);

                // check color of border
                using (Pen borderPen = new Pen(Color.FromArgb(alpha, SensorView.SensorStateToColor(view.Sensorstate)), borderWidth))
                {
                    borderPen.Alignment = PenAlignment.Outset;
                    canvas.DrawEllipse(borderPen, sensorRect);
                }
            }
        }

        /// <summary>
        /// Repeats the ellipse geometry so the label and hit bounds match the circle. Labels are
        /// drawn only when the circle is wider than 10 px, which means a ratio above about 0.26,
        /// with a font of 10 × ratio points but at least 6.
        /// </summary>
        private void DrawSensorText(Graphics canvas, float ratio, float xCenter, float yStart, SensorView view)
        {
            _ratio = ratio;
            var alpha = (int)((255 * view.Transparency));
            RectangleF sensorRect = Rectangle.Empty;
            sensorRect.Width = 38 * ratio;
            sensorRect.Height = 38 * ratio;

            sensorRect.X = view.Offset.X;
            sensorRect.Y = view.Offset.Y;

            sensorRect.X *= ratio;
            sensorRect.Y *= ratio;

            sensorRect.X -= sensorRect.Width / 2;
            sensorRect.Y -= sensorRect.Height / 2;

            sensorRect.X += xCenter;
            sensorRect.Y += yStart;

            view.Bounds = sensorRect;
            if (alpha > 0)
            {
                canvas.SmoothingMode = SmoothingMode.AntiAlias;
                canvas.PixelOffsetMode = PixelOffsetMode.HighQuality;
                if (sensorRect.Width > 10)
                {
                    Rectangle textRect = Rectangle.Truncate(sensorRect);
                    using (Font font = new Font("Helvetica", (int)Math.Max(6, 10 * ratio), FontStyle.Regular, GraphicsUnit.Point))
                    {
                        var text = view.Label;
                        TextFormatFlags flags = TextFormatFlags.NoClipping;
                        textRect.Offset(1, 0);
                        flags |= TextFormatFlags.Default;
                        flags |= TextFormatFlags.HorizontalCenter;
                        // Without a Bottom, Left or Right anchor the label is centred across the
                        // top of the circle. Bottom moves it below; Left or Right moves it one
                        // circle width plus 8 px aside and centres it vertically.
                        if (view.TextAnchor == AnchorStyles.Bottom)
                        {
                            textRect.Offset(0, (int)sensorRect.Height + 6);
                        }

                        if (view.TextAnchor == AnchorStyles.Left)
                        {
                            textRect.Offset(-(int)sensorRect.Width - 8, 0);
                            flags |= TextFormatFlags.VerticalCenter;
                        }

                        if (view.TextAnchor == AnchorStyles.Right)
                        {
                            textRect.Offset((int)(sensorRect.Width) + 8, 0);
                            flags |= TextFormatFlags.VerticalCenter;
                        }

                        TextRenderer.DrawText(canvas, text, font, textRect, Color.Black, Color.Transparent, flags);
                    }
                }
            }
        }


        /// <summary>
        /// Fits the diagram into the panel height minus a margin. pFFactor is 0.7 × panel height /
        /// image height, and a margin of min(50, 50 × pFFactor) is taken off the top and the
        /// bottom. A panel as tall as the image gives a margin of 35 and 70 px less height. Using
        /// the smaller of the width and height ratios keeps the aspect.
        /// </summary>
        private void OnHeadPanelPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(_headPanel.BackColor);

            RectangleF head = RectangleF.Empty;

            RectangleF photo = _headPanel.ClientRectangle;
            float pFFactor = photo.Height / _headImage.Height;
            pFFactor *= 0.7f;
            float offSet = Math.Min(50, 50 * pFFactor);
            photo.Inflate(0f, -offSet);


            float widthRatio = (float)photo.Width / _headImage.Width;
            float heightRatio = (float)photo.Height / _headImage.Height;
            float ratio = widthRatio < heightRatio ? widthRatio : heightRatio;
            head.Width = (float)(Convert.ToInt32(_headImage.Width * ratio));
            head.Height = (float)(Convert.ToInt32(_headImage.Height * ratio));
            // photo.X is 0 after a vertical-only inflate, so the horizontal part is plain
            // centring; photo.Y equals the margin, so half of it shifts the head down.
            head.Location = new PointF((photo.X / 2) + (_headPanel.Width - head.Width) / 2, (photo.Y / 2) + (_headPanel.Height - head.Height) / 2);
            e.Graphics.DrawImage(_headImage, head);


            // Anchor for all sensor offsets: the horizontal centre of the drawn head and a scaled
            // point below its top.
            float ULeft = head.X + head.Width / 2;
            float UTop = 90; // In the original image, the target control is 90 points from the top of the head

            UTop *= ratio;
            UTop += head.Y;

            // All circles are drawn before any label so no label is covered by a neighbouring
            // circle. Views without an offset are skipped here and appear only in the grid.
            foreach (var sensor in _sensors.ToArray())
            {
                if (sensor.Offset != PointF.Empty)
                {
                    DrawSensorEllipse(e.Graphics, ratio, ULeft, UTop, sensor);
                }
            }

            foreach (var sensor in _sensors.ToArray())
            {
                if (sensor.Offset != PointF.Empty && sensor.DrawSensorText)
                {
                    DrawSensorText(e.Graphics, ratio, ULeft, UTop, sensor);
                }
            }
        }

        /// <summary>
        /// Double-buffered panel that skips the background erase, since the paint handler clears
        /// the surface itself; this reduces flicker under frequent invalidation.
        /// </summary>
        public class OffscreenPanel : Panel
        {
            public OffscreenPanel()
                    : base()
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

        }
        #endregion

    }
}
