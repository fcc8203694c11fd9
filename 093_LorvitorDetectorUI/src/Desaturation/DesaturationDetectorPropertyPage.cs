/*
 * Edits four numeric settings of a desaturation detector inside a task pane. Setting DataSource
 * copies the settings into four text boxes, and reading it first runs Apply. Apply parses each box
 * and writes back only the values that parse, marking any failures with the error provider. Every
 * text change raises DataSourceChanged so the host can call Apply. TypedDataSource is the shared
 * state, and while it is null both directions of syncing do nothing.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.Desaturation;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace Lorvitor.DetectorUI.Desaturation
{
    public class DesaturationDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {
        // This points to the Detector Settings that is the target of the form Apply() method
        DesaturationDetectorSettings TypedDataSource;

        IWorkspace workspace;

        // A change detected in the form calls this event.
        // The form hosting this control listens for it and will
        // call this control's Apply() method.
        public event EventHandler DataSourceChanged;

        // ITaskControl

        public bool Closing()
        {
            return true;
        }

        // Writes the form values into the data source
        public void Apply()
        {

            // With no settings assigned, or a value that was not a DesaturationDetectorSettings,
            // Apply writes nothing and leaves the error markers as they were.
            if (TypedDataSource == null)
                return;

            double value;
            // Each box is handled on its own, so a box that fails to parse keeps its old setting
            // while the other boxes are still written: "12.5" sets MinimumDrop to 12.5, but "abc"
            // leaves it unchanged.
            if (TryReadValue(_maxDropText, out value))
                TypedDataSource.Values.MinimumDrop = value;
            if (TryReadValue(_minDurationText, out value))
                TypedDataSource.Values.ShortestDesaturationDuration = value;
            if (TryReadValue(_longestPlateauText, out value))
                TypedDataSource.Values.LongestPlateauDuration = value;
            if (TryReadValue(_lowestSaturationText, out value))
                TypedDataSource.Values.LowestSaturationValue = value;
        }

        // Parses a box with the current culture and shows or clears its error marker.
        private bool TryReadValue(TextBox box, out double value)
        {
            // Parsing and the ToString calls in SyncFormDataToDataSource both use the current
            // culture, so values written into the boxes parse back; an empty box fails.
            bool ok = double.TryParse(box.Text, out value);
            // Passing an empty message clears the box's marker, so a corrected entry loses its
            // error on the next Apply.
            _errors.SetError(box, ok ? string.Empty : Strings.InvalidNumber);
            return ok;
        }

        // Set applies the Properties to the Form
        // Get applies the Form to the Properties first.
        public object DataSource
        {
            get
            {
                // The getter has a side effect: it writes the boxes into the settings and
                // refreshes error markers before returning them.
                Apply();
                return TypedDataSource;
            }
            set
            {
                // The as cast yields null for any other type, which turns Apply and
                // SyncFormDataToDataSource into no-ops.
                this.TypedDataSource = value as DesaturationDetectorSettings;
                // Changing box texts fires TextChanged, so assigning DataSource can raise
                // DataSourceChanged up to four times.
                SyncFormDataToDataSource();
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return workspace;
            }

            set
            {
                workspace = value;
            }
        }


        /// <summary>
        /// Lets outside code notify the host the same way an edit in a box does.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This fills the form fields from the Settings values.
        /// </summary>
        private void SyncFormDataToDataSource()
        {
            if (TypedDataSource == null)
                return;

            // Values are written back to the boxes whole, so any text the user had not applied is
            // overwritten.
            _maxDropText.Text = TypedDataSource.Values.MinimumDrop.ToString();
            _minDurationText.Text = TypedDataSource.Values.ShortestDesaturationDuration.ToString();
            _longestPlateauText.Text = TypedDataSource.Values.LongestPlateauDuration.ToString();
            _lowestSaturationText.Text = TypedDataSource.Values.LowestSaturationValue.ToString();
        }

        public DesaturationDetectorPropertyPage()
        {
            InitializeComponent();

            // These run after InitializeComponent so the localized texts replace the label texts
            // set by the designer.
            this._maxDropLabel.Text = Strings.MinimumDesatDrop + "(%):";
            this._minDurationLabel.Text = Strings.ShortestDesaturation + " (" + Strings.sec + "):";
            this._longestPlateauLabel.Text = Strings.LongestPlateauDuration + " (" + Strings.sec + "):";
            this._desatValueLabel.Text = Strings.LowestSaturationValue;
        }

        // Event Handler
        private void ValueChanged(object sender, EventArgs e)
        {
            // Every edit in any of the four boxes raises this, so the host is notified.
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Created on the components container, so Dispose releases it along with the container.
        /// </summary>
        private ErrorProvider _errors;
        
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region ITaskPaneActions Members

        /// <summary>
        /// Together with Closing, this never blocks closing the pane, and neither one calls Apply.
        /// </summary>
        public bool CanClose
        {
            get { return true; ; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._errors = new System.Windows.Forms.ErrorProvider(this.components);
            this._longestPlateauText = new System.Windows.Forms.TextBox();
            this._maxDropText = new System.Windows.Forms.TextBox();
            this._longestPlateauLabel = new System.Windows.Forms.Label();
            this._maxDropLabel = new System.Windows.Forms.Label();
            this._minDurationText = new System.Windows.Forms.TextBox();
            this._minDurationLabel = new System.Windows.Forms.Label();
            this._fillPanelLayout = new System.Windows.Forms.TableLayoutPanel();
            this._desatValueLabel = new System.Windows.Forms.Label();
            this._lowestSaturationText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._errors)).BeginInit();
            this._fillPanelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errors
            // 
            this._errors.ContainerControl = this;
            // 
            // _longestPlateauText
            // 
            this._longestPlateauText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._longestPlateauText.Location = new System.Drawing.Point(166, 55);
            this._longestPlateauText.Name = "_longestPlateauText";
            this._longestPlateauText.Size = new System.Drawing.Size(100, 20);
            this._longestPlateauText.TabIndex = 2;
            this._longestPlateauText.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _maxDropText
            // 
            this._maxDropText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._maxDropText.Location = new System.Drawing.Point(166, 3);
            this._maxDropText.Name = "_maxDropText";
            this._maxDropText.Size = new System.Drawing.Size(100, 20);
            this._maxDropText.TabIndex = 0;
            this._maxDropText.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _longestPlateauLabel
            // 
            this._longestPlateauLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._longestPlateauLabel.AutoSize = true;
            this._longestPlateauLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._longestPlateauLabel.Location = new System.Drawing.Point(4, 58);
            this._longestPlateauLabel.Name = "_longestPlateauLabel";
            this._longestPlateauLabel.Size = new System.Drawing.Size(156, 13);
            this._longestPlateauLabel.TabIndex = 9;
            this._longestPlateauLabel.Text = "Longest Plateau Duration (sec):";
            // 
            // _maxDropLabel
            // 
            this._maxDropLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._maxDropLabel.AutoSize = true;
            this._maxDropLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._maxDropLabel.Location = new System.Drawing.Point(3, 6);
            this._maxDropLabel.Name = "_maxDropLabel";
            this._maxDropLabel.Size = new System.Drawing.Size(157, 13);
            this._maxDropLabel.TabIndex = 8;
            this._maxDropLabel.Text = "Maximum Desaturation Drop:";
            // 
            // _minDurationText
            // 
            this._minDurationText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._minDurationText.Location = new System.Drawing.Point(166, 29);
            this._minDurationText.Name = "_minDurationText";
            this._minDurationText.Size = new System.Drawing.Size(100, 20);
            this._minDurationText.TabIndex = 1;
            this._minDurationText.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _minDurationLabel
            // 
            this._minDurationLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._minDurationLabel.AutoSize = true;
            this._minDurationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._minDurationLabel.Location = new System.Drawing.Point(22, 32);
            this._minDurationLabel.Name = "_minDurationLabel";
            this._minDurationLabel.Size = new System.Drawing.Size(138, 13);
            this._minDurationLabel.TabIndex = 12;
            this._minDurationLabel.Text = "Shortest Desaturation (sec):";
            // 
            // _fillPanelLayout
            // 
            this._fillPanelLayout.AutoSize = true;
            this._fillPanelLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._fillPanelLayout.ColumnCount = 2;
            this._fillPanelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._fillPanelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._fillPanelLayout.Controls.Add(this._desatValueLabel, 0, 3);
            this._fillPanelLayout.Controls.Add(this._lowestSaturationText, 0, 3);
            this._fillPanelLayout.Controls.Add(this._maxDropLabel, 0, 0);
            this._fillPanelLayout.Controls.Add(this._longestPlateauLabel, 0, 2);
            this._fillPanelLayout.Controls.Add(this._longestPlateauText, 1, 2);
            this._fillPanelLayout.Controls.Add(this._minDurationLabel, 0, 1);
            this._fillPanelLayout.Controls.Add(this._minDurationText, 1, 1);
            this._fillPanelLayout.Controls.Add(this._maxDropText, 1, 0);
            this._fillPanelLayout.Location = new System.Drawing.Point(11, 9);
            this._fillPanelLayout.Name = "_fillPanelLayout";
            this._fillPanelLayout.RowCount = 4;
            this._fillPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._fillPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._fillPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._fillPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._fillPanelLayout.Size = new System.Drawing.Size(269, 104);
            this._fillPanelLayout.TabIndex = 13;
            // 
            // _desatValueLabel
            // 
            this._desatValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._desatValueLabel.AutoSize = true;
            this._desatValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._desatValueLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._desatValueLabel.Location = new System.Drawing.Point(18, 84);
            this._desatValueLabel.Name = "_desatValueLabel";
            this._desatValueLabel.Size = new System.Drawing.Size(142, 13);
            this._desatValueLabel.TabIndex = 14;
            this._desatValueLabel.Text = "Maximum Saturation (%):";
            // 
            // _lowestSaturationText
            // 
            this._lowestSaturationText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lowestSaturationText.Location = new System.Drawing.Point(166, 81);
            this._lowestSaturationText.Name = "_lowestSaturationText";
            this._lowestSaturationText.Size = new System.Drawing.Size(100, 20);
            this._lowestSaturationText.TabIndex = 13;
            this._lowestSaturationText.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // DesaturationDetectorPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._fillPanelLayout);
            this.Name = "DesaturationDetectorPropertyPage";
            this.Size = new System.Drawing.Size(293, 115);
            ((System.ComponentModel.ISupportInitialize)(this._errors)).EndInit();
            this._fillPanelLayout.ResumeLayout(false);
            this._fillPanelLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// These controls are created and wired to ValueChanged in InitializeComponent and must not
        /// be used before the constructor runs it.
        /// </summary>
        private System.Windows.Forms.TextBox _longestPlateauText;
        private System.Windows.Forms.TextBox _maxDropText;
        private System.Windows.Forms.Label _longestPlateauLabel;
        private System.Windows.Forms.Label _maxDropLabel;
        private System.Windows.Forms.TextBox _minDurationText;
        private System.Windows.Forms.Label _minDurationLabel;
        private TableLayoutPanel _fillPanelLayout;
        private Label _desatValueLabel;
        private TextBox _lowestSaturationText;
    }
}
