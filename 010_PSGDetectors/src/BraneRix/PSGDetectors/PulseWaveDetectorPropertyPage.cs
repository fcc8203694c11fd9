/*
 * Edits four numeric thresholds and one checkbox of a PulseWaveSettings object on a task pane
 * page. The constructor pairs each numeric box with an allowed range in a list of RangeRule
 * objects. One shared Validating handler finds the sender's rule, rejects text that does not parse
 * or falls outside the inclusive range, and keeps focus in the box. Assigning DataSource fills the
 * controls through UpdateView. Reading it runs Apply, which copies every parsable box and the
 * checkbox back into the settings. Every text change raises DataSourceChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;
using XMLNames = BraneRix.ComponentModel.XmlNames;

namespace BraneRix.PSGDetectors {
    /// <summary>
    /// Settings page for the pulse wave detector.
    /// </summary>
    public class PulseWaveDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions {
        /// <summary>
        /// Null until DataSource is given a PulseWaveSettings; Apply and UpdateView do nothing
        /// while it is null.
        /// </summary>
        PulseWaveSettings m_settings;
        IWorkspace m_workspace;
        /// <summary>
        /// Delegate behind DataSourceChanged; it is null while no handler subscribes.
        /// </summary>
        EventHandler m_dataSourceChanged;
        
        public PulseWaveDetectorPropertyPage () {
            InitializeComponent();
            // Rules must be added after InitializeComponent, because the text boxes they reference
            // are created there. Ranges are inclusive: drop and recovery allow 0 to 100, and both
            // durations allow 0 to 600.
            _numberBoxes.Add(new RangeRule(_textMinimumDrop, 0, 100));
            _numberBoxes.Add(new RangeRule(_textMinimumRecovery, 0, 100));
            _numberBoxes.Add(new RangeRule(_textMinimumDuration, 0, 600));
            _numberBoxes.Add(new RangeRule(_textMaximumDuration, 0, 600));
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the list already exists when
        /// the rules are added. The Validating handler searches it for the box that raised the
        /// event; a box without an entry gets only the parse check.
        /// </summary>
        private List<RangeRule > _numberBoxes = new List<RangeRule>();
        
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
            if (m_settings != null)
            {
                // Each box is parsed on its own with the current culture and no range check. One
                // bad box therefore keeps only its own old value: "abc" in the drop box leaves
                // MinimumDrop unchanged while the other settings still update.
                if (double.TryParse (_textMinimumDrop.Text, out value))
                    m_settings.MinimumDrop = value;
                if (double.TryParse (_textMinimumRecovery.Text, out value))
                    m_settings.MinimumRecovery = value;
                if (double.TryParse (_textMinimumDuration.Text, out value))
                    m_settings.MinimumEventDuration = value;
                if (double.TryParse (_textMaximumDuration.Text, out value))
                    m_settings.MaximumEventDuration = value;
                // The checkbox is copied every time, since it has no parse step that could fail.
                m_settings.ExcludeDuringMovement = m_tickExcludePursuitOverlapping.Checked;
            }
        }

        /// <summary>
        /// Reading DataSource runs Apply first, so a text box that does not parse is skipped.
        /// </summary>
        public object DataSource {
            get {
                // The getter hands back the same object that was assigned, now updated in place by
                // Apply.
                Apply ();
                return m_settings;
            }
            set {
                // A value of another type becomes null through the as cast. The controls then keep
                // their text and the getter returns null.
                m_settings = value as PulseWaveSettings;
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

        /// <summary>
        /// Raises DataSourceChanged with this page as sender and empty arguments; the null check
        /// covers the case with no subscribers.
        /// </summary>
        public void RaiseDataSourceChangedEvent () {
            if (m_dataSourceChanged != null) {
                m_dataSourceChanged (this, EventArgs.Empty);
            }
        }

        void UpdateView () {
            if (m_settings != null)
            {
                // Each Text assignment fires TextChanged, and so raises DataSourceChanged, once
                // for every box whose text differs.
                _textMinimumDrop.Text = m_settings.MinimumDrop.ToString();
                _textMinimumRecovery.Text = m_settings.MinimumRecovery.ToString();
                _textMinimumDuration.Text = m_settings.MinimumEventDuration.ToString();
                _textMaximumDuration.Text = m_settings.MaximumEventDuration.ToString();
                m_tickExcludePursuitOverlapping.Checked = m_settings.ExcludeDuringMovement;
            }
        }

        /// <summary>
        /// Closing, CanClose and these properties return constants, so the page never blocks
        /// closing and always reports HelpID 0.
        /// </summary>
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
            // All four boxes share this handler, so the sender identifies which one is being
            // validated; a sender that is not a Control is ignored.
            Control ctrl = sender as Control;
            if (ctrl == null) {
                return;
            }

            // Find compares control references, so it returns the rule built for this exact box,
            // or null if none was registered. For _textMaximumDuration it returns the 0 to 600
            // rule.
            RangeRule tuple = _numberBoxes.Find(t => t.box == ctrl);
            double dValue;
            if (!double.TryParse (ctrl.Text, out dValue)) {
                m_errorProvider.SetError (ctrl, BraneRix.CommonStrings.Strings.InvalidNumber);
                // Cancelling keeps focus in the box until its text parses.
                e.Cancel = true;
                return;
            } else if (tuple != null) {
                // Bounds are inclusive. With the 0 to 600 rule, 0 and 600 pass, while 600.5 or -1
                // is rejected and the message shows 0 and 600.
                if ((dValue < tuple.Min()) || (dValue > tuple.Max()) ) {
                    m_errorProvider.SetError(ctrl, string.Format(BraneRix.CommonStrings.Strings.ValueRangeError, tuple.Min(), tuple.Max()));
                    e.Cancel = true;
                    return;
                } 
            }
                
            // ErrorProvider.Clear removes the icons from every control, not only from this one.
            m_errorProvider.Clear();
        }

        void TextMinimumDrop_TextChanged (object sender, EventArgs e) {
            // Shared by all four boxes, so a change in any of them raises DataSourceChanged,
            // whether or not the text is valid.
            if (m_dataSourceChanged != null) {
                m_dataSourceChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Pairs one control with its minimum and maximum. The one-argument Min and Max set the
        /// value and return it, and the no-argument overloads read it.
        /// </summary>
        private class RangeRule {
            public RangeRule(Control txt, double min, double max) {
                Min(min);
                Max(max);
                box = txt;
            }

            double m_max;
            double m_min;
            Control m_box;

            public double Max (double value) {
                return m_max = value;
            }
            public double Max () {
                return m_max;
            }
            public double Min(double value) {
                return m_min = value;
            }
            public double Min() {
                return m_min;
            }
            public Control box {
                get {
                    return m_box;
                }
                set {
                    m_box = value;
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulseWaveDetectorPropertyPage));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.m_components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this._textMinimumDrop = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._textMinimumRecovery = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._textMinimumDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._textMaximumDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_tickExcludePursuitOverlapping = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            // Labels fill column 0 and the text boxes fill column 1 for rows 0 to 3, with further
            // labels in column 2 beside each box.
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._textMinimumDrop, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._textMinimumRecovery, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._textMinimumDuration, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._textMaximumDuration, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 3);
            // The checkbox sits in row 8 of column 1 and spans two columns through the
            // SetColumnSpan call further down.
            this.tableLayoutPanel1.Controls.Add(this.m_tickExcludePursuitOverlapping, 1, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _textMinimumDrop
            // 
            resources.ApplyResources(this._textMinimumDrop, "_textMinimumDrop");
            this._textMinimumDrop.Name = "_textMinimumDrop";
            this._textMinimumDrop.TextChanged += new System.EventHandler(this.TextMinimumDrop_TextChanged);
            // All four boxes share this Validating handler and the TextChanged handler above; the
            // RangeRule list tells the boxes apart.
            this._textMinimumDrop.Validating += new System.ComponentModel.CancelEventHandler(this.MinimumDurationTextBox_Validating);
            // 
            // _textMinimumRecovery
            // 
            resources.ApplyResources(this._textMinimumRecovery, "_textMinimumRecovery");
            this._textMinimumRecovery.Name = "_textMinimumRecovery";
            this._textMinimumRecovery.TextChanged += new System.EventHandler(this.TextMinimumDrop_TextChanged);
            this._textMinimumRecovery.Validating += new System.ComponentModel.CancelEventHandler(this.MinimumDurationTextBox_Validating);
            // 
            // _textMinimumDuration
            // 
            resources.ApplyResources(this._textMinimumDuration, "_textMinimumDuration");
            this._textMinimumDuration.Name = "_textMinimumDuration";
            this._textMinimumDuration.TextChanged += new System.EventHandler(this.TextMinimumDrop_TextChanged);
            this._textMinimumDuration.Validating += new System.ComponentModel.CancelEventHandler(this.MinimumDurationTextBox_Validating);
            // 
            // _textMaximumDuration
            // 
            resources.ApplyResources(this._textMaximumDuration, "_textMaximumDuration");
            this._textMaximumDuration.Name = "_textMaximumDuration";
            this._textMaximumDuration.TextChanged += new System.EventHandler(this.TextMinimumDrop_TextChanged);
            this._textMaximumDuration.Validating += new System.ComponentModel.CancelEventHandler(this.MinimumDurationTextBox_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tickExcludePursuitOverlapping
            // 
            resources.ApplyResources(this.m_tickExcludePursuitOverlapping, "m_tickExcludePursuitOverlapping");
            this.tableLayoutPanel1.SetColumnSpan(this.m_tickExcludePursuitOverlapping, 2);
            this.m_tickExcludePursuitOverlapping.Name = "m_tickExcludePursuitOverlapping";
            this.m_tickExcludePursuitOverlapping.UseVisualStyleBackColor = true;
            // 
            // PulseWaveDetectorPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PulseWaveDetectorPropertyPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Controls variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer m_components;
        System.Windows.Forms.ErrorProvider m_errorProvider;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        System.Windows.Forms.Label label6;
        System.Windows.Forms.Label label9;
        System.Windows.Forms.Label label10;
        System.Windows.Forms.Label label11;
        BraneRix.UI.Forms.Controls.NumericTextBox _textMinimumDrop;
        BraneRix.UI.Forms.Controls.NumericTextBox _textMinimumRecovery;
        BraneRix.UI.Forms.Controls.NumericTextBox _textMinimumDuration;
        BraneRix.UI.Forms.Controls.NumericTextBox _textMaximumDuration;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.CheckBox m_tickExcludePursuitOverlapping;
        #endregion
    }
}
