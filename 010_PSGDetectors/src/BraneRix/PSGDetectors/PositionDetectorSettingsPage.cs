/*
 * Binds one editable setting, the minimum duration of a PositionDetectorSettings object, to a
 * numeric text box on a task pane page. Assigning DataSource stores the settings and fills the box
 * through UpdateView. Reading DataSource first runs Apply to copy the box back, so reading it is
 * how edits are collected. The Validating handler also writes an in-range value straight into the
 * settings and shows an error icon otherwise. Every text change raises DataSourceChanged for the
 * host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using SXML = BraneRix.ComponentModel.XmlNames;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.UI.Forms;

namespace BraneRix.PSGDetectors {
    public class PositionDetectorSettingsPage : UserControl, ITaskControl, ITaskPaneActions {

        /// <summary>
        /// Null until DataSource is assigned a PositionDetectorSettings; Apply and UpdateView do
        /// nothing while it is null.
        /// </summary>
        PositionDetectorSettings _settings;
        IWorkspace _workspace;
        /// <summary>
        /// Backing delegate for the DataSourceChanged event. It stays null until a handler
        /// subscribes, which is why raising it checks for null first.
        /// </summary>
        EventHandler _onDataSourceChanged;

        public PositionDetectorSettingsPage ()
	        {
		        InitializeComponent();
	        }

        public event EventHandler DataSourceChanged {
            add {
                _onDataSourceChanged += value;
            }

            remove {
                _onDataSourceChanged -= value;
            }
        }

        /// <summary>
        /// Returns true unconditionally, so the page never stops its host from closing; the
        /// constant properties further down likewise give fixed answers.
        /// </summary>
        public bool Closing () {
            return true;
        }

        /// <summary>
        /// Copies the text box into the settings only when the text parses as an invariant-culture
        /// number in the range the Validating check accepts. Other text leaves the stored value
        /// unchanged.
        /// </summary>
        public void Apply() {
            if (_settings == null) {
                return;
            }

            double dValue;
            // The lower bound is inclusive and the upper bound exclusive. For example, 1 and 59.5
            // are stored, while 0.5, 60 or "abc" leave MinimumDuration as it was.
            if (_textMinimumDuration.Text.TryParseInvariant(out dValue) && dValue >= 1 && dValue < 60) {
                _settings.MinimumDuration = dValue;
            }
        }

        public object DataSource {
            get {
                // Apply runs before returning so the object handed back reflects the text box, not
                // only the values last loaded into it.
                Apply();
                return _settings;
            }
            set {
                // A value of another type becomes null through the as cast. The box then keeps its
                // old text and the getter returns null.
                _settings = value as PositionDetectorSettings;
                UpdateView();
            }
        }

        public IWorkspace Workspace {
            get {
                return _workspace;
            }
            set {
                    _workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent () {
            if (_onDataSourceChanged != null) {
                _onDataSourceChanged.Invoke(this, EventArgs.Empty);
            }
        }

        void UpdateView () {
            if (_settings != null) {
                // Setting Text raises TextChanged when the text differs, so assigning DataSource
                // can itself fire DataSourceChanged through the TextChanged handler.
                _textMinimumDuration.Text = _settings.MinimumDuration.ToString();
            }
        }

        public bool CanClose {
            get {
                return true;
            }
        }

        public bool HasInfo {
            get {
                return true;
            }
        }

        public int HelpID {
            get {
                return 0;
            }
        }

        public bool ShowNumber {
            get {
                return true;
            }
        }

        public bool CanCollapse {
            get {
                return true;
            }
        }

        void MinimumDurationTextBox_Validating (object sender, CancelEventArgs e) {
            // Clearing first removes an icon left by an earlier bad entry, so only the outcome of
            // this check is shown.
            m_errorProvider.Clear();

            double dValue;
            if (_textMinimumDuration.Text.TryParseInvariant (out dValue)) {
                // Valid input is written to the settings here as well as in Apply, so leaving the
                // box stores it even if DataSource is not read again. e.Cancel is never set, so
                // focus can leave the box while an error icon is showing.
                if (dValue >= 1 && dValue < 60) {
                    _settings.MinimumDuration = dValue;
                } else {
                    m_errorProvider.SetError(_textMinimumDuration, string.Format (Strings.ValueRange,1,600));
                }
            } else {
                m_errorProvider.SetError(_textMinimumDuration, Strings.InvalidValue);
            }
        }

        void MinimumDurationTextBox_TextChanged (object sender, EventArgs e) {
            // Every keystroke counts as a change, whether or not the text is a valid number yet.
            RaiseDataSourceChangedEvent ();
        }

        /// <summary>
        /// Initializes the UI component.
        /// </summary>
        void InitializeComponent () {
            this.m_components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PositionDetectorSettingsPage));
            this.DurationLabel = new System.Windows.Forms.Label();
            this._textMinimumDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.SecondsLabel = new System.Windows.Forms.Label();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.m_components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DurationLabel
            // 
            resources.ApplyResources(this.DurationLabel, "DurationLabel");
            this.DurationLabel.Name = "DurationLabel";
            // 
            // _textMinimumDuration
            // 
            resources.ApplyResources(this._textMinimumDuration, "_textMinimumDuration");
            this._textMinimumDuration.Name = "_textMinimumDuration";
            this._textMinimumDuration.Type = NumericType.Double;
            // Handlers are wired here, so no change or validation events reach this page before
            // InitializeComponent has run.
            this._textMinimumDuration.TextChanged += new System.EventHandler(this.MinimumDurationTextBox_TextChanged);
            this._textMinimumDuration.Validating += new System.ComponentModel.CancelEventHandler(this.MinimumDurationTextBox_Validating);
            // 
            // SecondsLabel
            // 
            resources.ApplyResources(this.SecondsLabel, "SecondsLabel");
            this.SecondsLabel.Name = "SecondsLabel";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.DurationLabel);
            // Controls in the flow panel appear in the order added: the duration label, then the
            // text box, then the seconds label.
            this.flowLayoutPanel1.Controls.Add(this._textMinimumDuration);
            this.flowLayoutPanel1.Controls.Add(this.SecondsLabel);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // PositionDetectorSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "PositionDetectorSettingsPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">Indicates if it should perform a dispose or a finalize.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                // The error provider was created with this container, so disposing the container
                // releases it too.
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Controls variables

        Label DurationLabel;
        NumericTextBox _textMinimumDuration;
        Label SecondsLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer m_components;
        System.Windows.Forms.ErrorProvider m_errorProvider;
        System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        #endregion
    }
}
