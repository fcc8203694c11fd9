/*
 * Settings panel with one check box that decides whether the notes report part shows
 * interpretation notes. The setting lives in a PropertyBag under a single key, which the
 * constructor sets to true. The host may replace the bag through DataSource, Load copies the
 * stored flag into the check box, and Apply writes the check box back. Toggling the box raises
 * DataSourceChanged.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    public partial class SubjectNotesSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        internal static class Schema
        {
            internal const string ShowInterpNotes = "ShowInterpNotes";
        }
        

        private PropertyBag _properties;
        private IWorkspace _workspace;

        public SubjectNotesSubReportEditor()
        {
            InitializeComponent();

            // Replaces the designer's fixed caption with the localized string.
            _showIntepretationNotesCheckBox.Text = Strings.Report_ShowInterpNotes;

            _properties = new PropertyBag();
            // Seeds the default so a new bag reads as showing the notes. A bag assigned through
            // DataSource replaces this one, along with its default.
            _properties[Schema.ShowInterpNotes] = true;
        }

        #region ITaskControl Members

        /// <inheritdoc/>
        public bool CanClose
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public bool HasInfo
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public int HelpID
        {
            get { return 0; }
        }

        /// <inheritdoc/>
        public bool ShowNumber
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public bool CanCollapse
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public event EventHandler DataSourceChanged;

        #endregion ITaskControl Members


        #region ITaskPaneControl Members

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // The key is written every time, so after Apply it exists and holds a bool.
            this._properties[Schema.ShowInterpNotes] = this._showIntepretationNotesCheckBox.Checked;
        }
        #endregion ITaskPaneControl Members

        #region ITaskControl Members

        /// <inheritdoc/>
        public object DataSource
        {
            get { return this._properties; }
            set
            {
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        /// <inheritdoc/>
        public IWorkspace Workspace
        {
            get { return this._workspace; }
            set
            {
                _workspace = value;
            }
        }
        #endregion ITaskControl Members
        

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        private void PlaceHolderEditor_Load(object sender, EventArgs e)
        {
            // The stored value must be a bool, or the cast throws. A bag without the key falls
            // back to true, matching the constructor's default.
            if (this._properties.ValueExists(Schema.ShowInterpNotes))
            {
                this._showIntepretationNotesCheckBox.Checked = (bool)this._properties[Schema.ShowInterpNotes];
            }
            else
            {
                this._showIntepretationNotesCheckBox.Checked = true;
            }
        }

        private void _showIntepretationNotesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when Load sets the box to a value that differs from its current state.
            this.RaiseDataSourceChangedEvent();
        }
        
    }
}
