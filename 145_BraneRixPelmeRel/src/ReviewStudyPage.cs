/*
 * Hosts the study review page for one workspace: subject, recording and sleep-stage panels, an
 * overview plot, and a command bar for viewing signals, viewing or printing reports, playing
 * audio, setting the recording status and publishing results. SetWorkspace hooks workspace,
 * period, device and settings events. Once the recording is loaded, PopulateControls fills the
 * panels. Active-period changes refill them, or are held until the next paint while the start page
 * sheet is hidden. Download device events drive a modal download dialog and, on completion, an
 * automatic analysis chosen by matching the recording's study type against the configured study
 * types. Events raised off the UI thread are marshalled with Invoke or BeginInvoke.
 */
#region Using Directives



using System;

using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

using System.Threading;

using BraneRix.PelmeRel.Resources;
using BraneRix.ComponentModel;



using log4net;
using System.Drawing.Drawing2D;

using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System.Collections.Generic;

#endregion

namespace BraneRix.PelmeRel
{
   	public partial class ReviewStudyPage : UserControl, IWorkspaceProvider
    {
		/// <summary>
		/// Shared by every instance of the page.
		/// </summary>
		static private ILog _logger = LogManager.GetLogger("ReviewStudyPage");

		/// <summary>
		/// Builds the child controls and loads their texts and layout from resources. The order of
		/// the six status combo items here must match the index mapping in
		/// UpdateRecordingStatusCombo and OnRecordingStatusSelectedIndexChanged. The sleep stages
		/// panel sits in column 1, row 0, which is the cell SetSleepScoringAvailable restores it
		/// to.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReviewStudyPage));
			this._viewSignalsLink = new System.Windows.Forms.Button();
			this._viewReportLink = new System.Windows.Forms.Button();
			this._publishResultsButton = new System.Windows.Forms.Button();
			this._viewReportContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.wholeRecordingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this._printReportContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.printResultPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._printDefaultReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._commandPanelBox = new System.Windows.Forms.FlowLayoutPanel();
			this._closeStudyLink = new System.Windows.Forms.Button();
			this._viewReportSplitButton = new BraneRix.UI.Forms.SplitButton();
			this._printReportSplitButton = new BraneRix.UI.Forms.SplitButton();
			this._playSoundButton = new System.Windows.Forms.Button();
			this._recordingStatusCombo = new System.Windows.Forms.ComboBox();
			this.panelsTablLayout = new System.Windows.Forms.TableLayoutPanel();
			this._subjectInfoPanel = new BraneRix.PelmeRel.SubjectInfoPanel();
			this._sleepStagesPanel = new BraneRix.PelmeRel.SleepStagesPanel();
			this._recInfoPanel = new BraneRix.PelmeRel.RecordingInformationPanel();
			this._studyOverviewPanel = new BraneRix.PelmeRel.StudyOverviewPanel();
			this._viewReportContextMenu.SuspendLayout();
			this._printReportContextMenu.SuspendLayout();
			this._commandPanelBox.SuspendLayout();
			this.panelsTablLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _viewSignalsLink
			// 
			resources.ApplyResources(this._viewSignalsLink, "_viewSignalsLink");
			this._viewSignalsLink.Name = "_viewSignalsLink";
			this._viewSignalsLink.UseCompatibleTextRendering = true;
			this._viewSignalsLink.Click += new System.EventHandler(this._viewSignalsLink_Click);
			// 
			// _viewReportLink
			// 
			resources.ApplyResources(this._viewReportLink, "_viewReportLink");
			this._viewReportLink.Name = "_viewReportLink";
			this._viewReportLink.UseCompatibleTextRendering = true;
			this._viewReportLink.Click += new System.EventHandler(this._viewReportLink_Click);
			// 
			// _publishResultsButton
			// 
			resources.ApplyResources(this._publishResultsButton, "_publishResultsButton");
			this._publishResultsButton.Name = "_publishResultsButton";
			this._publishResultsButton.UseCompatibleTextRendering = true;
			this._publishResultsButton.Click += new System.EventHandler(this._publishResultsButton_Click);
			// 
			// _viewReportContextMenu
			// 
			this._viewReportContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wholeRecordingToolStripMenuItem1});
			this._viewReportContextMenu.Name = "_viewReportContextMenu";
			resources.ApplyResources(this._viewReportContextMenu, "_viewReportContextMenu");
			this.wholeRecordingToolStripMenuItem1.Click += new System.EventHandler(this.OnReportMenuClick);
			// 
			// wholeRecordingToolStripMenuItem1
			// 
			this.wholeRecordingToolStripMenuItem1.Name = "wholeRecordingToolStripMenuItem1";
			resources.ApplyResources(this.wholeRecordingToolStripMenuItem1, "wholeRecordingToolStripMenuItem1");
			// 
			// _printReportContextMenu
			// 
			this._printReportContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printResultPageToolStripMenuItem,
            this._printDefaultReportMenuItem});
			this._printReportContextMenu.Name = "_printReportContextMenu";
			resources.ApplyResources(this._printReportContextMenu, "_printReportContextMenu");
			this._printReportContextMenu.Click += new System.EventHandler(this.OnPrintMenuClick);
			// 
			// printResultPageToolStripMenuItem
			// 
			this.printResultPageToolStripMenuItem.Name = "printResultPageToolStripMenuItem";
			resources.ApplyResources(this.printResultPageToolStripMenuItem, "printResultPageToolStripMenuItem");
			this.printResultPageToolStripMenuItem.Click += new System.EventHandler(this.OnPrintResultPageClick);
			// 
			// _printDefaultReportMenuItem
			// 
			this._printDefaultReportMenuItem.Name = "_printDefaultReportMenuItem";
			resources.ApplyResources(this._printDefaultReportMenuItem, "_printDefaultReportMenuItem");
			this._printDefaultReportMenuItem.Click += new System.EventHandler(this.OnPrintDefaultReportMenuItemClick);
			// 
			// _commandPanelBox
			// 
			resources.ApplyResources(this._commandPanelBox, "_commandPanelBox");
			this._commandPanelBox.Controls.Add(this._closeStudyLink);
			this._commandPanelBox.Controls.Add(this._viewSignalsLink);
			this._commandPanelBox.Controls.Add(this._viewReportLink);
			this._commandPanelBox.Controls.Add(this._viewReportSplitButton);
			this._commandPanelBox.Controls.Add(this._printReportSplitButton);
			this._commandPanelBox.Controls.Add(this._playSoundButton);
			this._commandPanelBox.Controls.Add(this._recordingStatusCombo);
			this._commandPanelBox.Controls.Add(this._publishResultsButton);
			this._commandPanelBox.Name = "_commandPanelBox";
			// 
			// _closeStudyLink
			// 
			resources.ApplyResources(this._closeStudyLink, "_closeStudyLink");
			this._closeStudyLink.Name = "_closeStudyLink";
			this._closeStudyLink.UseCompatibleTextRendering = true;
			this._closeStudyLink.Click += new System.EventHandler(this._closeStudyLink_Click);
			// 
			// _viewReportSplitButton
			// 
			this._viewReportSplitButton.AlwaysShowDropDown = false;
			resources.ApplyResources(this._viewReportSplitButton, "_viewReportSplitButton");
			this._viewReportSplitButton.ContextMenuStrip = this._viewReportContextMenu;
			this._viewReportSplitButton.Name = "_viewReportSplitButton";
			this._viewReportSplitButton.SplitMenuStrip = this._viewReportContextMenu;
			this._viewReportSplitButton.UseVisualStyleBackColor = true;
			this._viewReportSplitButton.Click += new System.EventHandler(this._viewReportSplitButton_Click);
			// 
			// _printReportSplitButton
			// 
			this._printReportSplitButton.AlwaysShowDropDown = false;
			resources.ApplyResources(this._printReportSplitButton, "_printReportSplitButton");
			this._printReportSplitButton.ContextMenuStrip = this._printReportContextMenu;
			this._printReportSplitButton.Name = "_printReportSplitButton";
			this._printReportSplitButton.SplitMenuStrip = this._printReportContextMenu;
			this._printReportSplitButton.UseVisualStyleBackColor = true;
			this._printReportSplitButton.Click += new System.EventHandler(this._printReportSplitButton_Click);
			// 
			// _playSoundButton
			// 
			resources.ApplyResources(this._playSoundButton, "_playSoundButton");
			this._playSoundButton.Name = "_playSoundButton";
			this._playSoundButton.UseCompatibleTextRendering = true;
			this._playSoundButton.Click += new System.EventHandler(this.OnPlayButtonClick);
			// 
			// _recordingStatusCombo
			// 
			this._recordingStatusCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._recordingStatusCombo.FormattingEnabled = true;
			this._recordingStatusCombo.Items.AddRange(new object[] {
            resources.GetString("_recordingStatusCombo.Items"),
            resources.GetString("_recordingStatusCombo.Items1"),
            resources.GetString("_recordingStatusCombo.Items2"),
            resources.GetString("_recordingStatusCombo.Items3"),
            resources.GetString("_recordingStatusCombo.Items4"),
            resources.GetString("_recordingStatusCombo.Items5")});
			resources.ApplyResources(this._recordingStatusCombo, "_recordingStatusCombo");
			this._recordingStatusCombo.Name = "_recordingStatusCombo";
			this._recordingStatusCombo.SelectedIndexChanged += new System.EventHandler(this.OnRecordingStatusSelectedIndexChanged);
			// 
			// panelsTablLayout
			// 
			resources.ApplyResources(this.panelsTablLayout, "panelsTablLayout");
			this.panelsTablLayout.Controls.Add(this._subjectInfoPanel, 0, 0);
			this.panelsTablLayout.Controls.Add(this._sleepStagesPanel, 1, 0);
			this.panelsTablLayout.Controls.Add(this._recInfoPanel, 2, 0);
			this.panelsTablLayout.Name = "panelsTablLayout";
			// 
			// _subjectInfoPanel
			// 
			this._subjectInfoPanel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this._subjectInfoPanel, "_subjectInfoPanel");
			this._subjectInfoPanel.Name = "_subjectInfoPanel";
			this._subjectInfoPanel.Workspace = null;
			// 
			// _sleepStagesPanel
			// 
			this._sleepStagesPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			resources.ApplyResources(this._sleepStagesPanel, "_sleepStagesPanel");
			this._sleepStagesPanel.Name = "_sleepStagesPanel";
			this._sleepStagesPanel.Sheet = null;
			this._sleepStagesPanel.Workspace = null;
			// 
			// _recInfoPanel
			// 
			resources.ApplyResources(this._recInfoPanel, "_recInfoPanel");
			this._recInfoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this._recInfoPanel.IsPrinting = false;
			this._recInfoPanel.Name = "_recInfoPanel";
			this._recInfoPanel.Sheet = null;
			this._recInfoPanel.Workspace = null;
			// 
			// _studyOverviewPanel
			// 
			resources.ApplyResources(this._studyOverviewPanel, "_studyOverviewPanel");
			this._studyOverviewPanel.BackColor = System.Drawing.Color.White;
			this._studyOverviewPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this._studyOverviewPanel.CaptioFillColor = System.Drawing.Color.LightSteelBlue;
			this._studyOverviewPanel.ContentColor = System.Drawing.Color.White;
			this._studyOverviewPanel.Name = "_studyOverviewPanel";
			this._studyOverviewPanel.TextColor = System.Drawing.Color.White;
			this._studyOverviewPanel.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// ReviewStudyPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panelsTablLayout);
			this.Controls.Add(this._studyOverviewPanel);
			this.Controls.Add(this._commandPanelBox);
			this.Name = "ReviewStudyPage";
			resources.ApplyResources(this, "$this");
			this._viewReportContextMenu.ResumeLayout(false);
			this._printReportContextMenu.ResumeLayout(false);
			this._commandPanelBox.ResumeLayout(false);
			this._commandPanelBox.PerformLayout();
			this.panelsTablLayout.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        public ReviewStudyPage()
        {
            InitializeComponent();
            _workspace = null;            

            // The progress panel fills the page and is brought to front, so it covers the panels
            // until DisposeLoadProgress removes it.
            _progressPanel = new LoadingProgressPanel();
            _progressPanel.Dock = DockStyle.Fill;
            Controls.Add(_progressPanel);
            _progressPanel.BringToFront();

            _savedTitle = _studyOverviewPanel.Title;
            // Runs after InitializeComponent because the combo items it measures come from the
            // resources loaded there.
            UpdateStatusComboSize();
            // Brought to front after the progress panel, so the command bar stays above the
            // loading overlay.
            _commandPanelBox.BringToFront();

            _commandPanelBox.AutoSize = true;
            _commandPanelBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.FromArgb(245, 245, 245);
            _sleepStagesPanel.SetRecInfoPanel(_recInfoPanel);
            _progressPanel.LoadingCircle.BackColor = this.BackColor;
        }

        public void DisposeLoadProgress()
        {
            // After this, LoadProgress returns null.
            _progressPanel.Dispose();
            _progressPanel = null;
        }


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Sleep-stage availability is re-evaluated on every paint, so the panel tracks
			// analysis and scoring changes without a dedicated event.
			ShowSleepStages();

			// A period change that arrived while the sheet was hidden is applied on the first
			// repaint.
			if (ActivePeriodChangePending)
			{
				ActivePeriodChanged();
			}
		}

		private void ShowSleepStages()
		{
			// Skipped entirely while analysis is running, which leaves the panel's previous
			// visibility in place.
			if (_workspace != null && _workspace.Recording != null && _workspace.Analysis.Status != AnalysisEngineStatus.Running)				
			{
				bool available = false;

				// Finds the first sleep marker at or after the recording start in the active
				// scoring.
				IMarkerIterator it = _workspace.Recording.Scorings.Active.NextIteratorAt(FullTypes.Sleep.AllSleep, _workspace.Recording.StartTime);
				if (it != null && it.Value != null)
				{
					if (_workspace.Periods.Analysis.IsEmpty == false)
					{
						// Scoring counts as available only if that marker starts before the end of
						// the last analysis period. For example, a marker from 23:10 with the last
						// period ending at 06:30 makes it available, while a marker after 06:30
						// does not.
						if (it.Value.Period.From < _workspace.Periods.Analysis.Last.To)
						{
							available = true;
						}
					}
				}

				// Detaches or restores the panel in the table layout; the Visible assignment below
				// also hides or shows it.
				IsSleepScoringAvailable = available;

				if (available)
				{
					_sleepStagesPanel.Visible = true;
				}
				else
				{
                    _sleepStagesPanel.Visible = false;					
				}
			}
		}
		
		public LoadingProgressPanel LoadProgress
		{
			get { return _progressPanel; }
		}

        /// <summary>
        /// Must be assigned before a non-null workspace is passed to SetWorkspace, because
        /// SetWorkspace dereferences _sheet.
        /// </summary>
        public LorvitorStartPageSheet Sheet
        {
            set 
            { 
                _sheet = value;
                _sheet.MarkersChanged += new EventHandler(_sheet_MarkersChanged);

				if (_recInfoPanel != null)
				{
					_recInfoPanel.Sheet = _sheet;
				}
            }
        }

        void _sheet_MarkersChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes every subscription from the previous workspace before replacing it, so handlers
        /// never fire for a workspace the page no longer shows. Passing null only detaches.
        /// </summary>
        public void SetWorkspace(IWorkspace workspace)
        {
            if (_workspace != null)
            {
                _workspace.LoadingFinished -= new System.EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                _workspace.Periods.ActivePeriodChanged -= new EventHandler(OnWorkspaceActivePeriodChanged);
				_workspace.Periods.AnalysisPeriodsChanged -= new EventHandler(Periods_AnalysisPeriodsChanged);
                _workspace.TryingToClose -= new System.EventHandler<WorkspaceArgs>(OnWorkspaceCloseStarted);
                _workspace.CurrentDeviceChanged -= new EventHandler<DeviceEventArgs>(CurrentDeviceChanged);
                _workspace.Application.Settings.SettingsChanged -= new EventHandler(OnAppSettingsChanged);

                _sheet.PlayBackModeChanged -= new EventHandler(OnWorkspacePlaybackModeChanged);

                if (_workspace.Recording != null)
                {
                    // InfoChanged is subscribed only in _workspace_LoadingFinished, so it is
                    // removed only when a recording exists.
                    _workspace.Recording.Info.InfoChanged -= new EventHandler(OnRecordingInfoChanged);
                }
            }
    
            _workspace = workspace;

			_subjectInfoPanel.Workspace = workspace;
			_recInfoPanel.Workspace = workspace;
			_sleepStagesPanel.Workspace = workspace;

            if (_workspace != null)
            {
                _workspace.TryingToClose += new System.EventHandler<WorkspaceArgs>(OnWorkspaceCloseStarted);
                _workspace.CurrentDeviceChanged += new EventHandler<DeviceEventArgs>(CurrentDeviceChanged);
                _workspace.Application.Settings.SettingsChanged += new EventHandler(OnAppSettingsChanged);

                // The publish button is shown only when a data exchange service is configured.
                if (_workspace.Application.DataExchange != null)
                {
                    _publishResultsButton.Visible = true;
                }

                // A workspace that is still loading is populated later by
                // _workspace_LoadingFinished; until then only download device events are wired.
                if (_workspace.IsLoaded == false)
                {
                    _workspace.LoadingFinished += new System.EventHandler<RecordingArgs>(_workspace_LoadingFinished);
                    WireDownloadDevice();
                }
                else
                {
                    PopulateControls();
                }

                _sheet.PlayBackModeChanged += new EventHandler(OnWorkspacePlaybackModeChanged);
                // Called once directly so the play button text matches the current playback mode
                // at once.
                OnWorkspacePlaybackModeChanged(this, EventArgs.Empty);

                _workspace.Periods.ActivePeriodChanged += new EventHandler(OnWorkspaceActivePeriodChanged);
				_workspace.Periods.AnalysisPeriodsChanged += new EventHandler(Periods_AnalysisPeriodsChanged);				
            }
        }

		private void Periods_AnalysisPeriodsChanged(object sender, EventArgs e)
		{
			ShowSleepStages();
		}

		private void OnAppSettingsChanged(object sender, EventArgs e)
		{
			try
			{
				// Any exception from repainting the plot is swallowed, so a settings change cannot
				// break the page.
				_studyOverviewPanel.OverviewPlot.InvalidateContent();
			}
			catch
			{
				// ignore any errors
			}
		}

		void CurrentDeviceChanged(object sender, DeviceEventArgs e)
		{
			WireDownloadDevice();
		}

		private void WireDownloadDevice()
		{
			// Unwires the previous device first, so switching devices leaves at most one
			// DownloadStatusChanged subscription from this page.
			UnwireDownloadDevice();
			if (_workspace.CurrentDevice is IDownloadDevice) 
			{
                IDownloadDevice device = _workspace.CurrentDevice as IDownloadDevice;
                _currentDevice = device;
				device.DownloadStatusChanged += new EventHandler<DownloadEventArgs>(DownloadStatusChanged);
			}
		}

        void DownloadStatusChanged(object sender, DownloadEventArgs e)
        {
            // Events that do not ask for download UI are ignored.
            if (e.ShowDownalodUI)
            {
                switch (e.DownloadMessage)
                {
                    case DownloadMessages.DownloadProgress:
                        // Progress opens the dialog only for a loaded workspace that is not
                        // closing.
                        if (_workspace != null && _workspace.IsLoaded &&
                            !_workspace.IsClosing)
                        {
                            ShowDownloadDialog(false);
                        }
                        break;

                    case DownloadMessages.DownloadFinished:
                        // A finished download leads to automatic analysis on the UI thread.
                        FinalizeDownload();
                        break;

                    case DownloadMessages.DownloadFailed:
                        // A failure opens the dialog in its error state, or switches an already
                        // open dialog to it.
                        ShowDownloadDialog(true);
                        break;
                }
            }
        }


		private void UnwireDownloadDevice()
		{
			if (_currentDevice != null)
			{
                _currentDevice.DownloadStatusChanged -= new EventHandler<DownloadEventArgs>(DownloadStatusChanged);
			}
		}

		/// <summary>
		/// Stops and releases the pending dialog timer and any open download dialog, then
		/// unsubscribes itself, so it runs once per workspace.
		/// </summary>
		private void OnWorkspaceCloseStarted(Object sender, WorkspaceArgs e)
		{
            if (_showDownloadDialogTimer != null)
            {
                _showDownloadDialogTimer.Tick -= new EventHandler(OnShowDownloadDialogTimer);
                _showDownloadDialogTimer.Enabled = false;
                _showDownloadDialogTimer.Dispose();
                _showDownloadDialogTimer = null;
            }

            if (_downloadDialog != null)
			{
				_downloadDialog.Dispose();
				_downloadDialog = null;
			}

			_workspace.TryingToClose -= new System.EventHandler<WorkspaceArgs>(OnWorkspaceCloseStarted);
		}

		private void OnWorkspaceActivePeriodChanged(object sender, EventArgs args)
		{
			// From another thread this posts ActivePeriodChanged straight to the UI thread,
			// without the visibility check below.
			if (InvokeRequired)
			{
				BeginInvoke(new VoidDelegate(ActivePeriodChanged));
				return;
			}
		
			// While the sheet is hidden the refresh is only flagged; OnPaint applies it later.
			if (_sheet.IsVisible == false)
			{
				this.ActivePeriodChangePending = true;
				return;
			}

			ActivePeriodChanged();
		}

		/// <summary>
		/// Set while a period change is waiting for the sheet to become visible; cleared by
		/// ActivePeriodChanged.
		/// </summary>
		public bool ActivePeriodChangePending { get; set; }

		private void ActivePeriodChanged()
		{
			ActivePeriodChangePending = false;
			if (_workspace.IsLoaded)
			{
				// The plot's day data is cleared before PopulateControls, which refills it for the
				// new period.
				_studyOverviewPanel.OverviewPlot.ClearDays();

				PopulateControls();
				ShowSleepStages();
			}
		}

		/// <summary>
		/// Shows the download dialog modally. A second call while it is open only switches it to
		/// the error state when showErrorState is true; otherwise it does nothing.
		/// </summary>
		private void ShowDownloadDialog(bool showErrorState)
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new Action<bool>(ShowDownloadDialog), showErrorState);
				return;
			}

            if (!IsDisposed)
            {
                if (_downloadDialog == null)
                {
                    // Create Download Dialog
                    _downloadDialog = new DownloadDialog(showErrorState);
                    _downloadDialog.DialogResult = DialogResult.None;
                    _downloadDialog.Initialize(_workspace);
                    _downloadDialog.StartPosition = FormStartPosition.CenterParent;

                    // ShowDialog blocks until the dialog closes, but events keep running, so
                    // OnWorkspaceCloseStarted may dispose and clear the field meanwhile; the null
                    // check below covers that.
                    _downloadDialog.ShowDialog(this);

                    // Dispose Download Dialog
                    if (_downloadDialog != null)
                    {
                        _downloadDialog.Dispose();
                        _downloadDialog = null;
                    }
                }
                else
                {
                    if (showErrorState)
                    {
                        _downloadDialog.ShowError();
                    }
                }
            }
		}

		private void FinalizeDownload()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new VoidDelegate(FinalizeDownload));
				return;
			}
			RunAutomaticAnalysis();
		}

		/// <summary>
		/// Uses the first configured study type whose name matches the recording's study type,
		/// ignoring case. If that study's analysis protocol is not found, the loop stops without
		/// starting anything. If no study type matches, nothing happens.
		/// </summary>
		private void RunAutomaticAnalysis()
		{
			foreach (StudyTypeAndDefaults studyDef in _workspace.Application.Settings.StudyTypes)
			{				
				if (string.Equals(studyDef.StudyType, _workspace.Recording.Info.StudyType, StringComparison.OrdinalIgnoreCase))
				{
					string analysisName = studyDef.Analysis;					
					IAnalysisProtocol analysis = _workspace.Application.AnalysisProtocolManager.Protocols.Find(analysisName);
					if (analysis == null)
					{
						break;
					}

					// Start analysis with default spectra resolution, and default ranges
					_workspace.Analysis.Start(analysis, _workspace.EpochSize, _workspace.Periods.Active, false);
					// Returns after starting one analysis, so later matching entries are never
					// used.
					return;
				}
			}
		}

        private void PopulateControls()
        {
            if (_workspace != null)
            {
				// Cached so OnRecordingInfoChanged can tell when this flag actually flips.
				_shouldIncludeUprightPosition = _workspace.Recording.Info.IncludeUprightPosition;

                if (_workspace.Recording.HasAudio())
                {
                    _playSoundButton.Visible = true;
                }
                else
                {
                    _playSoundButton.Visible = false;
                }

                UpdateRecordingStatusCombo();

				// The returned index controls the view report split button. For example, 2 shows
				// it, while 0 or 1 hides it.
				int activePeriodIndex = _studyOverviewPanel.PopulateControls(_workspace, _sheet);

                _viewSignalsLink.AutoSize = true;
                _viewReportSplitButton.AutoSize = true;
                _viewReportLink.AutoSize = true;
                _printReportSplitButton.AutoSize = true;
                if (activePeriodIndex > 1)
                {
                    _viewReportSplitButton.Visible = true;
                }
                else
                {
                    _viewReportSplitButton.Visible = false;
                }
            }

			// The flag is cleared before analysis is scheduled, so each workspace opening triggers
			// the automatic analysis once.
			if (_workspace.Properties.GetBoolValue("AutoAnalyseAfterOpeningOnline", false))
			{
				_workspace.Properties.SetBoolValue("AutoAnalyseAfterOpeningOnline", false);
				// Deferred to the application's idle event, so analysis starts after pending UI
				// work has been processed.
				System.Windows.Forms.Application.Idle += RunIdleAfterWorkspaceOpened;
			}
        }


		private void RunIdleAfterWorkspaceOpened(object sender, EventArgs e)
		{
			// Unsubscribes first, so the handler runs only on the first idle event.
			System.Windows.Forms.Application.Idle -= RunIdleAfterWorkspaceOpened;
			RunAutomaticAnalysis();
		}

		private void ShowRunAnalysisDialog()
		{
			RunAnalysisDialog dlg = new RunAnalysisDialog();
			dlg.DialogResult = DialogResult.None;
			dlg.Initialize(_workspace);
			dlg.ShowDialog();

			if (dlg != null)
			{
				dlg.Dispose();
				dlg = null;
			}
		}

		void OnWorkspacePlaybackModeChanged(object sender, EventArgs e)
		{
			// Button text shows the action a click will take: stop while playing, play otherwise.
			if (_sheet.PlayBackMode == PlayBackMode.Play)
			{
				_playSoundButton.Text = Strings.AudioStopPlaying;				
			}
			else
			{
				_playSoundButton.Text = Strings.AudioPlay;				
			}
		}

        private static string GetIndexString(int dayIdx)
        {
            // Maps 0 to 4 to first through fifth night strings; any other index gives an empty
            // string.
            switch (dayIdx)
            {
                case 0:
                    return Strings.FirstNight;
                case 1:
                    return Strings.SecondNight;
                case 2:
                    return Strings.ThirdNight;
                case 3:
                    return Strings.FourthNight;
                case 4:
                    return Strings.FifthNight;
                default:
                    return "";
            }
        }


        void _workspace_LoadingFinished(object sender, RecordingArgs e)
        {          
			if (_workspace != null)
			{
				// Unsubscribes so population runs once per load; recording info changes are
				// tracked only after this point.
				_workspace.LoadingFinished -= new System.EventHandler<RecordingArgs>(_workspace_LoadingFinished);
				_workspace.Recording.Info.InfoChanged += new EventHandler(OnRecordingInfoChanged);
				PopulateControls();
			}
		}

        private void _closeStudyLink_Click(Object sender, EventArgs e)
        {
            // The workspace supplies the application service that closes this recording and starts
            // a new one.
            IAppService appService = ((IAppService)_workspace.GetService(typeof(IAppService)));
            appService.CloseRecordingAndCreateNew();
        }

		void _viewSignalsLink_Click(object sender, EventArgs e)
		{
            // Activates the first signal sheet in the workspace; if there is none, the click does
            // nothing.
            foreach (ISheet sheet in _workspace.Sheets)
            {
                if (sheet is ISignalSheet)
                {
                    _workspace.ActiveSheet = sheet;
                    break;
                }
            }
		}

		void _viewReportLink_Click(object sender, EventArgs e)
		{
			ViewReport(_workspace.Periods.Active);
		}

        private void ViewReport(RecordingPeriod recordingPeriod)
        {
            RunReport(true, recordingPeriod);
        }

        /// <summary>
        /// Builds the report without adding it to the workspace, lets RunReportDialog generate the
        /// content, then prints that content.
        /// </summary>
        private void PrintReport(RecordingPeriod recordingPeriod)
        {
            ISheet sheet = RunReport(false, recordingPeriod);
            if (sheet != null && sheet is IReportSheet)
            {
                IReportSheet reportSheet = (IReportSheet)sheet;
                using (RunReportDialog runReportDlg = new RunReportDialog())
                {
                    runReportDlg.ReportSheet = reportSheet;
                    runReportDlg.Start();
                    runReportDlg.ShowDialog();


                    // Print report from completed action.
                    try
                    {
                        // The printed handler is attached before Print, so a notification raised
                        // during printing closes the sheet. Any exception from printing is
                        // swallowed.
                        reportSheet.SheetPrinted += new EventHandler(reportSheet_SheetPrinted);
                        reportSheet.Print(runReportDlg.ReportContent);
                    }
                    catch
                    {
                    }
                }
            }
        }

		void reportSheet_SheetPrinted(object sender, EventArgs e)
		{
			// Detaches itself, waits five seconds on the calling thread, then closes the report
			// sheet in the workspace.
			if (sender is IPrintableSheet)
			{
				IPrintableSheet reportSheet = sender as IPrintableSheet;
				reportSheet.SheetPrinted -= new EventHandler(reportSheet_SheetPrinted);

				Thread.Sleep(5000);
				_workspace.Sheets.Close(reportSheet as ISheet);
			}
		}

		void _publishResultsButton_Click(object sender, EventArgs e)
		{
			if (_workspace.Application.DataExchange != null)
			{
				// After publishing, a flag and a compact ISO timestamp are stored in the workspace
				// properties and saved.
				_workspace.Application.DataExchange.PublishResults(_workspace);
				_workspace.Properties.SetBoolValue("DataExchange.Published", true);
				_workspace.Properties.SetStringValue("Dataexchange.PublishedDate", DateTime.Now.ToCompactISOString(false));
				_workspace.Properties.Save();
			}
		}

        private void _viewReportSplitButton_Click(Object sender, EventArgs e)
        {
            ViewReport(_workspace.Periods.Active);
        }

        private void _printReportSplitButton_Click(Object sender, EventArgs e)
        {
            PrintReport(_workspace.Periods.Active);
        }

		private void OnReportMenuClick(object sender, EventArgs e)
		{
			// A menu item whose Tag holds a RecordingPeriod reports on that period; any other item
			// reports on the active period.
			if (sender is ToolStripMenuItem)
			{
				ToolStripMenuItem toolStripItem = sender as ToolStripMenuItem;
				if (toolStripItem.Tag is RecordingPeriod)
				{
					ViewReport(toolStripItem.Tag as RecordingPeriod);
				}
				else
				{
					ViewReport(_workspace.Periods.Active);
				}
			}
		}

		private void OnPrintMenuClick(object sender, EventArgs e)
		{
			// Same Tag rule as OnReportMenuClick, routed to printing.
			if (sender is ToolStripMenuItem)
			{
				ToolStripMenuItem toolStripItem = sender as ToolStripMenuItem;
				if (toolStripItem.Tag is RecordingPeriod)
				{
					PrintReport(toolStripItem.Tag as RecordingPeriod);
				}
				else
				{
					PrintReport(_workspace.Periods.Active);
				}
			}
		}

		/// <summary>
		/// Flag values for the WM_PRINT lParam; SaveToImage combines owned, children and client
		/// (0x20 | 0x10 | 0x04 = 0x34).
		/// </summary>
		[Flags]
		private enum DrawingOptions
		{
			PRF_CHECKVISIBLE = 0X01,
			PRF_NONCLIENT = 0X02,
			PRF_CLIENT = 0X04,
			PRF_ERASEBKGND = 0X08,
			PRF_CHILDREN = 0X10,
			PRF_OWNED = 0X20
		}

		private delegate void ProgressCallback(double progress);

		private delegate void VoidDelegate();

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam);

		/// <summary>
		/// Renders the page and its child windows into a new bitmap sized to the display rectangle.
		/// The caller owns the returned image and must dispose it.
		/// </summary>
		public Image SaveToImage()
		{
			const uint WM_PRINT = 0x0317;

			Bitmap image = new Bitmap(this.DisplayRectangle.Width, this.DisplayRectangle.Height);
			Graphics g = Graphics.FromImage(image);
			try
			{
				// The background is filled first, so areas no control paints show the control
				// colour.
				g.FillRectangle(SystemBrushes.Control, 0, 0, image.Width, image.Height);			
				try
				{
					IntPtr ptr = g.GetHdc();
					SendMessage(this.Handle, WM_PRINT, (uint)ptr.ToInt32(), (int)(DrawingOptions.PRF_OWNED | DrawingOptions.PRF_CHILDREN | DrawingOptions.PRF_CLIENT));
				}
				finally
				{
					// The device context is released in finally, so the Graphics object can be
					// disposed even if SendMessage throws.
					g.ReleaseHdc();				
				}
			}
			finally
			{
				g.Dispose();
			}
			return image;
		}

		/// <summary>
		/// Returns a report sheet for the first configured study type that matches the recording's
		/// study type, ignoring case, and has a report, a non-null period and a loaded workspace.
		/// Otherwise it returns null. The sheet is added and activated only when activate is true;
		/// the print path gets an unattached sheet.
		/// </summary>
		private ISheet RunReport(bool activate, RecordingPeriod period)
		{
			EditAction action = EditAction.View;

			foreach (StudyTypeAndDefaults studyDef in _workspace.Application.Settings.StudyTypes)
			{				
				if (string.Compare(studyDef.StudyType, _workspace.Recording.Info.StudyType, true) == 0)
				{
					IReportDescription reportDefinition = _workspace.Application.ReportManager.FindAnyReport(studyDef.Report);
					if (reportDefinition != null && period != null && _workspace.IsLoaded)
					{
						ISheetPlugin plugin = null;
						// Single-epoch reports use the report viewer plugin; all other report
						// types use the editor sheet plugin.
						if (reportDefinition.ReportType == ReportType.SingleEpoch)
						{
							plugin = _workspace.Application.SheetPlugins.FindSheet("BraneRix.ReportViewer");
						}
						else
						{
							plugin = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
						}

						if (plugin != null)
						{
							ISheet sheet = plugin.CreateSheet(_workspace);
							IReportSheet reportSheet = (IReportSheet)sheet;
							if (sheet != null)
							{
								reportSheet.Action = action;
								reportSheet.ReportDescription = reportDefinition;
								reportSheet.RecordingPeriod = period;

								if (activate)
								{
									_workspace.Sheets.Add(sheet, true);
								}

								return sheet;
							}
						}
					}
				}
			}

			return null;
		}
	
		void OnPlayButtonClick(object sender, EventArgs e)
		{
			// Toggles between Play and NotInUse; the button text follows through the
			// PlayBackModeChanged handler.
			_sheet.PlayBackMode = _sheet.PlayBackMode == PlayBackMode.Play ? PlayBackMode.NotInUse : PlayBackMode.Play;			
		}

		private void UpdateRecordingStatusCombo()
		{
			// Unhooked while the index is set in code, so the selection does not write the same
			// status back to the recording info.
			_recordingStatusCombo.SelectedIndexChanged -= new EventHandler(OnRecordingStatusSelectedIndexChanged);
			// Statuses not listed leave the current selection unchanged.
			switch (_workspace.Recording.Info.Status)
			{
				case RecordingStatus.NotReady:
                    _recordingStatusCombo.SelectedIndex = 0;
                    break;
				case RecordingStatus.ManualScoring_Completed:
					_recordingStatusCombo.SelectedIndex = 1;
					break;
				case RecordingStatus.ManualScoring_InProgress:
                    _recordingStatusCombo.SelectedIndex = 2;
					break;
				case RecordingStatus.AutomaticScoring_Completed:
					_recordingStatusCombo.SelectedIndex = 3;
					break;
				case RecordingStatus.AutomaticScoring_InProgress:
					_recordingStatusCombo.SelectedIndex = 4;
					break;
				case RecordingStatus.ReadyForDoctor:
					_recordingStatusCombo.SelectedIndex = 5;
					break;
			}
			_recordingStatusCombo.SelectedIndexChanged += new EventHandler(OnRecordingStatusSelectedIndexChanged);
		}

		private void OnRecordingStatusSelectedIndexChanged(object sender, EventArgs e)
		{
			// Indexes outside 0 to 5, such as -1 when nothing is selected, change nothing.
			if (_recordingStatusCombo.SelectedIndex == 0)
			{
				_workspace.Recording.Info.Status = RecordingStatus.NotReady;
			}
			if (_recordingStatusCombo.SelectedIndex == 1)
			{
				_workspace.Recording.Info.Status = RecordingStatus.ManualScoring_Completed;
			}
			if (_recordingStatusCombo.SelectedIndex == 2)
			{
				_workspace.Recording.Info.Status = RecordingStatus.ManualScoring_InProgress;
			}
			if (_recordingStatusCombo.SelectedIndex == 3)
			{
				_workspace.Recording.Info.Status = RecordingStatus.AutomaticScoring_Completed;
			}
			if (_recordingStatusCombo.SelectedIndex == 4)
			{
				_workspace.Recording.Info.Status = RecordingStatus.AutomaticScoring_InProgress;
			}
			if (_recordingStatusCombo.SelectedIndex == 5)
			{
				_workspace.Recording.Info.Status = RecordingStatus.ReadyForDoctor;
			}
		}

        private void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            // Uses a blocking Invoke, so the recording thread waits until the UI has updated.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnRecordingInfoChanged), sender, e);
                return;
            }

			// The overview plot and recording info panel repaint only when the upright position
			// flag changes, not on every info change.
			if (_shouldIncludeUprightPosition != _workspace.Recording.Info.IncludeUprightPosition)
			{
				_shouldIncludeUprightPosition = _workspace.Recording.Info.IncludeUprightPosition;

				_studyOverviewPanel.OverviewPlot.InvalidateContent();
				_recInfoPanel.InvalidateContent();
			}

            UpdateRecordingStatusCombo();
        }

		public RecordingInformationPanel RecInfoPanel
		{
			get { return _recInfoPanel; }
		}

        /// <summary>
        /// Sizes the combo to its widest item plus 15 pixels. For example, a widest text of 120.4
        /// pixels gives a width of 135.
        /// </summary>
        private void UpdateStatusComboSize()
        {
            Graphics g = CreateGraphics();
            float width = 0;
            foreach (String s in _recordingStatusCombo.Items)
            {
                SizeF sizeF = g.MeasureString(s, _recordingStatusCombo.Font);
                if (sizeF.Width > width)
                {
                    width = sizeF.Width;
                }
            }

            g.Dispose();
            _recordingStatusCombo.Width = (int)width + 15;
        }

        /// <summary>
        /// Acts as a one-shot timer: the timer is torn down before the dialog opens, because
        /// ShowDialog blocks. Errors are swallowed.
        /// </summary>
        private void OnShowDownloadDialogTimer(object sender, EventArgs e)
        {
            try
            {
                _showDownloadDialogTimer.Tick -= new EventHandler(OnShowDownloadDialogTimer);
                _showDownloadDialogTimer.Enabled = false;
                _showDownloadDialogTimer.Dispose();
                _showDownloadDialogTimer = null;

                if (_workspace != null && _workspace.IsLoaded &&
                    !_workspace.IsClosing)
                {
                    ShowDownloadDialog(false);
                }
            }
            catch
            {
                // ignore any errors
            }
        }

		public bool IsSleepScoringAvailable
		{
			set { SetSleepScoringAvailable(value); }
		}

		/// <summary>
		/// Attaches or detaches the sleep stages panel on the UI thread; posted with BeginInvoke
		/// when called from another thread.
		/// </summary>
		private void SetSleepScoringAvailable(bool value)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<bool>(SetSleepScoringAvailable), value);
				return;
			}
		
			if (value)
			{
				// Restore it if it was removed
				if (_sleepStagesPanel.Parent == null)
				{
					panelsTablLayout.Controls.Add(_sleepStagesPanel, 1, 0);
				}
			}
			else
			{
				// Clearing the parent removes the panel from the table, so the other panels take
				// its space.
				_sleepStagesPanel.Parent = null;
			}
		}

        #region Printing functionality

        private void OnPrintResultPageClick(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            // Prints the result page built from the start page sheet only if the user confirms the
            // print dialog with OK.
            ResultPrintDocument _resultPrintDocument = new ResultPrintDocument(_sheet);
            printDialog.Document = _resultPrintDocument;

            if (printDialog.ShowDialog(this) == DialogResult.OK)
            {
                _resultPrintDocument.Print();
            }
        }

        private void OnPrintDefaultReportMenuItemClick(object sender, EventArgs e)
        {
            PrintReport(_workspace.Periods.Active);
        }
        #endregion

        /// <summary>
        /// Last seen value of the recording's upright position flag, used for change detection.
        /// </summary>
        private bool _shouldIncludeUprightPosition;
        private Button _viewSignalsLink;
        private Button _viewReportLink;
        private Button _publishResultsButton;
        private IContainer components;
		private SubjectInfoPanel _subjectInfoPanel;
		private RecordingInformationPanel _recInfoPanel;
		private StudyOverviewPanel _studyOverviewPanel;
		private SplitButton _viewReportSplitButton;
		private SplitButton _printReportSplitButton;
        private LorvitorStartPageSheet _sheet;
        private IWorkspace _workspace;
        private LoadingProgressPanel _progressPanel;
        private String _savedTitle;
        /// <summary>
        /// Non-null only while the modal download dialog is open.
        /// </summary>
        private DownloadDialog _downloadDialog;
        /// <summary>
        /// The device this page's DownloadStatusChanged handler is currently subscribed to.
        /// </summary>
        private IDownloadDevice _currentDevice;
        private System.Windows.Forms.Timer _showDownloadDialogTimer;
        private ContextMenuStrip _viewReportContextMenu;
        private ContextMenuStrip _printReportContextMenu;
        private ToolStripMenuItem _printDefaultReportMenuItem;
        private ToolStripMenuItem wholeRecordingToolStripMenuItem1;
        private FlowLayoutPanel _commandPanelBox;
        private Button _playSoundButton;
        private ComboBox _recordingStatusCombo;

		private TableLayoutPanel panelsTablLayout;
		private SleepStagesPanel _sleepStagesPanel;
        private ToolStripMenuItem printResultPageToolStripMenuItem;
        private Button _closeStudyLink;        
	}
}
