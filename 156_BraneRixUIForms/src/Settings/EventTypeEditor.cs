/*
 * Shows event types in a list view grouped by event class, and edits them through dialogs. Groups
 * come from the sorted class names. Each group collects the type names, apart from period types,
 * whose parsed marker name matches the group's name. Add and Edit open EventTypeDialog, then merge
 * its properties into the shared type set. Delete removes a name, and an extra button edits the
 * class set through a category dialog. All reads go through the sets' Name selector, so each
 * lookup sets Name before reading values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

using BraneRix.UI.Forms.Dialogs;

using CommonImages = Lorvitor.CommonImages.Images;

namespace BraneRix.UI.Forms.Settings
{
    using CommonStrings = Lorvitor.CommonStrings.Strings;
    public partial class EventTypeEditor : BaseListViewSettingsPage
    {
        /// <summary>
        /// Used for the signal groups shown in the single-click column and passed on to
        /// EventTypeDialog.
        /// </summary>
        readonly IApplication _application;
        readonly SettingsProperties _eventTypeProperties, _eventClassProperties;

        public EventTypeEditor(IApplication application, SettingsProperties eventTypeProperties, SettingsProperties eventClassProperties)
        {
            InitializeComponent();

            _application = application;
            _eventTypeProperties = eventTypeProperties;
            _eventClassProperties = eventClassProperties;

            AddColumn(CommonStrings.Event, 200);
            AddColumn(CommonStrings.Type, 200);
            AddColumn(CommonStrings.Default_Duration, 120);
            AddColumn(CommonStrings.Shortcut_Key, 120);
            AddColumn(CommonStrings.SingleClickLocation, 200);

            EnableButtons(CommonStrings.Add___, CommonStrings.Edit___, CommonStrings.Remove);
            AddButton(CommonStrings.Add_Categories, OnEditEventCategories);
        }

        public override string Heading
        {
            get { return CommonStrings.EventTypes; }
        }

        public override Image Image
        {
            get { return CommonImages.Gantt_Chart_32; }
        }

        protected override IEnumerable<ListViewGroup> GetGroups()
        {
            var groups = new List<ListViewGroup>();
            var groupNames = _eventClassProperties.GetNames();
            // Sorting uses the default string comparer, so groups appear in culture order.
            Array.Sort(groupNames);

            foreach (var groupName in groupNames)
            {
                var group = CreateGroup(groupName);

                if (group != null)
                    groups.Add(group);
            }

            return groups;
        }

        protected override IEnumerable<ListViewItem> GetListItemsByGroup(ListViewGroup group)
        {
            var items = new List<ListViewItem>();
            // Lowercasing both sides makes the period-prefix test case-insensitive, so names
            // starting with Types.Period followed by "-" never get a row.
            var periodPrefixLower = $"{Types.Period}-".ToLower();
            var propertyNames = _eventTypeProperties.GetNames().Where(name => !name.ToLower().StartsWith(periodPrefixLower)).ToArray();
            Array.Sort(propertyNames);

            foreach (var propertyName in propertyNames)
            {
                // A type belongs to a group when its parsed marker name equals the group name,
                // ignoring case; every group rescans the whole list of type names.
                if (String.Compare(MarkerType.Parse(propertyName).Name.ToString(), group.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    var item = CreateItem(propertyName, group);

                    if (item != null)
                        items.Add(item);
                }
            }

            return items;
        }

        ListViewItem CreateItem(string typeName, ListViewGroup group)
        {
            // Returning null when a row already carries this tag keeps each type to one row.
            if (FindItemByTag(typeName) != null) 
                return null;

            _eventTypeProperties.Name = typeName;

            var label = _eventTypeProperties.GetStringValueOrDefault("Label", typeName);
            // With no stored value the duration is 10 s, which is 100,000,000 ticks; a stored
            // 50,000,000 shows as "5 s".
            var duration = TimeSpan.FromTicks(_eventTypeProperties.GetLongValue("DefaultDuration", TimeSpan.FromSeconds(10).Ticks));
            // The default of 0 maps to Keys.None.
            var keyCode = (Keys)(int)_eventTypeProperties.GetLongValue("ShortcutKey", 0L);
            var signalGroup = GetSingleClickSignalGroupLabel(_eventTypeProperties, _application.SignalTypes.Groups);

            // Sub-items follow the column order: the item text is the Event column, then type
            // name, duration, shortcut and single-click location, which are indices 1 to 4.
            return new ListViewItem(label)
            {
                SubItems = { typeName, $"{duration.TotalSeconds} s", AppUtilities.ParseKeyData(keyCode), signalGroup },
                Group = group,
                Tag = typeName
            };
        }

        ListViewGroup CreateGroup(string className)
        {
            // An existing group with this tag is reused instead of being built again.
            var group = FindGroupByTag(className);

            if (group != null) 
                return group;

            _eventClassProperties.Name = className;

            var isScoring = _eventClassProperties.GetBoolValue("IsScoring", false);
            var label = _eventClassProperties.GetStringValueOrDefault("Label", className);

            if (isScoring)
                label = String.Format(CommonStrings.ScoringEvents, label);

            // The class name is both the group key, which becomes group.Name for matching types,
            // and its tag.
            group = new ListViewGroup(className, label) { Tag = className };

            return group;
        }

        protected override void UpdateControls()
        {
            var enabled = SelectedItems.Count > 0;

            EditBtn.Enabled = enabled;
            DeleteBtn.Enabled = enabled;

            // The delete button's caption is refreshed only while something is selected.
            if (DeleteBtn.Enabled)
                UpdateRemoveOptionText();
        }

        void UpdateRemoveOptionText()
        {
            if (SelectedItems.Count == 0)
                return;

            var typeName = SelectedItems[0].Tag as string;

            if (String.IsNullOrEmpty(typeName))
                return;

            // Names that have default values get a reset caption; all others get Remove.
            DeleteBtn.Text = _eventTypeProperties.NameHasDefaultValues(typeName) ? CommonStrings.ResetToDefault : CommonStrings.Remove;
        }

        private void OnEditEventCategories()
        {
            // The dialog edits a clone, so a cancelled dialog leaves the shared class set
            // untouched.
            using (var dialog = new EditEventCategoriesDialog(_eventClassProperties.Clone(), _eventTypeProperties.GetNames()))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // On OK the class set is cleared before the dialog's values are merged, so classes
                // removed in the dialog are really gone, and the list is rebuilt to show the new
                // groups.
                _eventClassProperties.ClearValues();
                _eventClassProperties.ApplyCache(dialog.Properties);

                PopulateListView();
            }
        }

        protected override void OnDelete()
        {
            // Delete is enabled only when something is selected, so index 0 exists here.
            var typeName = SelectedItems[0].Tag as string;

            if (String.IsNullOrEmpty(typeName))
                return;

            _eventTypeProperties.RemoveName(typeName);

            PopulateListView();
        }

        protected override void OnAdd()
        {
            var eventType = String.Empty;

            // The first dialog picks a new type name, given the existing names; an empty result
            // means nothing was chosen.
            using (var dialog = new AddEventTypeDialog(_eventTypeProperties.GetNames(), _eventClassProperties))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    eventType = dialog.EventType;
            }

            if (String.IsNullOrEmpty(eventType))
                return;

            _eventTypeProperties.Name = eventType;

            // The parsed classification and name are passed to the detail dialog as separate
            // strings.
            var parsedMarkerType = MarkerType.Parse(eventType);

            using (var dialog = new EventTypeDialog(_application, _eventTypeProperties, _eventClassProperties, eventType, parsedMarkerType.Classification.ToString(), String.Empty, parsedMarkerType.Name.ToString(), false))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                _eventTypeProperties.ApplyCache(dialog.Properties);
                // The whole list is rebuilt so the new type lands in its group.
                PopulateListView();
            }
        }

        protected override void OnEdit()
        {
            if (SelectedItems.Count == 0)
                return;

            var typeName = SelectedItems[0].Tag as string;

            if (String.IsNullOrEmpty(typeName))
                return;

            _eventTypeProperties.Name = typeName;

            var parsedMarkerType = MarkerType.Parse(typeName);

            using (var dialog = new EventTypeDialog(_application, _eventTypeProperties, _eventClassProperties, typeName, parsedMarkerType.Classification.ToString(), String.Empty, parsedMarkerType.Name.ToString(), false))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                _eventTypeProperties.ApplyCache(dialog.Properties);
                // An edit keeps the type name, so the row is updated in place instead of
                // rebuilding the list.
                UpdateSelectedItem(dialog.Properties);
            }
        }

        /// <summary>
        /// Reads from the dialog's properties rather than the shared set and uses the same defaults
        /// as CreateItem; sub-item 1, the type name, is left as it is.
        /// </summary>
        void UpdateSelectedItem(SettingsProperties settingsProperties)
        {
            var item = SelectedItems[0];
            var typeName = item.Tag as string;
            var label = settingsProperties.GetStringValueOrDefault("Label", typeName);
            var duration = TimeSpan.FromTicks(settingsProperties.GetLongValue("DefaultDuration", TimeSpan.FromSeconds(10).Ticks));
            var keyCode = (Keys)(int)settingsProperties.GetLongValue("ShortcutKey", 0L);
            var singleClickLabel = GetSingleClickSignalGroupLabel(settingsProperties, _application.SignalTypes.Groups);

            item.Text = label;
            item.SubItems[2].Text = $"{duration.TotalSeconds} s";
            item.SubItems[3].Text = AppUtilities.ParseKeyData(keyCode);
            item.SubItems[4].Text = singleClickLabel;
        }

        /// <summary>
        /// Static and given its property set, so it serves both the shared type set and a dialog's
        /// copy.
        /// </summary>
        static string GetSingleClickSignalGroupLabel(SettingsProperties properties, ISignalGroups signalGroups)
        {
            // The setting holds names separated by semicolons, with empty entries dropped, so
            // "A;;B" yields A and B.
            var signalNames = properties.GetStringValue("SingleClick_Group", string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (!signalNames.Any())
                return string.Empty;

            var labels = new List<string>();

            foreach (var name in signalNames)
            {
                var signalGroup = signalGroups.FirstOrDefault(g => g.Matches(name));
                // A name with no matching group, or whose group has no label, is shown as it
                // stands, so A with label "Alpha" and unmatched B give "Alpha, B".
                var label = string.IsNullOrEmpty(signalGroup?.Label) ? name : signalGroup.Label;

                labels.Add(label);
            }

            return string.Join(", ", labels);
        }
    }
}
