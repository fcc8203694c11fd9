/*
 * Wraps a detector property page in a three-tab control: the page itself, an input-signals tab and
 * a scoring-location tab. The input and scoring tabs are filled from the DetectorSettings found in
 * the page's DataSource. Each entry control gets the page as its task control. The ITaskControl
 * and ITaskPaneActions members forward to the page cast to those interfaces, except the two
 * constant pane flags and the DataSourceChanged event, which is raised here. The host's height
 * follows the selected tab, always with 30 added for the tab strip.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    [DesignTimeVisible(false)]
    public class DetectorPropertyPageHost : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Null when the page is not an ITaskControl or its DataSource is not DetectorSettings; the
        /// selection handler checks this before using the scoring flag.
        /// </summary>
        private readonly DetectorSettings _settings;
        private readonly UserControl _propertyPage;
        private readonly UserControl _scoringLocationControl;
        private System.ComponentModel.IContainer components;
        private TabControl _detectorPropertyTabControl;
        private TabPage _propertiesTabPage;
        private TabPage _inputSignalsTabPage;
        private TabPage _scoringLocationTabPage;

        public DetectorPropertyPageHost(UserControl propertyPage)
        {
            InitializeComponent();

            var height = propertyPage.Height;
            _propertiesTabPage.Height = height;

            // Adds 30 to the page's height to leave room for the tab headers; the same margin is
            // used for every tab.
            Height = propertyPage.Height + 30;

            _propertiesTabPage.Controls.Add(propertyPage);
            _propertyPage = propertyPage;

            var taskControl = _propertyPage as ITaskControl;
            // Without an ITaskControl page, construction stops here, so the input tab stays empty
            // and the scoring tab is not removed.
            if (taskControl == null) return;

            _settings = taskControl.DataSource as DetectorSettings;

            if (_settings == null) return;

            foreach (var source in _settings.InputSources)
            {
                Control uc = new InputSourceEntryControl(taskControl.Workspace, source, taskControl);
                uc.Dock = DockStyle.Top;
                _inputSignalsTabPage.Controls.Add(uc);
                // Docked controls lay out in reverse index order, so moving each new entry to
                // index 0 keeps the input sources stacked top to bottom in InputSources order.
                _inputSignalsTabPage.Controls.SetChildIndex(uc, 0);
            }

            if (_settings.ScoringLocationOptional)
            {
                // The scoring control receives the settings by reference and is kept so its height
                // can size the host when its tab is selected.
                _scoringLocationControl = new ScoringLocationControl(taskControl.Workspace, ref _settings, taskControl);
                _scoringLocationTabPage.Controls.Add(_scoringLocationControl);
            }
            else
            {
                // The tab is removed when the flag is false, so it can never be selected and
                // _scoringLocationControl stays null.
                _detectorPropertyTabControl.TabPages.Remove(_scoringLocationTabPage);
            }

            Height = _propertyPage.Height + 30;
        }

        /// <summary>
        /// InitializeComponent paints every tab page white, so a change of the host's colour is
        /// copied to each page here.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (TabPage page in _detectorPropertyTabControl.TabPages)
            {
                page.BackColor = BackColor;
            }
        }

        #region Implementation of ITaskControl

        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return ((ITaskControl)_propertyPage).Closing();
        }

        public void Apply()
        {
            ((ITaskControl)_propertyPage).Apply();
        }

        public object DataSource
        {
            get { return ((ITaskControl)_propertyPage).DataSource; }
            set { ((ITaskControl)_propertyPage).DataSource = value; }
        }

        public IWorkspace Workspace
        {
            get { return ((ITaskControl)_propertyPage).Workspace; }
            set { ((ITaskControl)_propertyPage).Workspace = value; }
        }

        /// <summary>
        /// Copying the delegate to a local before the null check keeps a handler removed in between
        /// from causing a null call.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            var handler = DataSourceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        #region Implementation of ITaskPaneActions

        public bool CanClose
        {
            get
            {
                return ((ITaskPaneActions)_propertyPage).CanClose;
            }
        }

        public bool HasInfo
        {
            get
            {
                return ((ITaskPaneActions)_propertyPage).HasInfo;
            }
        }

        public int HelpID
        {
            get
            {
                return ((ITaskPaneActions)_propertyPage).HelpID;
            }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

        #endregion


        /// <summary>
        /// Resizes the host to the chosen tab. The input tab uses the summed entry heights. The
        /// scoring tab and any other tab use that control's or the page's height plus 30.
        /// </summary>
        private void _detectorPropertyTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_detectorPropertyTabControl.SelectedTab.Name == Schema.InputSignalTabPageName)
            {
                Height = GetInputSignalControlsHeight();
            }
            else if (_settings != null && _settings.ScoringLocationOptional &&
                _detectorPropertyTabControl.SelectedTab.Name == Schema.ScoringLocationTabPageName)
            {
                Height = _scoringLocationControl.Height + 30;
            }
            else
            {
                Height = _propertyPage.Height + 30;
            }
        }

        private int GetInputSignalControlsHeight()
        {
            // Sums the heights of the input entries onto a seed of 30; for example, entries of 200
            // and 150 give 380, and an empty tab gives 30.
            return _inputSignalsTabPage.Controls.Cast<Control>().Aggregate(30, (x, y) => x + y.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetectorPropertyPageHost));
            this._detectorPropertyTabControl = new System.Windows.Forms.TabControl();
            this._propertiesTabPage = new System.Windows.Forms.TabPage();
            this._inputSignalsTabPage = new System.Windows.Forms.TabPage();
            this._scoringLocationTabPage = new System.Windows.Forms.TabPage();
            this._detectorPropertyTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _detectorPropertyTabControl
            // 
            this._detectorPropertyTabControl.Controls.Add(this._propertiesTabPage);
            this._detectorPropertyTabControl.Controls.Add(this._inputSignalsTabPage);
            this._detectorPropertyTabControl.Controls.Add(this._scoringLocationTabPage);
            resources.ApplyResources(this._detectorPropertyTabControl, "_detectorPropertyTabControl");
            this._detectorPropertyTabControl.Name = "_detectorPropertyTabControl";
            this._detectorPropertyTabControl.SelectedIndex = 0;
            this._detectorPropertyTabControl.SelectedIndexChanged += new System.EventHandler(this._detectorPropertyTabControl_SelectedIndexChanged);
            // 
            // _propertiesTabPage
            // 
            this._propertiesTabPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._propertiesTabPage, "_propertiesTabPage");
            this._propertiesTabPage.Name = "_propertiesTabPage";
            // 
            // _inputSignalsTabPage
            // 
            this._inputSignalsTabPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._inputSignalsTabPage, "_inputSignalsTabPage");
            this._inputSignalsTabPage.Name = "_inputSignalsTabPage";
            // 
            // _scoringLocationTabPage
            // 
            this._scoringLocationTabPage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._scoringLocationTabPage, "_scoringLocationTabPage");
            this._scoringLocationTabPage.Name = "_scoringLocationTabPage";
            // 
            // DetectorPropertypageHost
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._detectorPropertyTabControl);
            this.Name = "DetectorPropertypageHost";
            this._detectorPropertyTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// These strings must match the Name values set in InitializeComponent, or the selection
        /// handler will fall through to the properties-page height.
        /// </summary>
        private static class Schema
        {
            internal const string InputSignalTabPageName = "_inputSignalsTabPage";
            internal const string ScoringLocationTabPageName = "_scoringLocationTabPage";
        }
    }
}
