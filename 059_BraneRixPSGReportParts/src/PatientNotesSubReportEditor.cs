/*
 * Edits one report setting, whether interpretation notes are shown, kept as a bool in a
 * PropertyBag under the ShowInterpNotes key. The host may hand in its own bag through DataSource.
 * On load the bag's value is copied into the checkbox. Each toggle raises DataSourceChanged, and
 * only Apply writes the checkbox state back into the bag. So DataSource should be set before the
 * control loads, and Apply must run before DataSource is read for the edited value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;


namespace BraneRix.PSGReportParts
{
	public class PatientNotesSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        private PropertyBag _properties;
        private IWorkspace _workspace;
        private IContainer components;
        private CheckBox _showIntepretationNotesCheckBox;

        internal static class Schema
        {
            internal const string ShowInterpNotes = "ShowInterpNotes";
        }

        public PatientNotesSubReportEditor()
        {
            InitializeComponent();
            _showIntepretationNotesCheckBox.Text = Strings.Report_ShowInterpNotes;
            _properties = new PropertyBag();
            // Seeded true so an editor that is never given a bag still reports the same default
            // that the Load handler shows.
            _properties[Schema.ShowInterpNotes] = true;
        }

        #region ITaskControl Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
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

        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // This is the only write-back from the checkbox, so before Apply the bag still holds
            // whatever value was loaded or set.
            _properties[Schema.ShowInterpNotes] = _showIntepretationNotesCheckBox.Checked;
		}

        #endregion

        #region ITaskPaneActions Members

        public object DataSource
        {
            get
            {
                return _properties;
            }

            set
            {
                // Values that are not a PropertyBag, null included, are ignored and the current
                // bag is kept.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #endregion

        #region private methods
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        private void PlaceHolderEditor_Load(object sender, EventArgs e)
        {
            // A missing key falls back to checked, matching the constructor default.
            if (_properties.ValueExists(Schema.ShowInterpNotes))
            {
                _showIntepretationNotesCheckBox.Checked = (bool)_properties[Schema.ShowInterpNotes];
            }
            else
            {
                _showIntepretationNotesCheckBox.Checked = true;
            }
        }

        private void _showIntepretationNotesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This tells the host that the value changed, but the bag itself stays unchanged until
            // Apply.
            RaiseDataSourceChangedEvent();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._showIntepretationNotesCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // _showIntepretationNotesCheckBox
            // 
            this._showIntepretationNotesCheckBox.AutoSize = true;
            this._showIntepretationNotesCheckBox.Location = new Point(20, 22);
            this._showIntepretationNotesCheckBox.Name = "_showIntepretationNotesCheckBox";
            this._showIntepretationNotesCheckBox.Size = new Size(143, 17);
            this._showIntepretationNotesCheckBox.TabIndex = 0;
            this._showIntepretationNotesCheckBox.Text = "Show intepretation notes";
            this._showIntepretationNotesCheckBox.UseVisualStyleBackColor = true;
            this._showIntepretationNotesCheckBox.CheckedChanged += new EventHandler(this._showIntepretationNotesCheckBox_CheckedChanged);
            // 
            // PatientNotesSubReportEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._showIntepretationNotesCheckBox);
            this.Name = "SubjectNotesSubReportEditor";
            this.Size = new Size(533, 64);
            this.Load += new EventHandler(this.PlaceHolderEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
