/*
 * Hosts the study results sheet, a white page whose child panels (recording info, subject,
 * respiratory indices, sleep stages, indicators and a study overview plot) are bound to one
 * workspace at a time. SetWorkspace moves event subscriptions from the old workspace to the new
 * one and lays a full-page progress panel over the content. Once the workspace reports it is
 * loaded, recording and analysis events are hooked and the overview is populated. Active period
 * changes apply at once when the sheet is visible and otherwise wait for the next paint. Download
 * status events from the current device open a modal download dialog on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using log4net;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStyles;

using BraneRix.PelmeRel.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    public class RecordingResultsPage : UserControl, IWorkspaceProvider
    {
        static ILog _logger = LogManager.GetLogger("ReviewStudyPage");
        LorvitorStartPageSheet _sheet;
        IWorkspace _workspace;
        IProgressPanel _progressPanel;
        DownloadDialog _downloadDialog;
        Timer _showDownloadDialogTimer;
        /// <summary>
        /// Baseline taken by PopulateControls; OnRecordingInfoChanged compares fresh recording info
        /// against these three fields to decide which panels to invalidate.
        /// </summary>
        List<SingleBodySourcePeriodInfo> _singleBodySourceInfo;
        DateTime? _recordingStartTime;
        DateTime? _recordingStopTime;
        /// <summary>
        /// Device whose DownloadStatusChanged is subscribed, kept so the handler can be detached
        /// when the device or workspace changes.
        /// </summary>
        IDownloadDevice _currentDevice;

        IContainer components;
        SubjectInfoPanel _subjectInfoPanel;
        RespiratoryIndicesPanel _sleepParametersPanel;
        StudyOverviewPanel _studyOverviewPanel;
        SleepStagesPanel _sleepStagesPanel;
        FlowLayoutPanel _recordingInfoFlowLayoutPanel;
        DividerLine _respiratoryIndicesPanelSeparator;
        DividerLine _sleepStagesPanelSeparator;
        RecordingInfoPanel _recordingInfoPanel;
        DividerLine _patientInformationPanelSeparator;
        IndicatorPanel _indicatorPanel;
        Panel _topPanel;
        Panel panel1;
        FlowLayoutPanel flowLayoutPanel1;
        DividerLine _indicatorDividerLine;

        public RecordingResultsPage()
        {
            this.InitializeComponent();
            this._workspace = null;
            this.BackColor = Color.White;

            // Overrides the designer colour on three separators; _indicatorDividerLine keeps the
            // colour set in InitializeComponent.
            var dividerColor = Colors.Blue.TwentyPercent;
            this._patientInformationPanelSeparator.LineColor = _respiratoryIndicesPanelSeparator.LineColor = this._sleepStagesPanelSeparator.LineColor = dividerColor;
        }

        /// <summary>
        /// Requires a panel created by SetProgressPanel: with no panel the cast yields null and the
        /// Dispose call throws.
        /// </summary>
        public void DisposeLoadProgress()
        {
            ((IDisposable)_progressPanel).Dispose();
            this._progressPanel = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            // Set when the active period changed while the sheet was hidden; the first paint after
            // the sheet shows again applies the change.
            if (this.ActivePeriodChangePending)
            {
                this.ActivePeriodChanged();
            }
        }

        public IProgressPanel LoadProgress
        {
            get
            {
                return this._progressPanel;
            }
        }

        public LorvitorStartPageSheet Sheet
        {
            set {
                this._sheet = value;

                // Only these three panels take the sheet here; the overview panel receives it
                // through PopulateControls.
                if (this._recordingInfoPanel != null) { this._recordingInfoPanel.Sheet = this._sheet; }
                if (this._sleepParametersPanel != null) { this._sleepParametersPanel.Sheet = this._sheet; }
                if (this._indicatorPanel != null) { this._indicatorPanel.Sheet = this._sheet; }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        public string SheetName => Strings.StudyResults;

        public void SetWorkspace(IWorkspace workspace)
        {
            // Detach every handler from the previous workspace so it no longer updates this page;
            // recording and analysis handlers exist only when that workspace had a Recording.
            if (_workspace != null)
            {
                _workspace.LoadingFinished -= _workspace_LoadingFinished;
                _workspace.Periods.ActivePeriodChanged -= this.OnWorkspaceActivePeriodChanged;
                _workspace.TryingToClose -= this.OnWorkspaceCloseStarted;
                _workspace.CurrentDeviceChanged -= this.CurrentDeviceChanged;
                _workspace.Application.Settings.SettingsChanged -= this.OnAppSettingsChanged;

                if (_workspace.Recording != null)
                {
                    this._workspace.Recording.Info.InfoChanged -= this.OnRecordingInfoChanged;
                    this._workspace.Analysis.AnalysisEnded -= OnAnalysisEnded;
                }
            }
            this._workspace = workspace;

            // Child panels are rebound even when the new workspace is null.
            _subjectInfoPanel.Workspace = workspace;
            _sleepParametersPanel.Workspace = workspace;
            _sleepStagesPanel.Workspace = workspace;
            _recordingInfoPanel.Workspace = workspace;
            _indicatorPanel.Workspace = workspace;

            if (_workspace != null)
            {
                _workspace.TryingToClose += this.OnWorkspaceCloseStarted;
                _workspace.CurrentDeviceChanged += this.CurrentDeviceChanged;

                _workspace.Application.Settings.SettingsChanged += this.OnAppSettingsChanged;

                // Recording and analysis events are subscribed in the LoadingFinished handler, or
                // here directly when the workspace is already loaded.
                if (!_workspace.IsLoaded)
                {
                    _workspace.LoadingFinished += _workspace_LoadingFinished;
                    WireDownloadDevice();
                }
                else
                {
                    WireDownloadDevice();
                    this._workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
                    this._workspace.Analysis.AnalysisEnded += OnAnalysisEnded;
                    this.PopulateControls();
                }

                // The progress panel is docked to fill and brought to front, covering the page
                // until DisposeLoadProgress removes it.
                SetProgressPanel();

                // Subscribed last, after the load state has been handled, so period changes reach
                // a page that is already wired.
                _workspace.Periods.ActivePeriodChanged += this.OnWorkspaceActivePeriodChanged;
            }
        }

        void SetProgressPanel()
        {
            // The bar style is used only for a cloud workspace while cloud mode is CloudStudies;
            // every other case gets the plain loading panel.
            if (_workspace is BraneRix.UI.Core.CloudWorkspace && Lorvitor.ComponentModel.Constants.Settings.CloudMode == CloudMode.CloudStudies)
            {
                var loadingBarPanel = new LoadingProgressBarPanel
                {
                    Dock = DockStyle.Fill
                };

                this.Controls.Add(loadingBarPanel);
                loadingBarPanel.BringToFront();
                this._progressPanel = loadingBarPanel;
            }
            else
            {
                var loadingPanel = new LoadingProgressPanel
                {
                    Dock = DockStyle.Fill
                };

                this.Controls.Add(loadingPanel);
                loadingPanel.BringToFront();
                this._progressPanel = loadingPanel;
            }
        }

        void OnAnalysisEnded(object sender, AnalysisEventArgs e)
        {
            // Invalidate followed by Update forces a synchronous repaint, which also runs OnPaint
            // and any pending period change.
            this.InvokeIfRequired(() =>
            {
                this.Invalidate();
                this.Update();
            });
        }

        void OnAppSettingsChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception from invalidating the plot is ignored, so a settings change never
                // propagates an error out of this handler.
                this._studyOverviewPanel.OverviewPlot.InvalidateContent();
            }
            catch { }
        }

        void CurrentDeviceChanged(object sender, DeviceEventArgs e)
        {
            WireDownloadDevice();
        }

        void WireDownloadDevice()
        {
            // Detaching first keeps the handler from being attached to two devices. If the new
            // device is not an IDownloadDevice, _currentDevice keeps the old, already detached
            // reference.
            UnwireDownloadDevice();
            if (this._workspace.CurrentDevice is IDownloadDevice device)
            {
                this._currentDevice = device;
                device.DownloadStatusChanged += DownloadStatusChanged;
            }
        }

        // This handler is for communicating download status.
        void DownloadStatusChanged(object sender, DownloadEventArgs e)
        {
            // Only two messages are acted on; all others are ignored.
            switch (e.DownloadMessage)
            {
                case DownloadMessages.Download_Incomplete_Stopped:
                    // A stopped, incomplete download shows the normal dialog only for a loaded
                    // workspace that is not closing.
                    if (_workspace != null && _workspace.IsLoaded && !_workspace.IsClosing)
                    {
                        this.ShowDownloadDialog(false, e.CompletedDownloads);
                    }
                    break;
                // A corrupt file opens the dialog in error state without checking the workspace
                // state.
                case DownloadMessages.Download_Error_CorruptFile:
                    this.ShowDownloadDialog(true, e.CompletedDownloads);
                    break;
            }
        }

        void UnwireDownloadDevice()
        {
            if (this._currentDevice != null)
            {
                this._currentDevice.DownloadStatusChanged -= this.DownloadStatusChanged;
            }
        }

        void OnWorkspaceCloseStarted(object sender, WorkspaceArgs e)
        {
            if (this._showDownloadDialogTimer != null)
            {
                _showDownloadDialogTimer.Tick -= OnShowDownloadDialogTimer;
                _showDownloadDialogTimer.Enabled = false;
                _showDownloadDialogTimer.Dispose();
                _showDownloadDialogTimer = null;
            }
            if (this._downloadDialog != null)
            {
                _downloadDialog.Dispose();
                _downloadDialog = null;
            }
            this._workspace.TryingToClose -= this.OnWorkspaceCloseStarted;
        }

        void OnWorkspaceActivePeriodChanged(object sender, EventArgs e)
        {
            // Off the UI thread the posted call goes straight to ActivePeriodChanged, so the
            // visibility check below applies only when the event arrives on the UI thread.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(this.ActivePeriodChanged));
                return;
            }

            if (!this._sheet.IsVisible)
            {
                this.ActivePeriodChangePending = true;
                return;
            }

            this.ActivePeriodChanged();
        }

        public bool ActivePeriodChangePending { get; set; }

        void ActivePeriodChanged()
        {
            // Cleared first so OnPaint does not apply the same change again.
            this.ActivePeriodChangePending = false;

            // Before loading finishes nothing is redrawn; _workspace_LoadingFinished populates the
            // controls instead.
            if (_workspace.IsLoaded)
            {
                this._studyOverviewPanel.OverviewPlot.ClearDays();
                this.PopulateControls();
            }
        }

        void ShowDownloadDialog(bool showErrorState, DownloadMessages msg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool, DownloadMessages>(this.ShowDownloadDialog), showErrorState, msg);
                return;
            }

            // A post from BeginInvoke can arrive after the page was disposed.
            if (!this.IsDisposed)
            {
                if (this._downloadDialog == null)
                {
                    this._downloadDialog = new DownloadDialog(this._workspace, showErrorState);
                    _downloadDialog.Initialize();
                    _downloadDialog.StartPosition = FormStartPosition.CenterParent;
                    // ShowDialog blocks until the dialog closes. OnWorkspaceCloseStarted may
                    // dispose and clear the field in the meantime, hence the null check after it.
                    _downloadDialog.ShowDialog(this);
                    if (_downloadDialog != null)
                    {
                        _downloadDialog.Dispose();
                        _downloadDialog = null;
                    }
                }
                else if (showErrorState)
                {
                    // While a dialog is already open, only error calls reach it; non-error calls
                    // are dropped.
                    _downloadDialog.ShowError(msg);
                }
            }
        }

        void PopulateControls()
        {
            if (_workspace != null)
            {
                this.InvokeIfRequired(() =>
                {
                    // Refreshes the baseline used by OnRecordingInfoChanged before the overview
                    // panel is filled.
                    _singleBodySourceInfo = _workspace.Recording.Info.SingleBodySourceInfo;
                    _recordingStartTime = _workspace.Recording.Info.RecordingStart;
                    _recordingStopTime = _workspace.Recording.Info.RecordingStop;

                    _studyOverviewPanel.PopulateControls(this._workspace, this._sheet);
                });
            }
        }

        void _workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            if (this._workspace != null)
            {
                // One-shot: detaches itself, then hooks recording and analysis events now that
                // Recording is available.
                this._workspace.LoadingFinished -= this._workspace_LoadingFinished;
                this._workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
                this._workspace.Analysis.AnalysisEnded += OnAnalysisEnded;
                this.PopulateControls();
            }
        }

        void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke, unlike the BeginInvoke calls elsewhere, waits until the UI thread has
                // handled the change.
                this.Invoke(new EventHandler(this.OnRecordingInfoChanged), sender, e);
                return;
            }

            // Nullable Equals compares values, with two nulls counting as equal. For example, a
            // stored start of 22:00 and a new start of 22:30 differ, so both the overview plot and
            // the respiratory panel are invalidated.
            if (!_recordingStartTime.Equals(this._workspace.Recording.Info.RecordingStart) || !_recordingStopTime.Equals(this._workspace.Recording.Info.RecordingStop))
            {
                _recordingStartTime = this._workspace.Recording.Info.RecordingStart;
                _recordingStopTime = this._workspace.Recording.Info.RecordingStop;
                this._studyOverviewPanel.OverviewPlot.InvalidateContent();
                this._sleepParametersPanel.InvalidateContent();
            }

            var nextArray = this._workspace.Recording.Info.SingleBodySourceInfo;
            // True when some new entry's coherence matches no old entry's. For example, old {1, 2}
            // and new {2, 3} gives true, because 3 is unmatched; new {2, 1} gives false. An empty
            // new list gives false, and an empty old list with any new entry gives true.
            bool coherenceChanged = nextArray.Any(newInfo => _singleBodySourceInfo.All(oldInfo => oldInfo.Coherence != newInfo.Coherence));
            if (coherenceChanged)
            {
                _singleBodySourceInfo = nextArray;
                this._studyOverviewPanel.OverviewPlot.InvalidateContent();
            }
        }

        public RespiratoryIndicesPanel RecInfoPanel
        {
            get
            {
                return this._sleepParametersPanel;
            }
        }

        void OnShowDownloadDialogTimer(object sender, EventArgs e)
        {
            try
            {
                // The timer is torn down before the dialog is shown, so it fires at most once.
                _showDownloadDialogTimer.Tick -= OnShowDownloadDialogTimer;
                _showDownloadDialogTimer.Enabled = false;
                _showDownloadDialogTimer.Dispose();
                _showDownloadDialogTimer = null;

                if (_workspace != null && _workspace.IsLoaded && !_workspace.IsClosing)
                {
                    // Exceptions from the timer teardown or from showing the dialog are swallowed
                    // here.
                    ShowDownloadDialog(false, DownloadMessages.Download_Completed_Clean | DownloadMessages.DoubleBridge_DataFound_Keep);
                }
            }
            catch { }
        }

        RecordingType GetRecordingType()
        {
            return _workspace.Recording.Info.RecordingType;
        }

        StudyTypeAndDefaults GetDefaultRecordingType()
        {
            StudyTypeAndDefaults result = null;
            foreach (var type in _workspace.Application.Settings.StudyTypes)
            {
                // Case-insensitive match on study type. The first match wins, and null is returned
                // when no study type matches.
                if (String.Compare(type.StudyType, _workspace.Recording.Info.StudyType, true) == 0)
                {
                    result = type;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the layout: the information panels and their separators flow in _topPanel above
        /// the overview panel. ApplyResources supplies sizes, positions and docking from the
        /// resource file, and SuspendLayout and ResumeLayout batch the layout work.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RecordingResultsPage));
            this._recordingInfoFlowLayoutPanel = new FlowLayoutPanel();
            this._recordingInfoPanel = new RecordingInfoPanel();
            this._patientInformationPanelSeparator = new DividerLine();
            this._subjectInfoPanel = new SubjectInfoPanel();
            this._respiratoryIndicesPanelSeparator = new DividerLine();
            this._sleepParametersPanel = new RespiratoryIndicesPanel();
            this._sleepStagesPanelSeparator = new DividerLine();
            this._sleepStagesPanel = new SleepStagesPanel();
            this._indicatorDividerLine = new DividerLine();
            this._indicatorPanel = new IndicatorPanel();
            this._topPanel = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this._studyOverviewPanel = new StudyOverviewPanel();
            this._recordingInfoFlowLayoutPanel.SuspendLayout();
            this._topPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _recordingInfoFlowLayoutPanel
            // 
            resources.ApplyResources(this._recordingInfoFlowLayoutPanel, "_recordingInfoFlowLayoutPanel");
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._recordingInfoPanel);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._patientInformationPanelSeparator);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._subjectInfoPanel);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._respiratoryIndicesPanelSeparator);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._sleepParametersPanel);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._sleepStagesPanelSeparator);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._sleepStagesPanel);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._indicatorDividerLine);
            this._recordingInfoFlowLayoutPanel.Controls.Add(this._indicatorPanel);
            this._recordingInfoFlowLayoutPanel.Name = "_recordingInfoFlowLayoutPanel";
            // 
            // _recordingInfoPanel
            // 
            resources.ApplyResources(this._recordingInfoPanel, "_recordingInfoPanel");
            this._recordingInfoPanel.BackColor = Color.White;
            this._recordingInfoPanel.Name = "_recordingInfoPanel";
            this._recordingInfoPanel.Sheet = null;
            this._recordingInfoPanel.Workspace = null;
            // 
            // _patientInformationPanelSeparator
            // 
            this._patientInformationPanelSeparator.BackColor = Color.Transparent;
            this._patientInformationPanelSeparator.LineColor = Color.FromArgb(222, 241, 248);
            resources.ApplyResources(this._patientInformationPanelSeparator, "_patientInformationPanelSeparator");
            this._patientInformationPanelSeparator.Name = "_patientInformationPanelSeparator";
            this._patientInformationPanelSeparator.PenWidth = 1;
            this._patientInformationPanelSeparator.UseGradient = true;
            // 
            // _subjectInfoPanel
            // 
            resources.ApplyResources(this._subjectInfoPanel, "_subjectInfoPanel");
            this._subjectInfoPanel.BackColor = Color.White;
            this._subjectInfoPanel.Name = "_subjectInfoPanel";
            this._subjectInfoPanel.Workspace = null;
            // 
            // _respiratoryIndicesPanelSeparator
            // 
            this._respiratoryIndicesPanelSeparator.BackColor = Color.Transparent;
            this._respiratoryIndicesPanelSeparator.LineColor = Color.FromArgb(222, 241, 248);
            resources.ApplyResources(this._respiratoryIndicesPanelSeparator, "_respiratoryIndicesPanelSeparator");
            this._respiratoryIndicesPanelSeparator.Name = "_respiratoryIndicesPanelSeparator";
            this._respiratoryIndicesPanelSeparator.PenWidth = 1;
            this._respiratoryIndicesPanelSeparator.UseGradient = true;
            // 
            // _sleepParametersPanel
            // 
            resources.ApplyResources(this._sleepParametersPanel, "_sleepParametersPanel");
            this._sleepParametersPanel.BackColor = Color.White;
            this._sleepParametersPanel.Name = "_sleepParametersPanel";
            this._sleepParametersPanel.Sheet = null;
            this._sleepParametersPanel.Workspace = null;
            // 
            // _sleepStagesPanelSeparator
            // 
            this._sleepStagesPanelSeparator.BackColor = Color.Transparent;
            this._sleepStagesPanelSeparator.LineColor = Color.FromArgb(222, 241, 248);
            resources.ApplyResources(this._sleepStagesPanelSeparator, "_sleepStagesPanelSeparator");
            this._sleepStagesPanelSeparator.Name = "_sleepStagesPanelSeparator";
            this._sleepStagesPanelSeparator.PenWidth = 1;
            this._sleepStagesPanelSeparator.UseGradient = true;
            // 
            // _sleepStagesPanel
            // 
            resources.ApplyResources(this._sleepStagesPanel, "_sleepStagesPanel");
            this._sleepStagesPanel.BackColor = Color.White;
            this._sleepStagesPanel.Name = "_sleepStagesPanel";
            this._sleepStagesPanel.Workspace = null;
            // 
            // _indicatorDividerLine
            // 
            this._indicatorDividerLine.BackColor = Color.Transparent;
            this._indicatorDividerLine.LineColor = Color.FromArgb(222, 241, 248);
            resources.ApplyResources(this._indicatorDividerLine, "_indicatorDividerLine");
            this._indicatorDividerLine.Name = "_indicatorDividerLine";
            this._indicatorDividerLine.PenWidth = 1;
            this._indicatorDividerLine.UseGradient = true;
            // 
            // _indicatorPanel
            // 
            resources.ApplyResources(this._indicatorPanel, "_indicatorPanel");
            this._indicatorPanel.Name = "_indicatorPanel";
            this._indicatorPanel.Sheet = null;
            this._indicatorPanel.Workspace = null;
            // 
            // _topPanel
            // 
            resources.ApplyResources(this._topPanel, "_topPanel");
            this._topPanel.Controls.Add(this._recordingInfoFlowLayoutPanel);
            this._topPanel.Controls.Add(this.flowLayoutPanel1);
            this._topPanel.Name = "_topPanel";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _studyOverviewPanel
            // 
            resources.ApplyResources(this._studyOverviewPanel, "_studyOverviewPanel");
            this._studyOverviewPanel.BackColor = Color.White;
            this._studyOverviewPanel.MaxTitleWidth = 0;
            this._studyOverviewPanel.Name = "_studyOverviewPanel";
            // 
            // RecordingResultsPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this._studyOverviewPanel);
            this.Controls.Add(this._topPanel);
            resources.ApplyResources(this, "$this");
            this.Name = "RecordingResultsPage";
            this._recordingInfoFlowLayoutPanel.ResumeLayout(false);
            this._recordingInfoFlowLayoutPanel.PerformLayout();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
