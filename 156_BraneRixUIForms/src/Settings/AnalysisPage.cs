/*
 * A settings page that manages two lists: filter preferences, kept through the application's
 * filter preference manager, and power bands, stored as XML under the "Powerbands" key of the
 * settings properties. InitializeSettings fills both list views when a workspace is present. The
 * add, edit and delete buttons open editor dialogs and update the list view; for filters they also
 * update the manager. OnApply saves and resets the manager, copies its preferences into the
 * application's FilterPresets, and serializes the power band list view back to XML. OnCancel only
 * resets the manager, because the power band list view itself is the working copy until OnApply
 * reads it through Descriptions.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    public partial class AnalysisPage : SettingsPage
    {
        /// <summary>
        /// May be null; InitializeSettings and OnApply then return without touching either list,
        /// and the filter manager is null too.
        /// </summary>
        private readonly IWorkspace _workspace;
        private readonly SettingsProperties _applicationSettingsProperties;
        private readonly IFilterPreferenceManager _filterPreferenceManager;

        public AnalysisPage(IWorkspace workspace, SettingsProperties applicationSettingsProperties)
        {
            InitializeComponent();

            _applicationSettingsProperties = applicationSettingsProperties;
            _workspace = workspace;

            // The null-conditional lets the page be built without a workspace; OnCancel's ?. call
            // then skips the reset.
            _filterPreferenceManager = _workspace?.Application.FilterPreferenceManager;
        }

        public override string Heading
        {
            get
            {
                return Strings.Analysis;
            }
        }

        public override Image Image
        {
            get
            {
                return Images.Cog_32;
            }
        }

        protected override System.Threading.Tasks.Task InitializeSettings()
        {
            if (_workspace != null)
            {
                // The properties object is named "ApplicationSettings" before the "Powerbands"
                // value is read, and OnApply sets the same name before writing it.
                _applicationSettingsProperties.Name = "ApplicationSettings";

                PopulateFilterPreferences();
                PopulatePowerbands();
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        public override void OnCancel()
        {
            // Power band edits live only in the list view until OnApply writes them, so the filter
            // manager is the only state reset here.
            _filterPreferenceManager?.Reset();
        }

        public override System.Threading.Tasks.Task OnApply()
        {
            if (_workspace == null)
            {
                return System.Threading.Tasks.Task.CompletedTask;
            }

            _applicationSettingsProperties.Name = "ApplicationSettings";

            // Save, then Reset, then AllPreferences is read for FilterPresets, so the presets
            // reflect the manager's state after both calls.
            _filterPreferenceManager.Save();
            _filterPreferenceManager.Reset();

            _workspace.Application.Settings.FilterPresets = _filterPreferenceManager.AllPreferences.ToArray();
            // Descriptions is rebuilt from the list view rows in display order, so the stored XML
            // is replaced wholesale: removed bands drop out and edited ones overwrite their old
            // values.
            _applicationSettingsProperties.SetValue("Powerbands", PowerbandDescription.ToXml(Descriptions));

            return System.Threading.Tasks.Task.CompletedTask;
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        private List<FilterPreference> GetFilterPreferences()
        {
            // Gives the editor dialogs the current preference list alongside the one being added
            // or edited.
            return _filterPreferenceManager.AllPreferences;
        }

        private void PopulateFilterPreferences()
        {
            // BeginUpdate and EndUpdate suppress repainting while the list is cleared and refilled
            // one item at a time.
            _filterPreferencesListView.BeginUpdate();
            _filterPreferencesListView.Items.Clear();

            foreach (FilterPreference preference in _filterPreferenceManager.AllPreferences)
            {
                AddListViewItem(preference);
            }

            _filterPreferencesListView.EndUpdate();
        }

        /// <summary>
        /// Adds a row of name, low and high frequency, with the preference in Tag; a null
        /// preference is ignored, so a dialog that returns null adds nothing.
        /// </summary>
        private void AddListViewItem(FilterPreference preference)
        {
            if (preference == null)
            {
                return;
            }

            ListViewItem item = new ListViewItem
            {
                Text = preference.Name
            };

            // A NaN frequency shows as the NA string; otherwise the number is followed by a space
            // and the Hz string, e.g. 0.5 becomes "0.5" plus " " plus Strings.Hz.
            item.SubItems.Add(double.IsNaN(preference.LowFrequency) ? Strings.NA : preference.LowFrequency + " " + Strings.Hz);
            item.SubItems.Add(double.IsNaN(preference.HighFrequency) ? Strings.NA : preference.HighFrequency + " " + Strings.Hz);

            item.Tag = preference;

            foreach (ListViewItem listItem in _filterPreferencesListView.Items)
            {
                FilterPreference existingPreference = listItem.Tag as FilterPreference;
                // Names are compared after trimming, with current-culture rules ignoring case, so
                // adding " Alpha" first removes an existing "alpha" row.
                if (existingPreference != null && string.Equals(existingPreference.Name.Trim(), item.Text.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    _filterPreferencesListView.Items.Remove(listItem);
                }
            }

            // The designer sets ascending sorting on this list view, so the new row lands in name
            // order rather than at the end.
            _filterPreferencesListView.Items.Add(item);
        }

        private void DeleteSelectedItem()
        {
            // Only the first selected row is handled; MultiSelect is off in the designer.
            if (_filterPreferencesListView.SelectedItems.Count > 0)
            {
                FilterPreference preference = _filterPreferencesListView.SelectedItems[0].Tag as FilterPreference;
                if (preference != null)
                {
                    // The row is removed even when its Tag is not a FilterPreference; in that case
                    // the manager is left unchanged.
                    _filterPreferenceManager.Remove(preference);
                }

                _filterPreferencesListView.SelectedItems[0].Remove();
            }
        }

        private void _filterPreferencesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enable = _filterPreferencesListView.SelectedItems.Count > 0;

            if (enable)
            {
                FilterPreference preference = _filterPreferencesListView.SelectedItems[0].Tag as FilterPreference;
                // Global preferences can be neither edited nor deleted here, so selecting one
                // keeps both buttons disabled.
                if (preference != null && preference.IsGlobal)
                {
                    enable = false;
                }
            }

            _deleteButton.Enabled = enable;
            _editButton.Enabled = enable;
        }

        [SuppressMessage("Microsoft.Security", "CA2000:Dispose objects before losing scope")]
        private void _addButton_Click(object sender, EventArgs e)
        {
            // Passing null as the preference opens the dialog for a new entry; the current list
            // goes with it.
            using (FilterPreferenceEditorDialog dialog = new FilterPreferenceEditorDialog(null, GetFilterPreferences()))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FilterPreference preference = dialog.GetPreference();
                    // AddListViewItem first drops any row with the same name, then the new
                    // preference is handed to the manager with Add.
                    AddListViewItem(preference);

                    _filterPreferenceManager.Add(preference);
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2000:Dispose objects before losing scope")]
        private void _editButton_Click(object sender, EventArgs e)
        {
            if (_filterPreferencesListView.SelectedItems.Count <= 0)
            {
                return;
            }

            FilterPreference pref = _filterPreferencesListView.SelectedItems[0].Tag as FilterPreference;
            if (pref == null)
            {
                return;
            }

            using (FilterPreferenceEditorDialog dialog = new FilterPreferenceEditorDialog(pref, GetFilterPreferences()))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (dialog.GetPreference() != null)
                {
                    // The old row is removed before the new one is added, so a renamed preference
                    // leaves no stale row; the manager receives both the original object and the
                    // new one through Edit.
                    _filterPreferencesListView.SelectedItems[0].Remove();

                    FilterPreference preference = dialog.GetPreference();
                    AddListViewItem(preference);

                    _filterPreferenceManager.Edit(pref, preference);
                }
            }
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            DeleteSelectedItem();
        }

        private void PopulatePowerbands()
        {
            PowerbandDescription[] descriptions;

            // A missing value yields the empty default, which selects the Delta, Theta, Alpha and
            // Beta set below; any stored text is parsed as XML instead.
            string xml = _applicationSettingsProperties.GetStringValue("Powerbands", string.Empty);

            if (xml == String.Empty)
            {
                descriptions = new PowerbandDescription[]
                    {
                        PowerbandDescription.Delta,
                        PowerbandDescription.Theta,
                        PowerbandDescription.Alpha,
                        PowerbandDescription.Beta
                    };
            }
            else
            {
                descriptions = PowerbandDescription.FromXml(xml);
            }

            // If parsing yields no bands, StandardBands is used instead.
            if (descriptions.Length == 0)
            {
                descriptions = PowerbandDescription.StandardBands;
            }

            // AddBand appends, and the list is not cleared first.
            foreach (PowerbandDescription desciption in descriptions)
            {
                AddBand(desciption);
            }
        }

        /// <summary>
        /// Reads the bands back from each row's Tag in display order; a row whose Tag is not a
        /// PowerbandDescription contributes a null entry.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2000:Dispose objects before losing scope")]
        private PowerbandDescription[] Descriptions
        {
            get
            {
                List<PowerbandDescription> descriptions = new List<PowerbandDescription>();

                foreach (object obj in _powerbands.Items)
                {
                    PowerbandDescription description = ((ListViewItem)obj).Tag as PowerbandDescription;

                    descriptions.Add(description);
                }

                return descriptions.ToArray();
            }
        }

        /// <summary>
        /// The row's Name is set to the band name, so rows can be found by key. Column one shows
        /// the frequency range. Column two is left empty because DrawSubItem paints a colour swatch
        /// there. The item is returned so callers can adjust it.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2000:Dispose objects before losing scope")]
        private ListViewItem AddBand(PowerbandDescription description)
        {
            ListViewItem item = _powerbands.Items.Add(description.Name);
            item.Tag = description;
            item.Name = description.Name;

            item.SubItems.Add(GetFrequencyString(description));
            item.SubItems.Add(string.Empty);

            return item;
        }

        private void _powerbands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one band is selected.
            bool enabled = _powerbands.SelectedItems.Count > 0;

            _removeBandButton.Enabled = enabled;
            _editBandButton.Enabled = enabled;
        }

        private void _powerbands_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // OwnerDraw is on for this list view, so headers must be told to draw the default way
            // or they would stay blank.
            e.DrawDefault = true;
        }

        private void _powerbands_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Column 2 is the colour column and gets a custom swatch; every other cell uses
            // default drawing.
            if (e.ColumnIndex == 2)
            {
                // A custom-painted cell gets no default selection look, so selected rows are
                // filled with the highlight colour here.
                if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
                {
                    using (Brush brush = new SolidBrush(SystemColors.Highlight))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }
                else
                {
                    e.DrawBackground();
                }

                PowerbandDescription description = e.Item.Tag as PowerbandDescription;
                if (description == null)
                {
                    return;
                }

                // The swatch is a square 4 pixels shorter than the cell, centred horizontally with
                // a 2-pixel top margin; e.g. a 17×80 cell gives validHeight 13 and padding
                // (80−13)/2 = 33, so a 13×13 square at X+33, Y+2.
                int validHeight = (e.Bounds.Height - 4);
                int padding = (e.Bounds.Width - validHeight) / 2;
                Rectangle rectangle = new Rectangle(e.Bounds.X + padding, e.Bounds.Y + 2, validHeight, validHeight);

                using (SolidBrush brush = new SolidBrush(description.ForeColor))
                {
                    e.Graphics.FillRectangle(brush, rectangle);
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void _addBandButton_Click(object sender, EventArgs e)
        {
            // A blank description is passed as the starting value, along with the existing bands
            // from Descriptions.
            PowerbandDescription description = new PowerbandDescription();
            using (PowerBandSettings settings = new PowerBandSettings(Descriptions, false))
            {
                settings.Description = description;
                if (settings.ShowDialog(this) == DialogResult.OK)
                {
                    // This list view has no sorting, so the new band is appended after the
                    // existing rows.
                    AddBand(settings.Description).Checked = true;
                }
            }
        }

        private void _editBandButton_Click(object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count <= 0)
            {
                return;
            }

            PowerbandDescription powerband = _powerbands.SelectedItems[0].Tag as PowerbandDescription;

            if (powerband == null)
            {
                return;
            }

            using (PowerBandSettings settings = new PowerBandSettings(Descriptions, false))
            {
                // After OK, the row's text, range column and Tag are refreshed from the dialog's
                // Description, so Descriptions and the swatch both use the edited band.
                settings.Description = powerband;
                if (settings.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                ListViewItem item = _powerbands.SelectedItems[0];
                item.Text = settings.Description.Name;
                item.SubItems[1].Text = GetFrequencyString(settings.Description);
                item.Tag = settings.Description;
            }
        }

        private static string GetFrequencyString(PowerbandDescription powerbandDescription)
        {
            // The g6 format keeps at most six significant digits, e.g. bounds 0.5 and 4 give
            // "0.5-4 Hz", and 12.3456789 shows as 12.3457.
            return $"{powerbandDescription.LowerBounds:g6}-{powerbandDescription.UpperBounds:g6} Hz";
        }

        private void _removeBandButton_Click(object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count > 0)
            {
                // This removes the band only from the list view; the stored XML changes only when
                // OnApply runs.
                _powerbands.SelectedItems[0].Remove();
            }
        }

        private void _restoreDefaultsButton_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the user answers Yes.
            if (MessageBoxEx.Show(this, Strings.RestorePowerBands, Strings.RestorePowerBandsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            PowerbandDescription[] descriptions = PowerbandDescription.StandardBands;
            // An empty standard set leaves the current list untouched instead of clearing it.
            if (descriptions.Length == 0)
            {
                return;
            }

            _powerbands.Items.Clear();

            foreach (PowerbandDescription description in descriptions)
            {
                AddBand(description);
            }
        }
    }
}
