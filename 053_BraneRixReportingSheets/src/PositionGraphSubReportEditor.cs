/*
 * Settings panel for a position graph report part: a graph height in a numeric text box and a
 * check box that highlights the supine position. The constructor sets the height to "100". When a
 * workspace is set, Load replaces the height and check box state with values saved in the
 * PropertyBag, and Apply writes both back. Validating keeps the height between 11 and 1999 by
 * cancelling the focus change and showing an error beside the box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.DataEngine;
using BraneRix.UI.Core;

namespace BraneRix.ReportingSheets
{
    public partial class PositionGraphSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Keys into the property bag, plus the default height text shown before any saved value is
        /// loaded.
        /// </summary>
        internal static class Schema
        {
            internal const string GraphHeight = "GraphHeight";
            internal const string GraphHeightValue = "100";
            internal const string AccentSupinePosition = "AccentSupinePosition";
        }
        
        
        PropertyBag _properties = new PropertyBag();
        IWorkspace _workspace;

        public PositionGraphSubReportEditor()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the text box. This text stays unless
            // Load finds a saved height in range.
            this._graphHeightTextBox.Text = Schema.GraphHeightValue;
        }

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

        
        #region ITaskPaneControl Members

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            int result;
            
            // Text that does not parse as an int leaves the stored height unchanged, while the
            // check box state is written every time. The literal keys match the Schema constants
            // that FillInSavedValues reads.
            if (int.TryParse(this._graphHeightTextBox.Text, out result))
            {
                this._properties["GraphHeight"] = result;
            }
            this._properties["AccentSupinePosition"] = this._highlightSupinePositionCheckBox.Checked;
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

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            // Without a workspace the saved values are not shown, so the default height and the
            // designer's check box state remain.
            if (_workspace != null)
            {
                SuspendLayout();

                ResumeLayout();

                FillInSavedValues();
            }
        }

        private void FillInSavedValues()
        {
            if (this._properties.ValueExists(Schema.GraphHeight, typeof(int)))
            {
                int height = (int)(_properties[Schema.GraphHeight]);

                // Both bounds are exclusive: 11 and 1999 are restored, while 10 or 2000 are
                // ignored and the box keeps its current text.
                if (height > 10 && height < 2000)
                {
                    this._graphHeightTextBox.Text = height.ToString();
                }
            }

            if (this._properties.ValueExists(Schema.AccentSupinePosition, typeof(bool)))
            {
                this._highlightSupinePositionCheckBox.Checked = (bool)this._properties[Schema.AccentSupinePosition];
            }
        }

        private void _graphHeightTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int result;

            // Uses the same exclusive range as FillInSavedValues. For example, "2500" parses but
            // fails the range and gets the range message with 10 and 2000, while "abc" fails to
            // parse and gets the invalid-value message. Setting e.Cancel keeps focus in the box
            // until the value is fixed.
            if (int.TryParse(this._graphHeightTextBox.Text, out result))
            {
                if (result > 10 && result < 2000)
                {
                    this._errorProvider.Clear();
                }
                else
                {
                    this._errorProvider.SetError(_graphHeightTextBox, 
                        string.Format(CommonStrings.Strings.ValueRangeError, 10, 2000));
                    
                    e.Cancel = true;
                }
            }
            else
            {
                this._errorProvider.SetError(_graphHeightTextBox,
                        CommonStrings.Strings.InvalidValue);

                e.Cancel = true;
            }
        }

        private void _graphHeightTextBox_TextChanged(object sender, EventArgs e)
        {
            // Raised on every edit, before validation, so listeners can see text that Validating
            // later rejects.
            this.RaiseDataSourceChangedEvent();
        }
        
    }
}
