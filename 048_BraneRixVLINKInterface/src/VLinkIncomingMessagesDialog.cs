/*
 * Loads the rows of a VLink database on a background worker and shows them in a grid whose first
 * column is an added status column. The user can choose which columns appear, filter on up to two
 * columns, and mark selected rows for recording or review. Load reads the study-number mapping and
 * the schedule store, then starts the worker. When the worker finishes, the completion handler
 * builds the grid, the column menus and the filters, and colors rows that already have a schedule
 * entry. Closing with OK writes the visible columns, the chosen filter columns and the dialog size
 * back into the settings, and callers read the marked rows through GetScheduledRows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;

namespace BraneRix.VLINKInterface
{
    internal partial class VLinkIncomingMessagesDialog : Form
    {
        private IApplication _application;
        private VLinkSettings _settings;
        /// <summary>
        /// Filled on the worker thread by DoWork and then read on the UI thread; it stays null
        /// until a load starts, and the filter tick returns early while it is null.
        /// </summary>
        private DataTable _dataTable;

        /// <summary>
        /// Stays empty unless the settings map "StudyNumber"; while it is empty the RowsAdded
        /// handler skips coloring.
        /// </summary>
        private string _studyNumberColumnName = string.Empty;
        /// <summary>
        /// Created and loaded in the Load handler before the worker starts, so it already exists
        /// when UpdateRowBackColor runs from the completion handler.
        /// </summary>
        private VLinkSchedules _schedules;

        public VLinkIncomingMessagesDialog(IApplication application, VLinkSettings settings)
        {
            // Must come first, because the designer creates the controls whose texts are set
            // below.
            InitializeComponent();

            // Static Strings that require localization

            Text = CommonStrings.Strings.VLink_IncomingMessagesDialogTitle;
            _filterByColumnLabel1.Text = CommonStrings.Strings.VLink_FilterByColumn;
            _filterByColumnLabel2.Text = CommonStrings.Strings.VLink_FilterByColumn;
            _containsLabel1.Text = CommonStrings.Strings.VLink_Contains;
            _containsLabel2.Text = CommonStrings.Strings.VLink_Contains;
            _columnsSelectionDropdownButton.Text = CommonStrings.Strings.ListViewColumns;
            _cancelButton.Text = CommonStrings.Strings.Cancel;
            _okButton.Text = CommonStrings.Strings.OK;

            _scheduledForReviewLabel.Text = CommonStrings.Strings.VLink_ScheduledForReview;
            _scheduledForRecordingLabel.Text = CommonStrings.Strings.VLink_ScheduledForRecording;
            schedulaANewRecordingToolStripMenuItem.Text = CommonStrings.Strings.VLink_ScheduleNewRecording;
            reviewSubjectToolStripMenuItem.Text = CommonStrings.Strings.VLink_ReviewSubject;
            clearScheduleToolStripMenuItem.Text = CommonStrings.Strings.VLink_ClearSchedule;

            _application = application;
            _settings = settings;

            _assingRecordingButton.Text = CommonStrings.Strings.VLink_ImportTo;

            // restore the dialog size
            Width = _settings.InputDialogWidth;
            // These are the same two settings that FormClosing writes on OK, so the size carries
            // over from one opening to the next.
            Height = _settings.InputDialogHeight;
        }

        private void VLinkIncomingMessagesDialog_Load(object sender, EventArgs e)
        {
            // The mapping's Field is used as the grid column name that holds the study number, for
            // schedule lookups.
            var mapping = _settings.MapsFrom("StudyNumber");
            if (mapping != null)
            {
                _studyNumberColumnName = mapping.Field;
            }

            _schedules = new VLinkSchedules(VLinkConstants.GetVLinkDBPath());
            _schedules.Load();
            // The worker is started last, after the schedules exist, because its completion
            // handler colors rows from them.
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Applies to data-bound columns only; the status column has no DataPropertyName and is
        /// skipped. An unmapped column is visible only if the settings list it. A mapped column is
        /// also visible when the settings list no columns at all. For example, with an empty column
        /// list, a mapped column shows with mapping.MapsTo as its header, and an unmapped one is
        /// hidden. The mapping stored in Tag is what PopulateFilters and the filter combo boxes
        /// rely on.
        /// </summary>
        private void UpdateTableHeadingStatus()
        {
            foreach (DataGridViewColumn col in _vlinkMessagedDataGridView.Columns)
            {
                if (!string.IsNullOrEmpty(col.DataPropertyName))
                {
                    col.ReadOnly = true;

                    bool showColumns = (_settings.Columns.Length == 0);

                    // see if there is a mapping for the field in the settings
                    VLinkMapping mapping = _settings.MapsTo(col.DataPropertyName);

                    if (mapping == null)
                    {
                        col.Visible = _settings.HasColumn(col.DataPropertyName);
                    }
                    else
                    {
                        col.Visible = _settings.HasColumn(col.DataPropertyName) || showColumns;
                        col.HeaderText = mapping.MapsTo;
                        col.Tag = mapping;
                    }

                }
            }
        }

        /// <summary>
        /// Mapped columns go directly under the Columns button, each tagged with its mapping;
        /// unmapped columns go into a "More" submenu, identified only by their text. The separator
        /// and "More" are added after the loop, so they always end the list. Items are added
        /// without clearing, so this is meant to run once per load.
        /// </summary>
        private void PopulateColumnsDropDownMenu()
        {
            ToolStripMenuItem more = new ToolStripMenuItem(CommonStrings.Strings.More);
            more.DropDownItemClicked += _more_DropDownItemClicked;

            bool showColumns = (_settings.Columns.Length == 0);

            foreach (DataGridViewColumn col in _vlinkMessagedDataGridView.Columns)
            {
                if (!string.IsNullOrEmpty(col.DataPropertyName))
                {
                    var mapping = _settings.MapsTo(col.DataPropertyName);

                    ToolStripMenuItem item = new ToolStripMenuItem();
                    if (mapping == null)
                    {
                        // if no mapping to the column is found, the column name is added directly to the menu
                        item.Text = col.DataPropertyName;
                        item.Checked = _settings.HasColumn(col.DataPropertyName);
                        item.CheckOnClick = true;

                        more.DropDownItems.Add(item);
                    }
                    else
                    {
                        item.Text = mapping.MapsTo;
                        item.Tag = mapping;

                        item.Checked = _settings.HasColumn(mapping.Field) || showColumns;
                        item.CheckOnClick = true;

                        _columnsSelectionDropdownButton.DropDownItems.Add(item);
                    }
                }
            }

            _columnsSelectionDropdownButton.DropDownItems.Add(new ToolStripSeparator());
            _columnsSelectionDropdownButton.DropDownItems.Add(more);
        }

        /// <summary>
        /// The clicked item's text came from DataPropertyName, so the lookup depends on the grid
        /// column being named after that property. With CheckOnClick, Checked here is read as the
        /// state before this click, so its negation is the visibility being toggled to.
        /// </summary>
        private void _more_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem is ToolStripMenuItem)
            {
                ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
                _vlinkMessagedDataGridView.Columns[item.Text].Visible = !item.Checked;
            }
        }

        /// <summary>
        /// The "More" entry also raises this event, but it carries no mapping Tag, so it is ignored
        /// here and handled by its own submenu handler.
        /// </summary>
        private void _columnsSelectionDropdownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem is ToolStripMenuItem)
            {
                ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
                VLinkMapping mapping = item.Tag as VLinkMapping;
                if (mapping != null)
                {
                    // The column is found by mapping.Field, which must match the grid column name.
                    _vlinkMessagedDataGridView.Columns[mapping.Field].Visible = !item.Checked;
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread. Any exception sets Cancel, which the completion handler sees as
        /// Cancelled and reports as a database error.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var connection = VLinkConnection.CreateConnection(_settings);
                var reader = connection.GetDataReader(_settings.DatabaseName);

                var set = new DataSet();

                // The table is assigned before loading, so after a failure during Load it can be
                // non-null; for that reason the completion handler also checks Cancelled.
                _dataTable = new DataTable("Table");
                set.Tables.Add(_dataTable);

                // needs to call GetSchemaTable before Load so all information
                // is properly marked as PrimaryKey
                var schemaTable = reader.GetSchemaTable();

                set.Load(reader, LoadOption.PreserveChanges, _dataTable);

            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A load that failed (the worker cancelled) or never made the table shows the error; the
            // dialog then stays empty, with no columns or filters.
            if (_dataTable == null || e.Cancelled)
            {
                MessageBoxEx.Show(this, CommonStrings.Strings.VLink_UnableToReadFromDatabase, CommonStrings.Strings.VLink_DatabaseError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // insert the Status column which does not exist in the 
            // table and is used to store if the row is to be imported
            // or skipped
            DataGridViewTextBoxColumn colStatus = new DataGridViewTextBoxColumn();
            colStatus.ReadOnly = true;
            colStatus.HeaderText = CommonStrings.Strings.Status;
            // Inserted at index 0 before the binding, so the status column stays first; the
            // schedule menu handlers, GetScheduledRows and UpdateRowBackColor all address it as
            // Cells[0].
            _vlinkMessagedDataGridView.Columns.Insert(0, colStatus);

            // finally assign the bindable data table to the data grid view
            _vlinkMessagedDataGridView.DataSource = _dataTable;

            // The order matters: UpdateTableHeadingStatus sets each column's Tag and visibility,
            // and PopulateFilters lists only columns that are tagged and visible.
            UpdateTableHeadingStatus();
            PopulateColumnsDropDownMenu();

            PopulateFilters();

            UpdateRowBackColor();
        }

        /// <summary>
        /// The empty entry at index 0 means "no filter" and is the fallback when the saved filter
        /// column has no mapping. Setting the selection raises SelectedIndexChanged, which starts
        /// the filter timer.
        /// </summary>
        private void PopulateFilters()
        {
            _columnFilter1ComboBox.BeginUpdate();
            _columnFilter2ComboBox.BeginUpdate();

            _columnFilter1ComboBox.Items.Clear();
            _columnFilter2ComboBox.Items.Clear();

            _columnFilter1ComboBox.Items.Add(string.Empty);
            _columnFilter2ComboBox.Items.Add(string.Empty);

            foreach (DataGridViewColumn col in _vlinkMessagedDataGridView.Columns)
            {
                // only populate visible columns in the filters. Others will be empty.
                if (col.Tag is VLinkMapping && col.Visible)
                {
                    VLinkMapping mapping = col.Tag as VLinkMapping;
                    _columnFilter1ComboBox.Items.Add(mapping);
                    _columnFilter2ComboBox.Items.Add(mapping);
                }
            }

            // The settings hold a Field name, as saved in FormClosing, and MapsTo turns it back
            // into the mapping object shown in the combo boxes.
            VLinkMapping filterColumn1 = _settings.MapsTo(_settings.ColumnFilter1);
            VLinkMapping filterColumn2 = _settings.MapsTo(_settings.ColumnFilter2);

            if (filterColumn1 != null)
            {
                _columnFilter1ComboBox.SelectedItem = filterColumn1;
            }
            else
            {
                _columnFilter1ComboBox.SelectedIndex = 0;
            }

            if (filterColumn2 != null)
            {
                _columnFilter2ComboBox.SelectedItem = filterColumn2;
            }
            else
            {
                _columnFilter2ComboBox.SelectedIndex = 0;

            }

            _columnFilter1ComboBox.EndUpdate();
            _columnFilter2ComboBox.EndUpdate();
        }

        private void VLinkIncomingMessagesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Changes are written only on OK; closing with Cancel leaves the settings as they
            // were.
            if (DialogResult == DialogResult.OK)
            {
                // The list is rebuilt from the columns visible at close, and the unbound status
                // column is skipped. If no bound column is visible, the list ends up empty, and
                // the next load then shows every mapped column.
                _settings.ClearColumns();
                foreach (DataGridViewColumn col in _vlinkMessagedDataGridView.Columns)
                {
                    if (col.Visible && !string.IsNullOrEmpty(col.DataPropertyName))
                    {
                        _settings.AddColumn(col.DataPropertyName);
                    }
                }

                // store filters in the settings
                if (_columnFilter1ComboBox.SelectedItem is VLinkMapping)
                {
                    _settings.ColumnFilter1 = (_columnFilter1ComboBox.SelectedItem as VLinkMapping).Field;
                }
                else
                {
                    _settings.ColumnFilter1 = string.Empty;
                }

                if (_columnFilter2ComboBox.SelectedItem is VLinkMapping)
                {
                    _settings.ColumnFilter2 = (_columnFilter2ComboBox.SelectedItem as VLinkMapping).Field;
                }
                else
                {
                    _settings.ColumnFilter2 = string.Empty;
                }

                // and dialog size
                _settings.InputDialogHeight = Height;
                _settings.InputDialogWidth = Width;
            }
        }

        private void _filter1TextBox_TextChanged(object sender, EventArgs e)
        {
            _filterTimer.Start();
        }

        private void _filter2TextBox_TextChanged(object sender, EventArgs e)
        {
            _filterTimer.Start();
        }

        private void _filterTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that one start leads to exactly one filter pass.
            _filterTimer.Stop();
            if (_dataTable == null)
            {
                return;
            }

            string filter = string.Empty;
            if (_columnFilter1ComboBox.SelectedItem is VLinkMapping && !string.IsNullOrEmpty(_filter1TextBox.Text))
            {
                // Each filter becomes a DataView RowFilter "contains" test. For example, Field
                // "Name" with the text "o'b" gives Convert([Name], 'System.String') LIKE '*o''b*'.
                // With two filters the parts are joined by AND.
                filter = string.Format("Convert([{0}], 'System.String') LIKE '*{1}*'", EscapeColumnName((_columnFilter1ComboBox.SelectedItem as VLinkMapping).Field), EscapeLikeValue(_filter1TextBox.Text));
            }

            if (_columnFilter2ComboBox.SelectedItem is VLinkMapping && !string.IsNullOrEmpty(_filter2TextBox.Text))
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }
                VLinkMapping mapping = _columnFilter2ComboBox.SelectedItem as VLinkMapping;
                filter = filter + string.Format("Convert([{0}], 'System.String') LIKE '*{1}*'", EscapeColumnName(mapping.Field), EscapeLikeValue(_filter2TextBox.Text));
            }

            // Update the filter
            _dataTable.DefaultView.RowFilter = filter;
        }

        /// <summary>
        /// Inside a bracketed column name, backslash and ']' need a backslash escape; for example,
        /// "a]b" becomes "a\]b".
        /// </summary>
        private static string EscapeColumnName(string name)
        {
            return name.Replace("\\", "\\\\").Replace("]", "\\]");
        }

        /// <summary>
        /// Wildcard and bracket characters are wrapped in brackets so they match literally, and a
        /// single quote is doubled so it stays inside the string literal. For example, "50%"
        /// becomes "50[%]", and "[" becomes "[[]".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            var builder = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        builder.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        builder.Append("''");
                        break;
                    default:
                        builder.Append(ch);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Both filter combo boxes are wired to this handler.
        /// </summary>
        private void _columnFilter1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // re filter on column change
            _filterTimer.Start();
        }

        private void schedulaANewRecordingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // mark all selected rows to be imported for recording
            foreach (DataGridViewRow row in _vlinkMessagedDataGridView.SelectedRows)
            {
                // GetScheduledRows treats any non-empty string in the status cell as scheduled.
                row.Cells[0].Value = "Recording";
            }
        }

        private void reviewSubjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // mark all selected rows to be imported for review
            foreach (DataGridViewRow row in _vlinkMessagedDataGridView.SelectedRows)
            {
                row.Cells[0].Value = "Review";
            }
        }

        private void clearScheduleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _vlinkMessagedDataGridView.SelectedRows)
            {
                // An empty string takes the row out of the GetScheduledRows result.
                row.Cells[0].Value = string.Empty;
            }
        }

        /// <summary>
        /// Reads the grid, not the table, so a row counts only when it is present in the grid and
        /// its status cell holds a non-empty string. This includes rows marked from existing
        /// schedule entries by UpdateRowBackColor.
        /// </summary>
        public DataGridViewRow[] GetScheduledRows()
        {
            // fetch all the scheduled rows
            var rows = from DataGridViewRow row in _vlinkMessagedDataGridView.Rows
                       where (row.Cells[0].Value is string && !string.IsNullOrEmpty(row.Cells[0].Value as string))
                       select row;

            return rows.ToArray<DataGridViewRow>();
        }

        private void _vlinkMessagedDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // no study number column, no point in highlighting stuff
            if (string.IsNullOrEmpty(_studyNumberColumnName))
            {
                return;
            }

            // Every addition repaints all rows, not only the newly added ones.
            UpdateRowBackColor();
        }

        /// <summary>
        /// Each row is first reset to white, so a row that no longer has a schedule entry loses its
        /// old color. Any exception for a row, such as an unknown column name, is swallowed by the
        /// empty catch, and the loop moves on to the next row.
        /// </summary>
        private void UpdateRowBackColor()
        {
            for (int i = 0; i < _vlinkMessagedDataGridView.Rows.Count; i++)
            {
                try
                {
                    var row = _vlinkMessagedDataGridView.Rows[i];
                    row.DefaultCellStyle.BackColor = System.Drawing.Color.White;

                    var cell = row.Cells[_studyNumberColumnName];
                    if (cell == null)
                    {
                        continue;
                    }
                    // A DBNull value converts to an empty string and is skipped by the check
                    // below.
                    string studyNumber = cell.Value.ToString();
                    if (string.IsNullOrEmpty(studyNumber))
                    {
                        continue;
                    }

                    var entry = _schedules.FindEntry(studyNumber);
                    if (entry == null || string.IsNullOrEmpty(entry.StudyType))
                    {
                        continue;
                    }

                    // Copying the stored study type into the status cell makes an earlier schedule
                    // count as scheduled in GetScheduledRows.
                    row.Cells[0].Value = entry.StudyType;
                    // The match is case-insensitive, so "Recording" gets the green of the
                    // recording legend box. Any other non-empty type gets the blue of the review
                    // legend box.
                    if (string.Compare("recording", entry.StudyType, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 255, 220);
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(220, 220, 255);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
