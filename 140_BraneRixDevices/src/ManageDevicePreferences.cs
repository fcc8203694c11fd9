/*
 * A dialog for managing the saved device presets, shown in a list view grouped by device, with
 * add, edit, remove and a debounced text filter. The constructor copies every shared preset into
 * _devicePreferences, and all list operations work on that working list and the item Tags that
 * point into it. Closing with OK replaces the shared collection with the working list and saves
 * both the presets and the device registry. Closing any other way leaves the shared collection as
 * it was. Search typing restarts a timer whose tick clears the list view and repopulates it
 * through the same filter used for additions.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.ComponentModel.UI;

using log4net;
using BraneRix.UI.Forms;

#endregion

namespace BraneRix.Devices
{
    public partial class ManageDevicePreferences : Form
    {
        private IWorkspace _workspace = null;
        /// <summary>
        /// The working set the dialog edits. Each list view item's Tag refers to one of these
        /// objects.
        /// </summary>
        private List<DevicePreference> _devicePreferences = new List<DevicePreference>();

        public ManageDevicePreferences(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            foreach (DevicePreference devicePreference in _workspace.Application.DeviceManager.DevicePreferences.Items)
            {
                // Each preset is copied, so edits made in place reach the shared collection only on OK.
                DevicePreference copy = devicePreference.Clone();
                copy.Description = devicePreference.Description;
                copy.DisplayTemplateID = devicePreference.DisplayTemplateID;
                _devicePreferences.Add(copy);
            }

            // At this point the list is still empty, so this disables edit and remove until Load
            // selects an item.
            UpdateButtons();
        }

        /// <summary>
        /// Only an OK result commits. The shared preset collection is cleared and refilled from the
        /// working list, then presets are saved to local data and the device registry to global
        /// data.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                _workspace.Application.DeviceManager.DevicePreferences.Clear();
                foreach (DevicePreference devicePreference in _devicePreferences)
                {
                    _workspace.Application.DeviceManager.DevicePreferences.Add(devicePreference);
                }

                _workspace.Application.DeviceManager.DevicePreferences.Save(_workspace.Application.LocalData);
                _workspace.Application.DeviceManager.Devices.Save(_workspace.Application.GlobalData);
            }
        }

        private void ManageRecordingTemplates_Load(object sender, EventArgs e)
        {
            PopulatePreferences();
            UpdateButtons();
        }

        /// <summary>
        /// Selecting the first item raises SelectedIndexChanged, which re-enables edit and remove
        /// through UpdateButtons.
        /// </summary>
        private void PopulatePreferences()
        {
            foreach (DevicePreference preference in _devicePreferences)
            {
                this.AddToListView(preference);
            }

            if (_recordingTemplatesListView.Items.Count > 0)
                _recordingTemplatesListView.Items[0].Selected = true;
        }

        /// <summary>
        /// Skips a preset when a search term is present and neither its name nor its description
        /// contains the term, compared in lowercase. For example, "Cam" matches the name "Main
        /// camera". The preset is also skipped when its device has no group.
        /// </summary>
        private void AddToListView(DevicePreference preference)
        {
            if (preference == null) return;

            string searchString = ((Control)searchBox1).Text.ToLower();

            if (!string.IsNullOrEmpty(searchString))
            {
                if (!preference.Name.ToLower().Contains(searchString) && !preference.Description.ToLower().Contains(searchString))
                    return;
            }

            ListViewGroup group = this.FindOrCreateGroup(preference);
            if (group != null)
            {
                ListViewItem item = _recordingTemplatesListView.Items.Add(preference.Name);
                item.SubItems.Add(preference.Description);
                item.Group = this.FindOrCreateGroup(preference);
                // The Tag is how the edit and remove handlers get back to the preset object behind
                // a row.
                item.Tag = preference;
            }
        }

        /// <summary>
        /// Groups are keyed by device ID and serial, for example "cam;42". An existing group is
        /// reused, including after a search refill, because only the items are cleared. A new group
        /// is titled with the device entry's label plus the serial in parentheses when the serial
        /// is non-empty, for example "Front (42)". Returns null when the device has no registry
        /// entry, which keeps the preset out of the list.
        /// </summary>
        private ListViewGroup FindOrCreateGroup(DevicePreference preference)
        {
            string key = preference.DeviceID + ";" + preference.DeviceSerial;
            ListViewGroup group = _recordingTemplatesListView.Groups[key];
            if (group == null)
            {
                IPlugin plugin = _workspace.Application.Plugins.Find(preference.DeviceID);
                IDeviceEntry deviceEntry = _workspace.Application.DeviceManager.Devices.FindEntry(preference.DeviceSerial, preference.DeviceID);
                string groupName = deviceEntry != null ? deviceEntry.Label : plugin != null ? plugin.Name : preference.DeviceID;
                if (deviceEntry == null) return null; // Not Found
                if (!string.IsNullOrEmpty(deviceEntry.Serial))
                    groupName += " (" + deviceEntry.Serial + ")";

                group = _recordingTemplatesListView.Groups.Add(key, groupName);
            }

            return group;
        }
        
        /// <summary>
        /// Adding takes two dialogs: first choosing a preset, then editing it. The preset joins the
        /// working list only if both dialogs return OK, so cancelling the second one discards it.
        /// </summary>
        private void OnAddLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_workspace != null)
            {
                using (AddDevicePreferenceDialog addDlg = new AddDevicePreferenceDialog(_workspace.Application))
                {
                    if (addDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (addDlg.Preference == null)
                            return;

                        DevicePreference devicePreference = addDlg.Preference;
                        using (ManageDevicePreference editPreferenceDlg = new ManageDevicePreference(_workspace, devicePreference))
                        {
                            if (editPreferenceDlg.ShowDialog(this) == DialogResult.OK)
                            {
                                _devicePreferences.Add(devicePreference);
                                this.AddToListView(devicePreference);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The editor works on the selected preset object itself. On OK its row is removed and
        /// rebuilt, so changes to its name, description or device are shown, and the preset moves
        /// to the end of both the working list and the list view.
        /// </summary>
        private void OnEditLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_recordingTemplatesListView.SelectedItems.Count > 0)
            {
                DevicePreference source = _recordingTemplatesListView.SelectedItems[0].Tag as DevicePreference;
                if (source != null)
                {
                    using (ManageDevicePreference editPreference = new ManageDevicePreference(_workspace, source))
                    {
                        if (editPreference.ShowDialog(this) == DialogResult.OK)
                        {
                            _devicePreferences.Remove(source);
                            _recordingTemplatesListView.SelectedItems[0].Remove();

                            _devicePreferences.Add(source);
                            this.AddToListView(source);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the preset from the working list and the view only. The shared collection
        /// changes only when the dialog closes with OK.
        /// </summary>
        private void OnRemoveLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_recordingTemplatesListView.SelectedItems.Count > 0)
            {
                DevicePreference remove = _recordingTemplatesListView.SelectedItems[0].Tag as DevicePreference;
                if (remove != null)
                {
                    _devicePreferences.Remove(remove);

                    _recordingTemplatesListView.SelectedItems[0].Remove();
                }
            }
        }

        private void UpdateButtons()
        {
            if (_recordingTemplatesListView.SelectedItems.Count > 0)
            {
                _editLink.Enabled = true;
                _removeLink.Enabled = true;
            }
            else
            {
                _editLink.Enabled = false;
                _removeLink.Enabled = false;
            }
        }

        private void ManageDevicePreferences_Paint(object sender, PaintEventArgs e)
        {
            // Draws light gray separator lines just above the command panel and just above the
            // list view.
            e.Graphics.DrawLine(Pens.LightGray, 0, _commandPanel.Top - 1, this.Width, _commandPanel.Top - 1);
            e.Graphics.DrawLine(Pens.LightGray, 0, _recordingTemplatesListView.Top - 2, this.Width, _recordingTemplatesListView.Top - 2);
        }

        private void OnListViewSelectedIndexChange(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Every keystroke restarts the 500 ms timer, so filtering runs once typing pauses.
        /// </summary>
        private void SearchBoxTextChanged(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            _searchTimer.Start();
        }

        private void OnSearchTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first so that one pause triggers exactly one refill.
            _searchTimer.Stop();
            _recordingTemplatesListView.Items.Clear();
            this.PopulatePreferences();
        }
    }
}
