/*
 * A WinForms start page hosts a library tab, tabs for home-page plugins and a recording results
 * page, and shows one of these pages at a time. The constructor wires the tabs, loads plugin pages
 * unless a cloud mode is set, and reselects the last saved tab. Assigning Workspace subscribes to
 * its loading, device and download events. Those handlers switch pages through
 * SelectStartPageItem, which hides the other pages, updates the sheet name and export state, saves
 * the chosen tab and raises SelectedChanged. Once loading starts, the library and plugin pages are
 * dropped, so later device events can only show the results page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Also acts as the load logger, passing progress text to the results page's load progress
    /// display.
    /// </summary>
    public class StartPageControl : UserControl, ILoadLogger
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof (StartPageControl));
        private IWorkspace _workspace;
        private bool _isLoading;
        private readonly LorvitorStartPageSheet _sheet;
        /// <summary>
        /// Last download event kept for throttling repaints; null means no download is being
        /// tracked.
        /// </summary>
        private DownloadEventArgs _currentProgress;
        private List<StartPageTab> _tabs = new List<StartPageTab>();
        private Control _selectedPage;
        /// <summary>
        /// Overall progress at the last repaint; -1 until the first download event arrives.
        /// </summary>
        private double _lastOverallProgress = -1;
        private IApplication _application;
        /// <summary>
        /// Pages created by plugins, kept so LoadingStarted can dispose them and SetDevice can fall
        /// back to the first one.
        /// </summary>
        private List<Control> _additionalPages = new List<Control>();

        public StartPageControl(LorvitorStartPageSheet sheet)
        {
            _sheet = sheet;
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw, true);
            // InitializeComponent never assigns components, so the container is created here;
            // Dispose disposes it only when it is non-null.
            if (components == null)
            {
                components = new Container();
            }

            _recordingResultsPage.Sheet = _sheet;

            _application = _sheet.Workspace.Application;

            _bannerPanel.BackColor = LorvitorColors.LorvitorBlue;

            _libraryTab.Image = Properties.Resources.Library;
            _libraryTab.SelectedImage = Properties.Resources.LibrarySelected;
            _libraryTab.HoverImage = Properties.Resources.LibraryHover;
            // A tab's Tag holds its page; OnTabSelected, ShowControl and SelectStartPageItem use
            // it to map tabs to pages and back.
            _libraryTab.Tag = _recordingLibraryPage;
            _libraryTab.Title = Strings.Library;
            _libraryTab.Key = Constants.Settings.LibraryTab;
            _libraryTab.TabSelected += OnTabSelected;
            _tabs.Add(_libraryTab);

            // In cloud mode the banner and library UI are hidden and the constructor returns
            // before plugins load, so no plugin tabs exist and no tab is selected.
            if (Constants.Settings.CloudMode != Lorvitor.ComponentModel.Mode.CloudMode.None)
            {
                _recordingLibraryPage.Visible = false;
                _libraryTab.Visible = false;
                _bannerPanel.Visible = false;
                _rightSideBannerImage.Visible = false;
                _tabs.ForEach(t => t.Visible = false);
                return;
            }

            // Plugins that are not IHomePagePlugin or report CanCreate false are skipped; the cast
            // to StartPageTab throws if CreateTab returns any other control type.
            var plugins = PluginLoader.LoadPlugins(PluginType.HomePage);
            foreach (var plugin in plugins)
            {
                var homePagePlugin = plugin as IHomePagePlugin;
                if (homePagePlugin == null)
                {
                    continue;
                }
                if (!homePagePlugin.CanCreate)
                {
                    continue;
                }
                var control = homePagePlugin.CreatePage();
                var tab = (StartPageTab)homePagePlugin.CreateTab();

                _controlsPanel.Controls.Add(control);
                _tabsFlowLayoutPanel.Controls.Add(tab);
                _additionalPages.Add(control);
                tab.Tag = control;
                tab.TabSelected += OnTabSelected;
                _tabs.Add(tab);
            }
            // Restores the tab whose Key matches the saved setting, falling back to the library
            // tab when none matches.
            var settingsTab = _tabs.FirstOrDefault(t => t.Key == LocalAppSettings.MainWindow.SelectedTab);
            if (settingsTab == null)
            {
                _libraryTab.Selected = true;
                return;
            }
            settingsTab.Selected = true;
        }

        /// <summary>
        /// True only after the results page has been selected; library and plugin pages set it back
        /// to false.
        /// </summary>
        public bool ShowTab { get; private set; }

        /// <summary>
        /// Shows the page stored in the tab's Tag, then clears Selected on every other tab so only
        /// the sender stays selected; a tab with no page Tag is ignored by SelectStartPageItem.
        /// </summary>
        private void OnTabSelected(object sender, EventArgs e)
        {
            StartPageTab tab = sender as StartPageTab;
            if (tab == null)
            {
                return;
            }
            
            SelectStartPageItem(tab.Tag as Control);
            foreach (var t in _tabs.Where(a => a != tab))
            {
                t.Selected = false;
            }
        }

        public event EventHandler SelectedChanged;
        /// <summary>
        /// The old workspace's handlers are removed before the new one's are added, so reassigning
        /// does not double-subscribe. Every IWorkspaceProvider page in the content panel gets the
        /// new workspace, including null.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }

            set
            {
                if (_workspace != null)
                {
                    _workspace.DeviceSelected -= _workspace_DeviceSelected;
                    _workspace.LoadingFinished -= LoadingFinished;
                    _workspace.LoadingStarted -= LoadingStarted;
                    _workspace.DeviceDownloadStatusChanged -= OnWorkspaceDeviceDownloadStatusChanged;

                }
                
                _workspace = value;

                if (value != null)
                {
                    _workspace.DeviceSelected += _workspace_DeviceSelected;
                    _workspace.LoadingFinished += LoadingFinished;
                    _workspace.LoadingStarted += LoadingStarted;
                    _workspace.DeviceDownloadStatusChanged += OnWorkspaceDeviceDownloadStatusChanged;
                }

                foreach (Control control in _controlsPanel.Controls)
                {
                    var c = control as IWorkspaceProvider;
                    if (c != null)
                    {
                        c.SetWorkspace(_workspace);
                    }
                }
                // Null-conditional because LoadingStarted discards the library page.
                _recordingLibraryPage?.SelectActiveGroup();
            }
        }

        /// <summary>
        /// Three cases. A previous event flagged Finished clears tracking and repaints, and the
        /// incoming event is not stored. With nothing tracked, the event is stored and repainted.
        /// Otherwise it repaints only when overall progress moved more than 0.001: from 0.5, 0.5005
        /// is skipped but 0.502 repaints. BeginInvoke queues the repaint on the UI thread.
        /// </summary>
        private void OnWorkspaceDeviceDownloadStatusChanged(object sender, DownloadEventArgs e)
        {
            if (_currentProgress != null && (_currentProgress.DownloadMessage & Lorvitor.ComponentModel.Constants.Messages.Finished) == Lorvitor.ComponentModel.Constants.Messages.Finished)
            {
                _currentProgress = null;
                this.BeginInvoke(new Action(UpdateWindowTitle));
                return;
            }
            if (_currentProgress == null)
            {
                _lastOverallProgress = e.OverallProgress;
                _currentProgress = e;
                this.BeginInvoke(new Action(UpdateWindowTitle));
                return;
            }
            
            if (Math.Abs(_lastOverallProgress - e.OverallProgress) > 0.001)
            {
                _lastOverallProgress = e.OverallProgress;
                _currentProgress = e;
                this.BeginInvoke(new Action(UpdateWindowTitle));
            }
        }

        /// <summary>
        /// Invalidates the banner only once the workspace reports it is loaded.
        /// </summary>
        private void UpdateWindowTitle()
        {
            if (_workspace.IsLoaded)
            {
                _bannerControl.Invalidate();
            }
        }

        /// <summary>
        /// Switches to the results page. A live recording disposes the load progress display;
        /// otherwise the display is brought to the front and started with the event args.
        /// </summary>
        private void LoadingStarted(object sender, EventArgs e)
        {
            _logger.Info("LoadingStarted");
            _isLoading = true;
            _sheet.MainPageActive = true;

            if (_workspace.Recording != null && _workspace.Recording.Signals.IsRecording)
            {
                _recordingResultsPage.DisposeLoadProgress();
            }
            else
            {
                _logger.Info("Bringing StartPageControl to front");                
                _recordingResultsPage.LoadProgress.BringToFront();                
                _recordingResultsPage.LoadProgress.StartProgress(e);
            }

            // Must run before the library page reference is cleared below, because
            // SelectStartPageItem compares against it.
            SelectStartPageItem(_recordingResultsPage);
            // Set this false because it is still loading.
            _sheet.MainPageActive = false;

            // No need to use this anymore.
            _recordingLibraryPage = null;

            // Plugin pages are disposed and the list is emptied, so SetDevice finds no fallback
            // page afterwards.
            foreach (var page in _additionalPages)
            {
                page?.Dispose();
            }

            _additionalPages.Clear();
        }

        /// <summary>
        /// Device events may arrive off the UI thread; the handler reposts itself with BeginInvoke
        /// and handles the event there.
        /// </summary>
        private void _workspace_DeviceSelected(object sender, DeviceInformationEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<DeviceInformationEventArgs>(_workspace_DeviceSelected), sender, e);
                return;
            }
            SetDevice(e.Device);
        }

        /// <summary>
        /// Does nothing once loaded. With a device, loading shows the results page. When not
        /// loading, the library page is reselected only if it still exists and sits at child index
        /// 0 (the front of the z-order), for a non-Record device or before the initial scan
        /// completes. In other cases the first plugin page and its tab are selected. With no
        /// device, a load that is not closing shows the results page and marks the library tab
        /// selected.
        /// </summary>
        private void SetDevice(DeviceInformation device)
        {
            if (_workspace.IsLoaded)
            {
                // Do nothing. The recording results should already be visible.
                return;
            }

            if (device != null)
            {
                if (_isLoading)
                {
                    SelectStartPageItem(_recordingResultsPage);
                    // Set this false because it is still loading.
                    _sheet.MainPageActive = false;
                }
                else
                {
                    if (device.Category != DeviceCategory.Record || !_application.DeviceManager.Devices.InitialScanComplete)
                    {
                        if (_recordingLibraryPage != null && _recordingLibraryPage.Parent.Controls.GetChildIndex(_recordingLibraryPage) == 0)
                        {
                            SelectStartPageItem(_recordingLibraryPage);
                            _sheet.MainPageActive = false;
                            Refresh();
                            return;
                        }
                    }

                    var page = _additionalPages.FirstOrDefault();
                    if (page != null)
                    {
                        SelectStartPageItem(page);
                        _sheet.MainPageActive = true;
                        var tar = _tabs.FirstOrDefault(t => t.Tag == page);
                        if (tar != null)
                        {
                            tar.Selected = true;
                        }
                    }
                    
                }

                Refresh();
                return;
            }


            if (_isLoading && !_workspace.IsClosing)
            {
                SelectStartPageItem(_recordingResultsPage);
                // Set this false because it is still loading.
                _sheet.MainPageActive = false;
                _libraryTab.Selected = true;
            }
            
            Refresh();
        }

        /// <summary>
        /// Stopping the load progress is deferred to the next Idle event, so it runs after the UI
        /// messages already queued have been processed.
        /// </summary>
        private void LoadingFinished(object sender, RecordingArgs e)
        {
            _isLoading = false;
            System.Windows.Forms.Application.Idle += Application_Idle;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Unsubscribes first so the cleanup runs only once per finished load.
            System.Windows.Forms.Application.Idle -= Application_Idle;
            if (_recordingResultsPage.LoadProgress != null)
            {
                _recordingResultsPage.LoadProgress.StopProgress();
                _recordingResultsPage.LoadProgress.Dispose();
            }
        }

        /// <summary>
        /// A null item or the current page is ignored. Export is disabled on every switch and
        /// re-enabled only for the library page.
        /// </summary>
        public void SelectStartPageItem(Control item)
        {
            if (item == null || _selectedPage == item)
            {
                return;
            }
            ShowControl(item);
            _sheet.SetExportState(false);
            Refresh();

            if (item == _recordingResultsPage)
            {
                ShowTab = true;
                _sheet.Name = _recordingResultsPage.SheetName;

                // The banner is removed and the content panel grows upward over it; for example, a
                // 400 px panel under an 80 px banner becomes 470 px tall, starting at the banner's
                // old top.
                Controls.Remove(_bannerControl);
                _controlsPanel.Location = new Point(_controlsPanel.Location.X, _bannerControl.Location.Y);
                _controlsPanel.Size = new Size(_controlsPanel.Size.Width, (_controlsPanel.Size.Height + _bannerControl.Height) - 10);
                _bannerControl.Visible = false;
            }
            else if (item == _recordingLibraryPage)
            {
                ShowTab = false;
                _sheet.Name = _recordingLibraryPage.SheetName;
                _sheet.SetExportState(true);
                _recordingLibraryPage.SelectActiveGroup();
                LocalAppSettings.MainWindow.SelectedTab = Constants.Settings.LibraryTab;

            }
            else
            {
                // Plugin pages implementing IWorkspaceProvider supply the sheet name, and their
                // tab's Key is saved so the constructor can restore it next time.
                var startPageControl = item as IWorkspaceProvider;
                if (startPageControl != null)
                {
                    
                    ShowTab = false;
                    _sheet.Name = startPageControl.SheetName;
                    var tab = _tabs.FirstOrDefault(t => t.Tag == startPageControl);
                    if (tab != null)
                    {
                        LocalAppSettings.MainWindow.SelectedTab = tab.Key;
                    }
                }
            }


            // Recorded only after the switch, so the early return above compares against the page
            // shown before this call.
            _selectedPage = item;
            SelectedChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Hides every page referenced by another tab. The results page has no tab, so it is hidden
        /// separately unless it is the one being shown.
        /// </summary>
        private void ShowControl(Control control)
        {
            control.Visible = true;
            control.BringToFront();
            // Hide the other controls
            foreach (var c in _tabs.Where(a => a.Tag != control))
            {
                var otherControl = c.Tag as Control;
                if (otherControl != null) otherControl.Visible = false;
            }
            if (control != _recordingResultsPage)
            {
                _recordingResultsPage.Visible = false;
            }
        }

        /// <summary>
        /// Text is dropped when no load progress display exists.
        /// </summary>
        public void LogAction(string action)
        {
            if (_recordingResultsPage.LoadProgress != null)
            {
                _recordingResultsPage.LoadProgress.Info = action;
            }
        }

        /// <summary>
        /// Does nothing once loading has discarded the library page.
        /// </summary>
        internal void ExportRecordingLibrary()
        {
            _recordingLibraryPage?.ExportRecordingLibrary(_sheet.Name);
        }


        #region Windows Form Designer generated code

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private Panel _controlsPanel;
        private SelectRecordingControl _recordingLibraryPage;
        private RecordingResultsPage _recordingResultsPage;
        private DoubleBufferedPanel _bannerControl;
        private PictureBox _rightSideBannerImage;
        private Panel _bannerPanel;
        private StartPageTab _libraryTab;
        private FlowLayoutPanel _tabsFlowLayoutPanel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the components container; designer-created child controls are disposed
            // by the base Control disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The content panel is added before the banner control, which sets their docking and
        /// z-order among this control's children.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPageControl));
            this._controlsPanel = new System.Windows.Forms.Panel();
            this._recordingLibraryPage = new BraneRix.UI.Forms.Controls.SelectRecordingControl();
            this._recordingResultsPage = new BraneRix.PelmeRel.RecordingResultsPage();
            this._bannerControl = new BraneRix.PelmeRel.DoubleBufferedPanel();
            this._bannerPanel = new System.Windows.Forms.Panel();
            this._tabsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._libraryTab = new BraneRix.UI.Forms.Controls.StartPageTab();
            this._rightSideBannerImage = new System.Windows.Forms.PictureBox();
            this._controlsPanel.SuspendLayout();
            this._bannerControl.SuspendLayout();
            this._tabsFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rightSideBannerImage)).BeginInit();
            this.SuspendLayout();
            // 
            // _controlsPanel
            // 
            resources.ApplyResources(this._controlsPanel, "_controlsPanel");
            this._controlsPanel.BackColor = System.Drawing.Color.White;
            this._controlsPanel.Controls.Add(this._recordingLibraryPage);
            this._controlsPanel.Controls.Add(this._recordingResultsPage);
            this._controlsPanel.Name = "_controlsPanel";
            this._controlsPanel.Tag = "ContentControl";
            // 
            // _recordingLibraryPage
            // 
            this._recordingLibraryPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._recordingLibraryPage, "_recordingLibraryPage");
            this._recordingLibraryPage.Name = "_recordingLibraryPage";
            // 
            // _recordingResultsPage
            // 
            this._recordingResultsPage.ActivePeriodChangePending = false;
            this._recordingResultsPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._recordingResultsPage, "_recordingResultsPage");
            this._recordingResultsPage.Name = "_recordingResultsPage";
            // 
            // _bannerControl
            // 
            resources.ApplyResources(this._bannerControl, "_bannerControl");
            this._bannerControl.BackColor = System.Drawing.Color.White;
            this._bannerControl.Controls.Add(this._bannerPanel);
            this._bannerControl.Controls.Add(this._tabsFlowLayoutPanel);
            this._bannerControl.Controls.Add(this._rightSideBannerImage);
            this._bannerControl.Name = "_bannerControl";
            // 
            // _bannerPanel
            // 
            resources.ApplyResources(this._bannerPanel, "_bannerPanel");
            this._bannerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(153)))), ((int)(((byte)(207)))));
            this._bannerPanel.Name = "_bannerPanel";
            // 
            // _tabsFlowLayoutPanel
            // 
            resources.ApplyResources(this._tabsFlowLayoutPanel, "_tabsFlowLayoutPanel");
            this._tabsFlowLayoutPanel.Controls.Add(this._libraryTab);
            this._tabsFlowLayoutPanel.Name = "_tabsFlowLayoutPanel";
            // 
            // _libraryTab
            // 
            this._libraryTab.BackColor = System.Drawing.Color.White;
            this._libraryTab.Cursor = System.Windows.Forms.Cursors.Hand;
            this._libraryTab.ForeColor = System.Drawing.SystemColors.ControlText;
            this._libraryTab.HoverImage = null;
            this._libraryTab.Image = null;
            resources.ApplyResources(this._libraryTab, "_libraryTab");
            this._libraryTab.Name = "_libraryTab";
            this._libraryTab.Selected = false;
            this._libraryTab.SelectedImage = null;
            // 
            // _rightSideBannerImage
            // 
            resources.ApplyResources(this._rightSideBannerImage, "_rightSideBannerImage");
            this._rightSideBannerImage.BackColor = System.Drawing.Color.Transparent;
            this._rightSideBannerImage.Image = global::BraneRix.PelmeRel.Properties.Resources.DalbevikMetroLogo;
            this._rightSideBannerImage.Name = "_rightSideBannerImage";
            this._rightSideBannerImage.TabStop = false;
            // 
            // StartPageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.Controls.Add(this._controlsPanel);
            this.Controls.Add(this._bannerControl);
            resources.ApplyResources(this, "$this");
            this.Name = "StartPageControl";
            this._controlsPanel.ResumeLayout(false);
            this._bannerControl.ResumeLayout(false);
            this._tabsFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rightSideBannerImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
