using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// A settings page made of one list (details view) and a strip of buttons below it. The pages
    /// built on it (signal types, signal groups, signal templates, event types, event groups) add
    /// their columns and buttons in their constructors, give the items (flat, or by group), and
    /// act on Add / Edit / Delete. The list is filled when the page loads and after each change
    /// (PopulateListView); UpdateControls runs whenever the selection changes.
    /// </summary>
    public class BaseListViewSettingsPage : SettingsPage
    {
        private readonly ListView _listView;
        private readonly FlowLayoutPanel _buttonPanel;

        public BaseListViewSettingsPage()
        {
            _listView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false
            };
            _listView.SelectedIndexChanged += (s, e) => UpdateControls();
            _listView.DoubleClick += (s, e) =>
            {
                if (EditBtn.Visible && EditBtn.Enabled)
                    OnEdit();
            };
            _buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.LeftToRight
            };
            AddBtn = CreateButton(() => OnAdd());
            EditBtn = CreateButton(() => OnEdit());
            DeleteBtn = CreateButton(() => OnDelete());
            Controls.Add(_listView);
            Controls.Add(_buttonPanel);
        }

        protected Button AddBtn { get; }

        protected Button EditBtn { get; }

        protected Button DeleteBtn { get; }

        protected ListView.SelectedListViewItemCollection SelectedItems => _listView.SelectedItems;

        /// <summary>The listed item with this tag (same object), or null.</summary>
        protected ListViewItem FindItemByTag(object tag) => _listView.FindItemByTag(tag);

        /// <summary>The group with this tag (Equals), or null.</summary>
        protected ListViewGroup FindGroupByTag(object tag) => _listView.FindGroupByTag(tag);

        protected void AddColumn(string text, int width = 150)
        {
            _listView.Columns.Add(text, width);
        }

        /// <summary>Shows Add, Edit and Delete with these texts.</summary>
        protected void EnableButtons(string addText, string editText, string deleteText)
        {
            ShowButton(AddBtn, addText);
            ShowButton(EditBtn, editText);
            ShowButton(DeleteBtn, deleteText);
        }

        /// <summary>Shows Add and Delete only (the page edits nothing in place).</summary>
        protected void EnableButtons(string addText, string deleteText)
        {
            ShowButton(AddBtn, addText);
            ShowButton(DeleteBtn, deleteText);
        }

        /// <summary>Adds a further button after the standard ones.</summary>
        protected Button AddButton(string text, Action onClick)
        {
            Button button = CreateButton(onClick);
            ShowButton(button, text);
            return button;
        }

        /// <summary>Items of a page without groups.</summary>
        protected virtual IEnumerable<ListViewItem> GetListItems()
        {
            return Enumerable.Empty<ListViewItem>();
        }

        /// <summary>Groups of a grouped page; none for a flat list.</summary>
        protected virtual IEnumerable<ListViewGroup> GetGroups()
        {
            return Enumerable.Empty<ListViewGroup>();
        }

        protected virtual IEnumerable<ListViewItem> GetListItemsByGroup(ListViewGroup group)
        {
            return Enumerable.Empty<ListViewItem>();
        }

        protected virtual void UpdateControls() { }

        protected virtual void OnAdd() { }

        protected virtual void OnEdit() { }

        protected virtual void OnDelete() { }

        /// <summary>
        /// Refills the list: by group when the page gives groups, else flat. The item that was
        /// selected before is selected again if it is still there.
        /// </summary>
        protected void PopulateListView()
        {
            object selectedTag = _listView.SelectedItems.Count > 0 ? _listView.SelectedItems[0].Tag : null;
            _listView.BeginUpdate();
            try
            {
                _listView.Items.Clear();
                _listView.Groups.Clear();
                // Each group and item goes into the list as soon as it is given, so the pages'
                // FindGroupByTag / FindItemByTag see what is already listed and skip repeats.
                foreach (ListViewGroup group in GetGroups())
                {
                    if (group == null || _listView.Groups.Contains(group))
                        continue;
                    _listView.Groups.Add(group);
                    foreach (ListViewItem item in GetListItemsByGroup(group))
                    {
                        if (item == null)
                            continue;
                        item.Group = group;
                        _listView.Items.Add(item);
                    }
                }
                if (_listView.Groups.Count == 0)
                {
                    foreach (ListViewItem item in GetListItems())
                    {
                        if (item != null)
                            _listView.Items.Add(item);
                    }
                }
                ListViewItem select = _listView.Items.Cast<ListViewItem>()
                    .FirstOrDefault(i => selectedTag != null && Equals(i.Tag, selectedTag));
                if (select != null)
                    select.Selected = true;
            }
            finally
            {
                _listView.EndUpdate();
            }
            UpdateControls();
        }

        protected override Task InitializeSettings()
        {
            PopulateListView();
            return base.InitializeSettings();
        }

        private Button CreateButton(Action onClick)
        {
            var button = new Button { AutoSize = true, Visible = false, Enabled = true };
            button.Click += (s, e) => onClick();
            _buttonPanel.Controls.Add(button);
            return button;
        }

        private static void ShowButton(Button button, string text)
        {
            button.Text = text;
            button.Visible = true;
        }
    }
}
