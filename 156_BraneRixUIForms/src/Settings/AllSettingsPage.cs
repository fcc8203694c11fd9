/*
 * Shows the settings of one category in a grid and lets the user filter, edit, lock, unlock, reset
 * and remove them. Choosing a category loads its settings into _activeSettings, copies them into a
 * new DataTable bound to the grid, and reapplies the search filter. Each change is made on
 * _activeSettings first and sets _isDirty. SaveSettings writes pending changes whenever the grid
 * is rebuilt, another category is picked, or the host calls OnClosing. Typing in the search box
 * restarts a timer, so the row filter is applied only once typing pauses.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Forms.Settings
{
    public partial class AllSettingsPage : UserControl
    {
        #region Fields

        /// <summary>
        /// Used by SaveSettings to reach the application's settings after a save.
        /// AllSettingsPage_Load lists categories only when this is not null.
        /// </summary>
        private readonly IWorkspace _workspace;
        /// <summary>
        /// The table currently bound to the grid. SetFilter filters its DefaultView, and it stays
        /// null until the first category is shown.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// The settings of the category on screen. Every edit, lock, reset and remove goes through
        /// this object until SaveSettings persists it.
        /// </summary>
        private SettingsProperties _activeSettings;
        /// <summary>
        /// Set by each change to _activeSettings and cleared only by SaveSettings.
        /// </summary>
        private bool _isDirty;

        #endregion

        #region Constructors

        public AllSettingsPage(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            // Repaints the whole control on resize instead of only the newly exposed area.
            this.ResizeRedraw = true;
        }

        #endregion

        #region Event Handlers

        private void _categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateToSelectedCategory(_categoryComboBox.Text, true);
        }

        /// <summary>
        /// Rebuilds the grid for a category. With load false it keeps the in-memory
        /// _activeSettings, which is how reset, lock and remove redraw their own changes.
        /// </summary>
        private void UpdateToSelectedCategory(string category, bool load)
        {
            if (string.IsNullOrEmpty(category))
            {
                return;
            }

            // Saving must come before the Load below replaces _activeSettings, or unsaved changes
            // to the previous category would be lost. After a reset, lock or remove this saves
            // them at once, because those methods set _isDirty just before calling here.
            if (_isDirty && _activeSettings != null)
            {
                SaveSettings();
            }

            if (load || _activeSettings == null)
            {
                _activeSettings = SettingsPropertiesManager.Load(category, string.Empty);
            }

            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Key", typeof(string));
            // No type is given, so the column is typed object and holds values of any setting
            // type.
            table.Columns.Add("Value");
            table.Columns.Add("Locked", typeof(bool));
            table.Columns.Add("Default", typeof(bool));
            foreach (SettingsValue sv in _activeSettings)
            {
                // One row per setting. Default is computed here, so it is only refreshed when the
                // table is rebuilt.
                table.Rows.Add(sv.Name, sv.Key, sv.Value, sv.Locked, _activeSettings.IsDefaultValue(sv.Key));
            }

            // A new table is bound on every rebuild, so column settings below must be reapplied
            // each time.
            _allSettingsDataGridView.DataSource = table;
            _dataTable = table;

            _allSettingsDataGridView.Columns["Name"].ReadOnly = true;
            _allSettingsDataGridView.Columns["Name"].Width = 200;

            _allSettingsDataGridView.Columns["Key"].SortMode = DataGridViewColumnSortMode.Automatic;
            _allSettingsDataGridView.Columns["Key"].ReadOnly = true;
            _allSettingsDataGridView.Columns["Key"].Width = 200;

            _allSettingsDataGridView.Columns["Value"].Width = 400;

            // Locked can be toggled in the grid only in admin mode; CellContentClick then applies
            // the toggle.
            _allSettingsDataGridView.Columns["Locked"].ReadOnly = !Lorvitor.ComponentModel.Constants.Settings.AdminMode;

            _allSettingsDataGridView.Columns["Default"].ReadOnly = true;

            // Rows start sorted by key ascending after every rebuild; the header can still re-sort
            // because SortMode is Automatic.
            _allSettingsDataGridView.Sort(_allSettingsDataGridView.Columns["Key"], ListSortDirection.Ascending);

            // Keeps the current search text applied to the new table's view.
            SetFilter();
        }

        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer fire only once per pause in typing.
            this._searchTimer.Stop();

            SetFilter();
        }

        /// <summary>
        /// Does nothing until a category has been shown. Empty search text clears the filter, so
        /// all rows appear.
        /// </summary>
        private void SetFilter()
        {
            if (_dataTable == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(this._searchTextBox.Text))
            {
                // The text matches anywhere in Name, Key or Value, for example "log" keeps rows
                // whose key contains "log".
                _dataTable.DefaultView.RowFilter = string.Format("Name LIKE '%{0}%' OR Key LIKE '%{0}%' OR Value LIKE '%{0}%'", EscapeFilterValue(this._searchTextBox.Text));
            }
            else
            {
                _dataTable.DefaultView.RowFilter = string.Empty;
            }
        }

        /// <summary>
        /// Makes user text literal inside a LIKE pattern: "50%" becomes "50[%]" and "it's" becomes
        /// "it''s", so wildcard and quote characters neither match broadly nor end the string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        private void searchBox1_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the countdown (1000 ms in the designer), so the filter runs
            // one second after the last keystroke.
            this._searchTimer.Stop();
            this._searchTimer.Start();
        }

        private void AllSettingsPage_Load(object sender, EventArgs e)
        {
            // Lock and unlock buttons exist only for admin mode.
            _lockSettingButton.Visible = Lorvitor.ComponentModel.Constants.Settings.AdminMode;
            _unlockSettingsButton.Visible = Lorvitor.ComponentModel.Constants.Settings.AdminMode;

            if (_workspace != null)
            {
                foreach(string category in SettingsProperties.GetCategories())
                {
                    _categoryComboBox.Items.Add(category);
                }

                if (_categoryComboBox.Items.Count > 0)
                {
                    // Setting the index raises SelectedIndexChanged, which loads and shows the
                    // first category. With no categories the grid stays empty and _dataTable null.
                    _categoryComboBox.SelectedIndex = 0;
                }
            }

            _allSettingsDataGridView.Focus();
        }
        
        private void _allSettingsDataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Buttons work only with a selection; RowStateChanged also fires when row selection
            // changes.
            bool rows = (_allSettingsDataGridView.Rows.Count > 0 && _allSettingsDataGridView.SelectedRows.Count > 0);
            
            _resetToDefaultButton.Enabled = rows;
            _lockSettingButton.Enabled = rows;
            _unlockSettingsButton.Enabled = rows;
            _removeSettingButton.Enabled = rows;
        }

        private void _resetToDefaultButton_Click(object sender, EventArgs e)
        {
            ResetSelectedSettings();
        }

        /// <summary>
        /// Resets each selected row's setting to its default, then rebuilds the grid, which also
        /// saves.
        /// </summary>
        private void ResetSelectedSettings()
        {
            if (_activeSettings == null)
            {
                return;
            }

            if (_allSettingsDataGridView.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow currentRow in _allSettingsDataGridView.SelectedRows)
                {
                    string name = (currentRow.Cells["Name"].Value as string);
                    string key = (currentRow.Cells["Key"].Value as string);

                    // Rows with an empty name or key are skipped without error.
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(key))
                    {
                        // Name is set from the row before each keyed call, so each call sees the
                        // name of the row it belongs to.
                        _activeSettings.Name = name;
                        _activeSettings.ResetToDefault(key);
                    }
                }

                _isDirty = true;

                // load is false so the changed _activeSettings is shown instead of being reloaded.
                UpdateToSelectedCategory(_activeSettings.Category, false);
            }
        }

        private void SaveSettings()
        {
            if (_activeSettings == null)
            {
                return;
            }

            SettingsPropertiesManager.Save(_activeSettings);

            // Called after every save, once the manager has written the settings.
            _workspace.Application.Settings.RestoreSettings();

            _isDirty = false;
        }

        private void _lockSettingButton_Click(object sender, EventArgs e)
        {
            SetLock(true);
        }

        private void _unlockSettingsButton_Click(object sender, EventArgs e)
        {
            SetLock(false);
        }

        /// <summary>
        /// Applies one lock state to all selected rows, not just the clicked one, then rebuilds and
        /// saves.
        /// </summary>
        private void SetLock(bool locked)
        {
            if (_activeSettings == null)
            {
                return;
            }

            if (_allSettingsDataGridView.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow currentRow in _allSettingsDataGridView.SelectedRows)
                {
                    string name = (currentRow.Cells["Name"].Value as string);
                    string key = (currentRow.Cells["Key"].Value as string);

                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(key))
                    {
                        _activeSettings.Name = name;
                        _activeSettings.SetLock(key, locked);
                    }
                }

                _isDirty = true;

                UpdateToSelectedCategory(_activeSettings.Category, false);
            }
        }

        #endregion

        private void _allSettingsDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void _allSettingsDataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = _allSettingsDataGridView.Rows[e.RowIndex];

            DataGridViewCell cell = row.Cells[e.ColumnIndex];

            // Edits to columns other than Locked are cancelled; unlocked rows go through a dialog
            // instead. The cast needs Locked to hold a bool.
            if (cell.OwningColumn.Name != "Locked")
            {
                if (!(bool)row.Cells["Locked"].Value)
                {
                    ShowEditorForRow();
                }

                // Cancelling keeps the grid from ever editing these cells in place; a value
                // changes only through the dialog.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The host must call this to persist edits made through ShowEditorForRow, which marks the
        /// page dirty without saving.
        /// </summary>
        public void OnClosing()
        {
            if (_activeSettings != null)
            {
                if (_isDirty)
                {
                    SaveSettings();
                }
            }
        }

        private void _removeSettingButton_Click(object sender, EventArgs e)
        {
            RemoveSelectedSettings();
        }

        private void RemoveSelectedSettings()
        {
            if (_activeSettings == null)
            {
                return;
            }

            if (_allSettingsDataGridView.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow currentRow in _allSettingsDataGridView.SelectedRows)
                {
                    string name = (currentRow.Cells["Name"].Value as string);
                    string key = (currentRow.Cells["Key"].Value as string);

                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(key))
                    {
                        _activeSettings.Name = name;
                        _activeSettings.Remove(key);
                    }
                }

                _isDirty = true;

                UpdateToSelectedCategory(_activeSettings.Category, false);
            }
        }

        private void _editOptionsContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Edit needs exactly one row because ShowEditorForRow returns otherwise; remove and
            // reset work on any selection.
            bool hasSelection = _allSettingsDataGridView.SelectedRows.Count > 0;

            bool isSingleSelection = (_allSettingsDataGridView.SelectedRows.Count == 1);

            this.editToolStripMenuItem.Enabled = isSingleSelection;
            this.removeToolStripMenuItem.Enabled = hasSelection;
            this.resetToDefaultToolStripMenuItem.Enabled = hasSelection;
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowEditorForRow();
        }

        /// <summary>
        /// Edits the single selected row through a type-specific dialog. Cancelling the dialog
        /// leaves everything unchanged.
        /// </summary>
        private void ShowEditorForRow()
        {
            if (_allSettingsDataGridView.SelectedRows.Count != 1 || _activeSettings == null)
            {
                return;
            }

            var row = _allSettingsDataGridView.SelectedRows[0];

            string name = (row.Cells["Name"].Value as string);
            string key = (row.Cells["Key"].Value as string);

            _activeSettings.Name = name;

            // A key that _activeSettings does not return is skipped without showing a dialog.
            SettingsValue value = _activeSettings[key];
            if (value != null)
            {
                object userValue = GetUserInput(value);

                if (userValue != null)
                {
                    _activeSettings.SetValue(key, userValue);

                    // The cell is updated in place instead of rebuilding the grid, so the save
                    // waits for a category change, another rebuild or OnClosing.
                    row.Cells["Value"].Value = userValue;

                    _isDirty = true;
                }
            }
        }

        /// <summary>
        /// Returns the dialog's value, or null when the user does not confirm with OK, which
        /// callers treat as no change.
        /// </summary>
        private object GetUserInput(SettingsValue setting)
        {
            // Integer, Double and TimeSpan share the number dialog. Boolean has its own, and every
            // other type falls back to the text dialog.
            if (setting.Type == FieldType.Integer || setting.Type == FieldType.Double || setting.Type == FieldType.TimeSpan)
            {
                using (EditNumberDialog dialog = new EditNumberDialog(setting))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        return dialog.Value;
                    }
                }
            }
            else if (setting.Type == FieldType.Boolean)
            {
                using (EditBooleanDialog dialog = new EditBooleanDialog(setting))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        return dialog.Value;
                    }
                }
            }
            else
            {
                using (EditTextDialog dialog = new EditTextDialog(setting))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        return dialog.Value;
                    }
                }
            }

            return null;
        }

        private void resetToDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetSelectedSettings();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveSelectedSettings();
        }

        private void _allSettingsDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F in the grid moves focus to the search box.
            if (e.Control && e.KeyCode == Keys.F)
            {
                _searchTextBox.Focus();
            }
        }

        private void _allSettingsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is the header row, which has no cell to read.
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = _allSettingsDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            if (cell.ReadOnly == false && cell.OwningColumn.Name == "Locked")
            {
                // Commits the checkbox toggle first so cell.Value holds the new state and not the
                // old one.
                _allSettingsDataGridView.EndEdit();

                // The clicked row's new state is applied to every selected row, which is normally
                // the clicked row under full-row selection.
                SetLock((bool)cell.Value);
            }
        }
    }
}
