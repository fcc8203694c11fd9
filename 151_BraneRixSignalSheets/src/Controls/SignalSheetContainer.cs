/*
 * A Windows Forms control that hosts one signal sheet. It stacks a time/navigation panel, the
 * sheet's layout container and top and bottom tool-view docks with their splitters. At
 * construction it puts a progress indicator and a log label over everything, builds the child
 * controls and subscribes to workspace events. If the workspace is already loaded, it sets up the
 * time bar, ends the progress and connects the sheet to the UI at once; otherwise it waits for the
 * workspace's LoadingFinished and ConnectToUI events. Later it docks tool views that belong to its
 * sheet and turns double-clicks on note markers into sticky-note editors.
 */
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.LocalSettings;
using BraneRix.Statistics;
using BraneRix.TrendViews;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.Technologies.SignalProcessing;
using Lorvitor.Analysis;
using BraneRix.SignalSheets.Core;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Controls;
using BraneRix.Statistics.Core;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// Implements ILoadLogger so that loading steps passed to LogAction appear in the overlay label
    /// while the progress indicator is showing.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SignalSheetContainer : UserControl, ILoadLogger
    {
        /// <summary>
        /// Non-null only from construction until EndLoadProgress runs; IsShowingProgress reports
        /// exactly this.
        /// </summary>
        IndefiniteProgress _progress;
        /// <summary>
        /// Shares the lifetime of _progress, so LogAction has to check it for null.
        /// </summary>
        Label _loadLoggerTextBox;
        ISignalSheet _mainSheet;
        SignalLayoutContainer _mainSheetControl;
        ViewDockManager _viewDockManager;
        Splitter _toolTopSplitter;
        Splitter _toolBottomSplitter;
        TimeInfoPanel _timeInfoPanel;
        
        /// <summary>
        /// StartProgress must run before SetOwner so both overlays exist when CreateUI adds the
        /// real children, which then re-fronts them.
        /// </summary>
        public SignalSheetContainer(ISignalSheet mainSheet)
        {
            // The control starts at 0x0, so every overlay is positioned relative to a zero size
            // and relies on anchoring to grow with the parent.
            Size = Size.Empty;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            // With Opaque and AllPaintingInWmPaint set, no background is erased, so the visible
            // surface comes entirely from the child controls.
            SetStyle(ControlStyles.Opaque, true);
            StartProgress();
            SetOwner(mainSheet);
        }

        void StartProgress()
        {
            _progress = new IndefiniteProgress();
            SuspendLayout();
            // Anchored on all four sides from a 0x0 size at the origin, the indicator keeps
            // covering the whole control as it is resized.
            _progress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _progress.Text = Strings.LoadingData;
            _progress.Start();
            _progress.Location = Point.Empty;
            _progress.Size = Size;
            _progress.Parent = this;
            _progress.BringToFront();
            _progress.ForeColor = ColorHelper.ColorCombine(Color.WhiteSmoke, BackColor);


            _loadLoggerTextBox = new Label
                {
                    BackColor = Color.Transparent,
                    ForeColor = ColorHelper.ColorCombine(Color.WhiteSmoke, BackColor),
                    Font = new Font("Verdana", 8, FontStyle.Bold),
                    TextAlign = ContentAlignment.BottomRight,
                    AutoSize = false,
                    Size = new Size(300, 350)
                };
            // Width and Height are still 0 here, so the label lands at (0-300-10, 0-350-2) =
            // (-310, -352). The bottom-right anchor keeps that 10 px right gap and 2 px bottom gap
            // as the control grows.
            _loadLoggerTextBox.Location = new Point(Width - _loadLoggerTextBox.Width - 10, Height - _loadLoggerTextBox.Height - 2);
            _loadLoggerTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _loadLoggerTextBox.Parent = this;
            _loadLoggerTextBox.BringToFront();
            // Passing false defers layout; the overlays are already placed by explicit
            // coordinates.
            ResumeLayout(false);
        }

        /// <summary>
        /// Runs once the workspace is loaded, either straight from SetOwner or from
        /// OnLoadingFinished. It reveals the sheet, disposes the overlays and nulls their fields so
        /// LogAction and IsShowingProgress see the end of loading.
        /// </summary>
        void EndLoadProgress()
        {
            SuspendLayout();
            _mainSheetControl.Visible = true;
            _progress.Dispose();
            _progress = null;
            _loadLoggerTextBox.Dispose();
            _loadLoggerTextBox = null;
            ResumeLayout(true);

            // Called after layout resumes, once the sheet control is visible.
            _mainSheetControl.EndProgress();
            // The drag-to-max handler is attached only after loading, so it can never fire while
            // the progress overlay is up.
            _timeInfoPanel.OnSliderValueDraggedMax += OnTimeSliderDraggedToMax;
            // Update forces an immediate repaint, which is skipped when the control is hidden.
            if (Visible) Update();
        }

        /// <summary>
        /// _mainSheet must be assigned before CreateUI, which reads its workspace, colours and
        /// canvas.
        /// </summary>
        void SetOwner(ISignalSheet mainSheet)
        {
            IWorkspace workspace = mainSheet.Workspace;
            _mainSheet = mainSheet;

            CreateUI();
            if (!_mainSheet.CanShowNavigationBar)
            {
                _timeInfoPanel.Visible = false;
            }
            // Sets the slider's initial online state; WorkspaceDeviceStatusChanged keeps it
            // current afterwards.
            _timeInfoPanel.TimeSlider.IsOnlineRecording = workspace.DeviceStatus == DeviceStatus.Running;
            workspace.DeviceStatusChanged += WorkspaceDeviceStatusChanged;
            workspace.Periods.ActivePeriodChanged += WorkspaceActivePeriodChanged;
            
            if (workspace.IsLoaded)
            {
                InitializeTimeBar();
                EndLoadProgress();
                ConnectToUI();
                
            }
            else
            {
                // Both handlers detach themselves. OnLoadingFinished also detaches OnConnectToUI,
                // so ConnectToUI runs in this path only if the workspace raises ConnectToUI before
                // LoadingFinished.
                _mainSheet.Workspace.LoadingFinished += OnLoadingFinished;
                workspace.ConnectToUI += OnConnectToUI;
            }
            // Tool-view events are hooked whatever the load state, so views added during loading
            // are docked as they arrive.
            workspace.ToolViews.ToolViewAdded += OnNewToolViewAdded;
            workspace.ToolViews.ToolViewRemoved += OnToolViewRemoved;
        }
        

        /// <summary>
        /// Besides updating the online flag, this retries media setup, since a recording's media
        /// channels may only be present after the device state changes.
        /// </summary>
        void WorkspaceDeviceStatusChanged(object sender, EventArgs e)
        {
            _timeInfoPanel.TimeSlider.IsOnlineRecording = _mainSheet.Workspace.DeviceStatus == DeviceStatus.Running;
            SetMediaParts();
        }

        /// <summary>
        /// Pushes the panel's collapsed state to the sheet; OnNavigationbarCollapsedChanged copies
        /// it back the other way.
        /// </summary>
        void OnCollaspedPanelChanged(object sender, EventArgs e)
        {
            _mainSheet.NavigationBarCollapsed = _timeInfoPanel.Collapsed;
        }

        /// <summary>
        /// Mirrors dock open/close requests from the canvas onto the matching dock panel; other
        /// DockStyle values are ignored.
        /// </summary>
        void OnSignalCanvasToolDockStatusChanged(object sender, DockStatusChangedEventArgs e)
        {
            if (e.Panel == DockStyle.Top)
                _viewDockManager.Top.DockOpen = e.DockOpen;

            if (e.Panel == DockStyle.Bottom)
                _viewDockManager.Bottom.DockOpen = e.DockOpen;
        }

        /// <summary>
        /// Only the first media channel is considered, and it is accepted when its Type has the
        /// Audio flag set, even if other flags are combined with it. Otherwise the panel is left
        /// unchanged.
        /// </summary>
        void SetMediaParts()
        {
            if (_mainSheet.Workspace.Recording != null && _mainSheet.Workspace.Recording.MediaChannels.Count > 0)
            {
                IMediaChannel mediaChannel = _mainSheet.Workspace.Recording.MediaChannels[0];
                if ((mediaChannel.Type & MediaType.Audio) == MediaType.Audio)
                {
                    _timeInfoPanel.SetMediaChannel(mediaChannel);
                }
            }
        }

        public ViewDockManager DockManger
        {
            get { return _viewDockManager; }
        }

        /// <summary>
        /// Workspace events may arrive on another thread, so this re-posts itself to the UI thread
        /// with the same arguments before touching any controls.
        /// </summary>
        void WorkspaceActivePeriodChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(WorkspaceActivePeriodChanged), sender, e);
                return;
            }
            _mainSheetControl.ActivePeriodChanged();
            if (_mainSheet != null)
            {
                _timeInfoPanel.RecordingStartTime = _mainSheet.TimeAxis.Min;
            }
        }

        void OnNavigationbarCollapsedChanged(object sender, NavigationArgs e)
        {
            _timeInfoPanel.Collapsed = _mainSheet.NavigationBarCollapsed;
        }

        /// <summary>
        /// Views owned by other sheets are ignored. A view's prebuilt Control is reused, and
        /// CreateUI is called only when it has none.
        /// </summary>
        void OnNewToolViewAdded(object sender, ToolViewArgs e)
        {
            try
            {
                if (e.ToolView.OwnerSheet != _mainSheet)
                    return;

                IToolViewPlugin tool = e.ToolView;

                // If a complete control is already defined add that view instead of creating a new one.
                Control control = tool.Control ?? tool.CreateUI(_mainSheet);

                if (control != null) {
                    // For a maximized view, the container that AddControl placed the control in is
                    // filled and raised over the rest of this control.
                    AddOverView(tool, control, control.Text, e.IsNew);
                    if (e.ToolView.IsMaximized) {
                        control.Parent.Dock = DockStyle.Fill;
                        control.Parent.BringToFront();
                    }
                    if (tool.SingleInstance) {
                        tool.SingleInstanceShown();
                    }
                }
            }
            catch (LicenseException)
            {
                // A license failure reports the view's name in a warning box.
                MessageBoxEx.Show(this, string.Format(Strings.HasInvalidLicense, e.ToolView.Name), Strings.InvalidLicense, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception)
            {
                // Other errors are shown only once the workspace is loaded; failures while loading
                // are dropped silently.
                if (_mainSheet.Workspace.IsLoaded)
                    MessageBoxEx.Show(this, Strings.AnErrorOccuredRunningTheToolView );
            }
        }

        /// <summary>
        /// Removes a view from the docks when it belongs to this sheet or is pinned.
        /// </summary>
        void OnToolViewRemoved(object sender, ToolViewArgs e)
        {
            if (_viewDockManager != null)
            {
                if (e.ToolView.OwnerSheet == _mainSheet || e.ToolView.IsPinned)
                    _viewDockManager.RemoveView(e.ToolView);
            }
        }

        /// <summary>
        /// One-shot handler: it detaches itself and OnConnectToUI before finishing the load.
        /// </summary>
        void OnLoadingFinished(object sender, RecordingArgs e)
        {
            _mainSheet.Workspace.LoadingFinished -= OnLoadingFinished;
            _mainSheet.Workspace.ConnectToUI -= OnConnectToUI;
            InitializeTimeBar();
            EndLoadProgress();
        }

        /// <summary>
        /// Relies on the workspace's Recording already existing, which holds once loading has
        /// finished.
        /// </summary>
        void InitializeTimeBar()
        {
            _timeInfoPanel.RecordingStartTime =  _mainSheet.Workspace.Recording.StartTime;
            _timeInfoPanel.TimeSlider.Periods = _mainSheet.Workspace.Periods;
            SetMediaParts();
        }

        /// <summary>
        /// One-shot handler that detaches before wiring the sheet to the UI.
        /// </summary>
        void OnConnectToUI(object sender, EventArgs args)
        {
            _mainSheet.Workspace.ConnectToUI -= OnConnectToUI;
            ConnectToUI();
        }

        /// <summary>
        /// Connects the sheet control and subscribes to canvas and sheet events, then hands the
        /// time axis and scorings to the time panel. During live recording both tool docks start
        /// closed.
        /// </summary>
        void ConnectToUI()
        {
            _mainSheetControl.ConnectToUI();
            _mainSheet.SignalCanvas.DoubleClickOnNoteMarker += OnDoubleClickOnNoteMarker;
            _mainSheet.SignalCanvas.ToolDockStatusChanged += OnSignalCanvasToolDockStatusChanged;
            _mainSheet.SignalCanvas.EventProperties += OnEventProperties;

            _mainSheet.NavigationBarCollapsedChanged += OnNavigationbarCollapsedChanged;
            _mainSheet.ActiveSignalChanged += OnTraceWithFocusChanged;
            _timeInfoPanel.TimeAxis = _mainSheet.TimeAxis;
            _timeInfoPanel.Scorings = _mainSheet.Workspace.Recording.Scorings;

            if (_mainSheet.Workspace.DeviceStatus == DeviceStatus.Running)
            {
                _viewDockManager.Top.DockOpen = false;
                _viewDockManager.Bottom.DockOpen = false;
            }
     }

        /// <summary>
        /// If the event type has no custom properties, e is returned untouched. Otherwise the
        /// dialog's result sets either the new properties with Cancel false, or Cancel true.
        /// </summary>
        private void OnEventProperties(object sender, EventPropertiesEventArgs e)
        {
            if (e.EventType.Properties.CustomProperties.Length == 0) return;

            // The dialog owner comes from the workspace's service lookup and may be null if no
            // window is registered.
            var owner = _mainSheet.Workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            using (var dlg = new EventCustomPropertyDialog(e.EventType))
            {
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    e.Properties = dlg.GetProperties();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Opens an in-place sticky-note editor for the selected marker. Nothing happens when no
        /// marker is selected, when the marker is a human scoring, or when it carries a "biocal"
        /// property.
        /// </summary>
        void OnDoubleClickOnNoteMarker(object sender, EventArgs e) 
        {
            Marker clickedMarker = _mainSheet.SelectedMarker;
            if (clickedMarker != null && clickedMarker.Properties.ScoringKey != null && clickedMarker.Properties.ScoringKey.Type == ScoringType.HumanScoring) return;
            if (clickedMarker == null || clickedMarker.Properties["biocal"] != null) return;

            string content = string.Empty;
            MarkerProperty notesProperty = clickedMarker.Properties["notes"];
            if (notesProperty != null)
            {
                content = notesProperty.Value;
            }

            // The marker's event type supplies the note's background and border colours.
            var type = _mainSheet.Workspace.Application.Events.Types[clickedMarker.Key.Type];
            PostitNoteControl postitControl = new PostitNoteControl(content, type.Properties.BackgroundColor, type.Properties.BorderColor);
            // The marker start in axis pixels minus the canvas's XLocation gives its x relative to
            // the visible canvas area.
            int x = (int)(_mainSheet.TimeAxis.DateToPixel(clickedMarker.Period.From) - _mainSheet.SignalCanvas.XLocation);

            Rectangle bounds = MarkerDrawing.GetNoteBounds(clickedMarker, type.Properties, x);
            // A stored "userChangedSize" property means the note keeps its computed bounds size;
            // otherwise Size.Empty marks that it was never resized.
            postitControl.UserChangedSize = clickedMarker.Properties["userChangedSize"] == null ? Size.Empty : bounds.Size;
            // The editor works on a copy, so the selected marker is not changed until the note is
            // committed with Set.
            clickedMarker = clickedMarker.Copy();


            postitControl.Bounds = bounds;
            postitControl.Parent = _mainSheetControl.ContentControl;
            postitControl.BringToFront();
            postitControl.Focus();
            // When the note closes, a fresh copy gets the text, the size and a "bounds" entry of
            // "w;h;top"; for example, a 200x120 note at top 40 gives "200;120;40". A user-resized
            // size replaces the computed width and height.
            postitControl.GoingAway += delegate 
            {
                bounds = postitControl.Bounds;
                clickedMarker = clickedMarker.Copy();
                clickedMarker.Properties.Add("notes", postitControl.Content);
                int w = bounds.Width;
                int h = bounds.Height;
                if (postitControl.UserChangedSize != Size.Empty) 
                {
                    w = postitControl.UserChangedSize.Width;
                    h = postitControl.UserChangedSize.Height;
                    clickedMarker.Properties.Add("userChangedSize", this.Size.ToString ());
                }
                clickedMarker.Properties.Add("bounds", string.Format("{0};{1};{2}", w, h, bounds.Top));
                // The first save stamps "createdby" with the user name and ticks; later saves
                // stamp "lastedit" instead.
                if (clickedMarker.Properties["createdby"] == null)
                {
                    clickedMarker.Properties.Add("createdby", string.Format("{0};{1}", Environment.UserName, DateTime.Now.Ticks));
                }
                else
                {
                    clickedMarker.Properties.Add("lastedit",string.Format("{0};{1}", Environment.UserName, DateTime.Now.Ticks));    
                }

                if (_mainSheet.Workspace.DeviceStatus != DeviceStatus.Running)
                {
                    // Adjust position of marker so marker period always starts at data start time
                    clickedMarker.Period = new Period(_mainSheet.TimeAxis.Low + _mainSheet.TimeAxis.PixelToTimeSpan(bounds.Left), clickedMarker.Period.Duration);
                }
                // Stores the edited copy in the recording's sticky notes, makes it the hover
                // marker and redraws it on the canvas.
                _mainSheet.Workspace.Recording.Scorings.StickyNotes.Set(clickedMarker);
                _mainSheet.HoverMarker = clickedMarker;
                RecordingSurface.MarkerLayer.RefreshMarker(clickedMarker);
            };

        }

        /// <summary>
        /// The cast assumes the sheet's canvas is the concrete SignalCanvas type.
        /// </summary>
        protected SignalCanvas RecordingSurface
        {
            get { return (SignalCanvas)_mainSheet.SignalCanvas; }
        }

        /// <summary>
        /// Layout is skipped while hidden, so docking is computed on the first layout after the
        /// control becomes visible.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (Visible)
                base.OnLayout(e);
        }

        /// <summary>
        /// A null new signal keeps the sessions already shown.
        /// </summary>
        void OnTraceWithFocusChanged(object sender, SignalSelectionArgs args)
        {
            if (args.NewSignal != null)
            {
                _timeInfoPanel.SetSessions(args.NewSignal.Sessions);
            }
        }

        /// <summary>
        /// Slider drags are bracketed by BeginScrolling and EndScrolling on the sheet control.
        /// </summary>
        void OnSliderValueChangeBegan(object sender, EventArgs e)
        {
            _mainSheetControl.BeginScrolling();
        }

        void OnSliderValueChangeEnded(object sender, EventArgs e)
        {
            _mainSheetControl.EndScrolling();
        }

        /// <summary>
        /// A splitter is usable and visible only while its dock is open. The canvas flag is written
        /// only when it differs from the dock's state.
        /// </summary>
        void OnViewDockStatusChanged(object sender, DockStatusChangedEventArgs e)
        {
            if (e.Panel == DockStyle.Top)
            {
                _toolTopSplitter.Enabled = e.DockOpen;
                _toolTopSplitter.Visible = e.DockOpen;
                if (_viewDockManager.Top.DockOpen != _mainSheet.SignalCanvas.TopDockOpen)
                {
                    _mainSheet.SignalCanvas.TopDockOpen = e.DockOpen;
                }
            }
            if (e.Panel == DockStyle.Bottom)
            {
                _toolBottomSplitter.Enabled = e.DockOpen;
                _toolBottomSplitter.Visible = e.DockOpen;
                if (_viewDockManager.Bottom.DockOpen != _mainSheet.SignalCanvas.BottomDockOpen)
                {
                    _mainSheet.SignalCanvas.BottomDockOpen = e.DockOpen;
                }
            }
        }

        /// <summary>
        /// Tagging the control with its plugin lets later code get from the control back to the
        /// view.
        /// </summary>
        void AddOverView(IToolViewPlugin toolView, Control control, string title, bool isNew)
        {
            control.Tag = toolView;
            var tabPage = _viewDockManager.AddControl(toolView, control, isNew);
            tabPage.Text = title;
        }

        /// <summary>
        /// Each new step is prepended, so the newest appears first; "Reading" then "Filtering"
        /// shows "Filtering..." above "Reading...".
        /// </summary>
        public void LogAction(string action)
        {
            // Allow this to pass even if dispose was called.
            if (_loadLoggerTextBox != null)
            {
                _loadLoggerTextBox.Text = action + "..." + Environment.NewLine + _loadLoggerTextBox.Text;
            }
        }

        /// <summary>
        /// Any exception while unsubscribing is swallowed so that disposal always reaches the base
        /// call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Allowing this to fail for some reason is also fine.
            try
            {
                _mainSheet.Workspace.DeviceStatusChanged -= WorkspaceDeviceStatusChanged;
                _mainSheet.Workspace.Periods.ActivePeriodChanged -= WorkspaceActivePeriodChanged;
                _mainSheet.Workspace.ToolViews.ToolViewAdded -= OnNewToolViewAdded;
                _mainSheet.Workspace.ToolViews.ToolViewRemoved -= OnToolViewRemoved;
                _timeInfoPanel.CollapsedChanged -= OnCollaspedPanelChanged;
            }
            catch { }

            // The dock manager is disposed explicitly before the base control disposes its
            // children.
            if (_viewDockManager != null) _viewDockManager.Dispose();

            base.Dispose(disposing);
        }

        public bool IsShowingProgress
        {
            get { return _progress != null; }
        }

        /// <summary>
        /// Attached only after loading has ended, so it cannot toggle playback during startup.
        /// </summary>
        void OnTimeSliderDraggedToMax(object sender, EventArgs e)
        {
            // If in recording mode with Live view, unpause playback if paused.
            if (_mainSheet.PlayBackMode == PlayBackMode.Live && _mainSheet.Workspace.CurrentDevice.IsRecording())
            {
                _mainSheet.TogglePlaybackPause();
            }
        }

        /// <summary>
        /// The Location and Anchor values are replaced by the Dock settings below. Instances are
        /// created before any are added, so the Controls order is decided in one place.
        /// </summary>
        void CreateUI()
        {
            SuspendLayout();

            _timeInfoPanel = new TimeInfoPanel
                {
                    Anchor = AnchorStyles.None,
                    BackColor = Color.FromArgb(238, 243, 249),
                    Location = new Point(2000, 0),
                    Size = new Size(495, 41),
                    TabIndex = 4
                };
            _timeInfoPanel.OnSliderValueChangedBegan += OnSliderValueChangeBegan;
            _timeInfoPanel.OnSliderValueChangedEnded += OnSliderValueChangeEnded;
            _timeInfoPanel.CollapsedChanged += OnCollaspedPanelChanged;
            _timeInfoPanel.Dock = DockStyle.Top;

            _mainSheetControl = new SignalLayoutContainer()
                {
                    Visible = false,
                    Anchor = AnchorStyles.None,
                    Location = new Point(2000, 41),
                    Size = new Size(0, 0)
                };
            _mainSheetControl.SetSignalSheet(_mainSheet);
            _mainSheetControl.Dock = DockStyle.Fill;

            // The dock manager owns the Top and Bottom panels that are added as children below.
            _viewDockManager = new ViewDockManager(_mainSheet, _mainSheet.Workspace);

            _toolTopSplitter = new Splitter()
                {
                    Dock = DockStyle.Top,
                    BackColor = _mainSheet.Colors.SheetTabColor,
                    Height = 2,
                    Enabled = false,
                    Visible = false
                };

            _toolBottomSplitter = new Splitter()
                {
                    Dock = DockStyle.Bottom,
                    BackColor = _mainSheet.Colors.SheetTabColor,
                    Height = 2,
                    Enabled = false,
                    Visible = false
                };

           // WinForms docks children from the back of the z-order forward. After the two
           // BringToFront calls, the bottom dock and its splitter are placed first, then the top
           // dock and its splitter, then the time panel, and the sheet fills what remains.
           Controls.Add(_toolTopSplitter);
           Controls.Add(_viewDockManager.Top);
           Controls.Add(_toolBottomSplitter);
           Controls.Add(_viewDockManager.Bottom);
            _viewDockManager.ToolDockStatusChanged += OnViewDockStatusChanged;
            Controls.Add(_mainSheetControl);
            Controls.Add(_timeInfoPanel);

            // Force fix Z-order
            _timeInfoPanel.BringToFront();
            _mainSheetControl.BringToFront();

            ResumeLayout(false);

            // Controls added by CreateUI went in front of the overlays, so the overlays are raised
            // again while loading is still in progress.
            if (_progress != null) _progress.BringToFront();
            if (_loadLoggerTextBox != null) _loadLoggerTextBox.BringToFront();
        }
    }
}
