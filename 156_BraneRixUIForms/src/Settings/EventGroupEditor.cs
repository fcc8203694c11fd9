/*
 * Lists event groups with their display labels and the labels of the event types they contain,
 * sorted by group key. Add and Edit open an EventGroupDialog; only when the user confirms with OK
 * are the dialog's properties merged back through ApplyCache and the list rebuilt. The three
 * properties objects act as cursors: setting Name selects a record before its values are read, so
 * each lookup changes the Name state they share. The delete button's caption depends on whether
 * the selected group has default values.
 */
namespace BraneRix.UI.Forms.Settings
{
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;
    using BraneRix.UI.Forms.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class EventGroupEditor : BaseListViewSettingsPage
    {
        readonly SettingsProperties _eventTypeProperties;
        readonly SettingsProperties _eventClassProperties;
        readonly SettingsProperties _eventGroupProperties;
        System.ComponentModel.IContainer components;
  
        public EventGroupEditor(
            SettingsProperties eventTypeProperties,
            SettingsProperties eventClassProperties,
            SettingsProperties eventGroupProperties)
        {
            InitializeComponent();
            _eventTypeProperties = eventTypeProperties;
            _eventClassProperties = eventClassProperties;
            _eventGroupProperties = eventGroupProperties;

            AddColumn(Strings.Group, 200);
            AddColumn(Strings.Events, 200);
            EnableButtons(
                addText: Strings.Add___,
                editText: Strings.Edit___,
                deleteText: Strings.Remove);
        }

        public override string Heading => Strings.EventGroups;

        public override Image Image => Images.Histogram_Vertical_32;

        protected override IEnumerable<ListViewItem> GetListItems()
        {
            var items = new List<ListViewItem>();

            string[] listNames = _eventGroupProperties.GetNames();
            // Sorting is by key, not by label, so the order on screen can differ from alphabetical
            // label order.
            Array.Sort(listNames);
            foreach (string groupName in listNames)
            {
                ListViewItem item = CreateItem(groupName);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        private ListViewItem CreateItem(string groupName)
        {
            // A key already shown in the list is skipped, so it never gets two rows.
            if (FindItemByTag(groupName) != null)
                return null;

            // Name has to be set before the reads below so that they apply to this group.
            _eventGroupProperties.Name = groupName;
            string label = _eventGroupProperties.GetStringValueOrDefault("Label", groupName);
            string eventTypes = _eventGroupProperties.GetStringValue("Types", string.Empty);
            return new ListViewItem(label)
            {
                SubItems = { GetEventTypes(eventTypes) },
                Tag = groupName
            };
        }

        private string GetEventTypes(string eventTypes)
        {
            // Empty segments are dropped, so "A;;B" gives two types and an empty string gives an
            // empty result.
            string[] types = eventTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            foreach (var typeName in types)
            {
                _eventTypeProperties.Name = typeName;
                // Example: with "Start;Stop", where Start has the label "Started" and Stop falls
                // back to its name, the result is "Started, Stop".
                string label = _eventTypeProperties.GetStringValueOrDefault("Label", typeName);
                builder.Append(label);
                builder.Append(", ");
            }
            // TrimEnd removes every trailing comma and space, including any at the end of the last
            // label.
            return builder.ToString().TrimEnd(',', ' ');
        }


        protected override void UpdateControls()
        {
            bool hasSelectedItems = SelectedItems.Count > 0;
            EditBtn.Enabled = hasSelectedItems;
            DeleteBtn.Enabled = hasSelectedItems;
            // The caption is refreshed only while the button is enabled, so it reflects the
            // current selection.
            if (DeleteBtn.Enabled)
            {
                UpdateRemoveOptionText();
            }
        }
        
        void UpdateRemoveOptionText()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }
            
            string groupName = SelectedItems[0].Tag as string;
            if (string.IsNullOrEmpty(groupName))
            {
                return;
            }
            
            // Groups that have default values are offered a reset caption; all others get a remove
            // caption.
            if (_eventGroupProperties.NameHasDefaultValues(groupName))
            {
                DeleteBtn.Text = Strings.ResetToDefault;
            }
            else
            {
                DeleteBtn.Text = Strings.RemoveGroup;
            }
        }

        protected override void OnDelete()
        {
            // This reads SelectedItems[0] without checking the count. UpdateControls enables the
            // delete button only when there is a selection.
            string groupName = SelectedItems[0].Tag as string;
            if (string.IsNullOrEmpty(groupName))
            {
                return;
            }

            _eventGroupProperties.RemoveName(groupName);
            PopulateListView();
        }

        protected override void OnAdd()
        {
            // Adding starts from a fresh EventGroup set for the current user with an empty group
            // name. The existing group names go to the dialog.
            var eventGroupProperties = new SettingsProperties("EventGroup", Lorvitor.ComponentModel.Constants.Settings.UserName);
            using (var dialog = new EventGroupDialog(string.Empty, eventGroupProperties, _eventClassProperties, _eventTypeProperties, _eventGroupProperties.GetNames()))
            {
                // Cancelling leaves the stored groups and the list untouched.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                _eventGroupProperties.ApplyCache(dialog.Properties);
                PopulateListView();
            }
        }

        protected override void OnEdit()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }

            string groupName = SelectedItems[0].Tag as string;

            if (string.IsNullOrEmpty(groupName))
            {
                return;
            }

            _eventGroupProperties.Name = groupName;
            // The cache is taken after Name selects the group. The dialog edits the cache, and the
            // changes reach the stored groups only through ApplyCache after OK.
            SettingsProperties cachedProperties = _eventGroupProperties.GetCache();
            using (var dialog = new EventGroupDialog(groupName, cachedProperties, _eventClassProperties, _eventTypeProperties, _eventGroupProperties.GetNames()))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                _eventGroupProperties.ApplyCache(dialog.Properties);
                PopulateListView();
            }
        }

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EventGroupEditor));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "EventGroupEditor";
            this.ResumeLayout(false);
        }
    }
}
