/*
 * Shows and edits the minimum value of a PulseArtifactSettings object in a single plain text box
 * on a task pane page. Assigning DataSource stores the settings and writes the value into the box.
 * Reading DataSource runs Apply, which parses the text and copies it back only when parsing
 * succeeds. Each text change raises DataSourceChanged so the host learns of edits. No range check
 * is applied anywhere on this page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;
using BraneRix.UI.Forms.Controls;
using XMLNames = BraneRix.ComponentModel.XmlNames;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors {
    /// <summary>
    /// Settings page for the pulse artifact detector.
    /// </summary>
    public class PulseArtifactDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions {
        /// <summary>
        /// Null until DataSource receives a PulseArtifactSettings; Apply and UpdateView do nothing
        /// while it is null.
        /// </summary>
        PulseArtifactSettings m_settings;
        IWorkspace m_workspace;
        /// <summary>
        /// Delegate behind the DataSourceChanged event; it is null while nothing subscribes.
        /// </summary>
        EventHandler m_dataSourceChanged;

        public PulseArtifactDetectorPropertyPage () {
            InitializeComponent();
        }

        public event EventHandler DataSourceChanged {
            add {
                m_dataSourceChanged += value;
            }

            remove {
                m_dataSourceChanged -= value;
            }
        }

        public bool Closing() {
            return true;
        }

        public void Apply () {
            double value;
            // Uses double.TryParse with the current culture and no bounds, so any number, zero or
            // negative included, is stored, while "" or "abc" keeps the previous value. For
            // example, "30" sets 30 and "-5" sets -5.
            if (m_settings != null && double.TryParse(m_textMinimumValue.Text, out value))
            {
                m_settings.MinimumValue = value;
            }
        }

        /// <summary>
        /// Reading DataSource runs Apply, so a bad entry in the text box is skipped.
        /// </summary>
        public object DataSource {
            get {
                Apply ();
                return m_settings;
            }
            set {
                // A value of another type becomes null through the as cast. The box is then left
                // unchanged and the getter returns null.
                m_settings = value as PulseArtifactSettings;
                UpdateView ();
            }
        }

        public IWorkspace Workspace {
            get {
                return m_workspace;
            }
            set {
                m_workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent () {
            if (m_dataSourceChanged != null) {
                // The null check is needed because invoking a delegate that has no subscribers
                // would throw.
                m_dataSourceChanged (this, EventArgs.Empty);
            }
        }

        void UpdateView () {
            if (m_settings != null)
            {
                // Writing Text fires the TextChanged handler when the text differs, so assigning
                // DataSource also raises DataSourceChanged. ToString uses the current culture, the
                // same culture Apply parses with.
                m_textMinimumValue.Text = m_settings.MinimumValue.ToString ();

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

        void MinimumValueTextBox_TextChanged (object sender, EventArgs e) {
            // Raises the event directly rather than through RaiseDataSourceChangedEvent; the
            // effect is the same null-checked call.
            if (m_dataSourceChanged != null) {
                m_dataSourceChanged (this, EventArgs.Empty); 
            }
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
                // disposes it too.
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// // Initializes the UI component.
        /// </summary>
        void InitializeComponent () {
            this.m_components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulseArtifactDetectorPropertyPage));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.m_components);
            // A plain TextBox, so any characters can be typed; Apply ignores text that does not
            // parse.
            this.m_textMinimumValue = new System.Windows.Forms.TextBox();
            this.SecondSignType = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_textMinimumValue
            // 
            resources.ApplyResources(this.m_textMinimumValue, "m_textMinimumValue");
            this.m_textMinimumValue.Name = "m_textMinimumValue";
            // Only TextChanged is wired; this box has no Validating handler.
            this.m_textMinimumValue.TextChanged += new System.EventHandler(this.MinimumValueTextBox_TextChanged);
            // 
            // SecondSignType
            // 
            resources.ApplyResources(this.SecondSignType, "SecondSignType");
            this.SecondSignType.Name = "SecondSignType";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            // The label is added before the text box, so it appears first in the flow panel.
            this.flowLayoutPanel1.Controls.Add(this.SecondSignType);
            this.flowLayoutPanel1.Controls.Add(this.m_textMinimumValue);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // PulseArtifactDetectorPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "PulseArtifactDetectorPropertyPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Controls variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer m_components;
        System.Windows.Forms.ErrorProvider m_errorProvider;
        System.Windows.Forms.TextBox m_textMinimumValue;
        System.Windows.Forms.Label SecondSignType;
        System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        #endregion
    }
}
