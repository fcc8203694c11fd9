/*
 * Shows the device manager's recording templates in a grouped, sorted list view and lets the user
 * add, copy, edit and remove them. PopulateTemplates rebuilds the whole list from the shared
 * template collection, and AddToListView filters each template by the search text and files it
 * under its device plugin's group. Add, edit and copy go through the device UI handler. The result
 * then replaces or joins the entry in the collection, and SaveChanges runs before the list view is
 * touched, so rows change only after a successful save. UpdateControlStatus keeps global templates
 * read-only.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices
{
    public class ManageRecordingTemplates : DeviceManagementBaseDialog {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ManageRecordingTemplates));

        /// <summary>
        /// Gives access to the application, its device manager and plugins, and the device UI
        /// handler service; it is set once in the constructor.
        /// </summary>
        private readonly IWorkspace _workspace;

        private IContainer components;
        private ListView _recordingTemplatesListView;
        private Button _cancelButton;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private SearchBox searchBox1;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _removeButton;
        private LinkLabel _editButton;
        private LinkLabel _addButton;
        private LinkLabel _newBasedOnButton;
        /// <summary>
        /// Debounces typing in the search box: each text change restarts it, and its 500 ms tick
        /// rebuilds the list once.
        /// </summary>
        private Timer _searchTimer;

        public ManageRecordingTemplates(IWorkspace workspace) {
            InitializeComponent();

            _workspace = workspace;
        }

        private void ManageRecordingTemplates_Load(object sender, EventArgs e) {
            PopulateTemplates();
            UpdateControlStatus();
        }

        /// <summary>
        /// Clears and refills the list between BeginUpdate and EndUpdate so the control repaints
        /// once. The first added item is selected before Sort runs, so after sorting the selection
        /// may not be the top row.
        /// </summary>
        void PopulateTemplates() {
            _recordingTemplatesListView.BeginUpdate();
            _recordingTemplatesListView.Items.Clear();

            // In cloud mode the collection is cleared and reloaded first, so the list shows stored
            // templates rather than the in-memory copy.
            RefreshTemplateCollectionInCloudMode();

            foreach (RecordingTemplate template in _workspace.Application.DeviceManager.Templates.Items) {
                AddToListView(template);
            }

            if (_recordingTemplatesListView.Items.Count > 0) {
                _recordingTemplatesListView.Items[0].Selected = true;
            }

            _recordingTemplatesListView.Sort();
            _recordingTemplatesListView.EndUpdate();
        }

        private void RefreshTemplateCollectionInCloudMode()
        {
            if (Constants.Settings.CloudMode != Mode.CloudMode.Cloud)
                return;

            _workspace.Application.DeviceManager.Templates.Clear();
            _workspace.Application.DeviceManager.Templates.Load();
        }

        /// <summary>
        /// A template is added only if the search text appears, ignoring case, in its name, its
        /// description or its group header; an empty search matches every template. For example, a
        /// search for "eeg" keeps a template whose group is titled "EEG" even when its name lacks
        /// it.
        /// </summary>
        void AddToListView(RecordingTemplate template)
        {
            if (template == null) {
                return;
            }

            string search = searchBox1.Text.ToLower();

            // The group is found or created before the filter runs, so a template that is filtered
            // out can still leave an empty group behind.
            ListViewGroup group = FindOrCreateGroup(template);
            // A null group, meaning no matching device plugin, counts as an empty header so the
            // filter can still compare it.
            string groupName = group != null ? group.Header : string.Empty;
            
            if (!string.IsNullOrEmpty(search) &&
                !template.Name.ToLower().Contains(search) &&
                !template.Description.ToLower().Contains(search) &&
                !groupName.ToLower().Contains(search))
            {
                return;
            }

            ListViewItem item = _recordingTemplatesListView.Items.Add(template.Name);
            item.SubItems.Add(template.Description);           
            item.Group = group;
            item.Tag = template;
        }

        /// <summary>
        /// Groups are keyed by the template's DeviceType and titled with the plugin's ToString
        /// text. If no IDevicePlugin is found for that type, it returns null and the item stays
        /// ungrouped.
        /// </summary>
        ListViewGroup FindOrCreateGroup(RecordingTemplate template)
        {
            ListViewGroup group = _recordingTemplatesListView.Groups[template.DeviceType];
            if (group != null)
                return group;

            IDevicePlugin plugin = _workspace.Application.Plugins.Find(template.DeviceType) as IDevicePlugin;
            if (plugin != null)
                group = _recordingTemplatesListView.Groups.Add(template.DeviceType, plugin.ToString());

            return group;
        }

        private void _recordingTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// "New based on" works for any selection, but edit and remove are disabled for global
        /// templates. A selected row whose Tag is not a RecordingTemplate counts as not global.
        /// </summary>
        void UpdateControlStatus() {
            if (_recordingTemplatesListView.SelectedItems.Count > 0) {
                _newBasedOnButton.Enabled = true;
                RecordingTemplate template = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
                var isGlobal = false;
                if(template != null) {
                   isGlobal = template.IsGlobal;
                }
                _editButton.Enabled = !isGlobal;
                _removeButton.Enabled = !isGlobal;
            }
            else {
                _newBasedOnButton.Enabled = false;
                _editButton.Enabled = false;
                _removeButton.Enabled = false;
            }
        }

        private void searchBox1_TextChanged(object sender, EventArgs e) {
            _searchTimer.Stop();
            _searchTimer.Start();
        }

        private void _searchTimer_Tick(object sender, EventArgs e) {
            // Stopped first so it fires once per pause in typing instead of repeating.
            _searchTimer.Stop();
            PopulateTemplates();
        }

        /// <summary>
        /// Adding runs two dialogs. AddRecordingTemplateDialog picks the device and produces a
        /// starting template. The device UI handler then edits it, with NameIsValid rejecting names
        /// already used for that device.
        /// </summary>
        void _addButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (_workspace == null)
                return;

            using (var dlg = new AddRecordingTemplateDialog(_workspace.Application, null)) {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                var uiHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (uiHandler == null)
                    return;

                RecordingTemplate newTemplate = dlg.Template;
                RecordingTemplate editedTemplate = uiHandler.ManageDeviceRecordingTemplate(_workspace, dlg.DeviceId, newTemplate, NameIsValid);
                if (editedTemplate == null)
                    return;  // User canceled

                // The dialog's template is replaced in the collection by whatever the handler
                // returned.
                _workspace.Application.DeviceManager.Templates.Remove(newTemplate);
                _workspace.Application.DeviceManager.Templates.Add(editedTemplate);

                if (!SaveChanges())
                    return;

                AddToListView(editedTemplate);
                _recordingTemplatesListView.Sort();
            }
        }

        /// <summary>
        /// Returns true only when Save completes. An UnauthorizedAccessException shows an error box
        /// and returns false. Other exceptions are logged and swallowed only when CloudMode is
        /// non-zero; otherwise they reach the caller.
        /// </summary>
        private bool SaveChanges()
        {
            bool changesSaved = false;

            try
            {
                _workspace.Application.DeviceManager.Templates.Save();
                changesSaved = true;
            }
            catch (UnauthorizedAccessException)
            {
                Logger.Error("Unauthorized trying to add a device profile");
                MessageBoxEx.Show(this, Strings.The_current_user_is_not_authorized_to_add_a_device_profile,
                    Strings.Error_saving_device_profile, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex) when (Constants.Settings.CloudMode != 0)
            {
                Logger.Error("Error adding device profile", ex);
            } 

            return changesSaved;
        }

        private void _removeButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {

            var result = MessageBoxEx.Show(Strings.DeleteDeviceProfileQuestion, Strings.DeleteDeviceProfile, MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes)
                return;

            // The template leaves the collection before saving, but its row leaves the list only
            // after the save succeeds.
            if (_recordingTemplatesListView.SelectedItems.Count > 0) {
                RecordingTemplate template = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
                if (template == null)
                    return;

                _workspace.Application.DeviceManager.Templates.Remove(template);
                if (!SaveChanges())
                    return;

                _recordingTemplatesListView.SelectedItems[0].Remove();
            }
        }

        private void _editButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
           EditSelectedItem();
        }

        private void EditSelectedItem()
        {
            if (_recordingTemplatesListView.SelectedItems.Count <= 0)
                return;

            IDeviceUIHandler uiHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (uiHandler == null)
                return;

            RecordingTemplate templateToEdit = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
            if (templateToEdit == null)
                return;

            RecordingTemplate[] currentTemplates = _workspace.Application.DeviceManager.Templates.Items;

            // The inline check also accepts the template's current name, so saving without
            // renaming is not rejected as a duplicate. For example, editing "Sleep" and keeping
            // "Sleep" passes. It checks against a snapshot of Items taken before the edit.
            RecordingTemplate editedTemplate = uiHandler.ManageDeviceRecordingTemplate(_workspace, templateToEdit.DeviceType, templateToEdit,
                (name, id) => currentTemplates.Where(x => string.Equals(x.DeviceType, id, StringComparison.OrdinalIgnoreCase))
                                              .All(y => !string.Equals(name, y.Name)) || string.Equals(name, templateToEdit.Name));
            if (editedTemplate == null)
                return;

            _workspace.Application.DeviceManager.Templates.Remove(templateToEdit);
            _workspace.Application.DeviceManager.Templates.Add(editedTemplate);

            if (!SaveChanges())
            {
                return;
            }

            // The row is removed and re-added rather than updated in place, so the new row passes
            // through the search filter and drops out of view if it no longer matches.
            _recordingTemplatesListView.SelectedItems[0].Remove();
            AddToListView(editedTemplate);
            _recordingTemplatesListView.Sort();
        }

        /// <summary>
        /// Works on a clone with a blank name and a fresh GUID as TemplateID, so the copy is saved
        /// as a separate template. IsGlobal is cleared afterwards, so a copy of a global template
        /// is editable.
        /// </summary>
        private void _newBasedOnButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (_workspace == null)
                return;

            // Takes the first selected row; the button is enabled only while a row is selected.
            RecordingTemplate clonedTemplate = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
            var uiHandler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            var plugin = clonedTemplate == null ? null : _workspace.Application.Plugins.Find(clonedTemplate.DeviceType) as IDevicePlugin;
            if (clonedTemplate == null || plugin == null || uiHandler == null)
                return;

            clonedTemplate = clonedTemplate.Clone();
            clonedTemplate.Name = string.Empty;
            clonedTemplate.TemplateID = Guid.NewGuid().ToString();

            // The handler receives the plugin's ID here, while add passes the dialog's DeviceId
            // and edit passes the template's DeviceType.
            var editedTemplate = uiHandler.ManageDeviceRecordingTemplate(_workspace, plugin.ID, clonedTemplate, NameIsValid);
            if (editedTemplate == null) 
                return;  // User canceled

            editedTemplate.IsGlobal = false;
            _workspace.Application.DeviceManager.Templates.Add(editedTemplate);

            if (!SaveChanges())
                return;

            AddToListView(editedTemplate);
            _recordingTemplatesListView.Sort();
        }

        private void ManageRecordingTemplates_Paint(object sender, PaintEventArgs e) {
         // This is a hack to draw a fake border around the listview control
         //  We could create a control called HackBorderListView that derives from ListView
         //  but it not worth the time for now

         Pen pen = Pens.LightGray;
         // The line sits two pixels above the list view and spans the form's width; the list
         // view's own BorderStyle is None.
         e.Graphics.DrawLine(pen, 0, _recordingTemplatesListView.Top - 2, Width, _recordingTemplatesListView.Top - 2);
      }

      /// <summary>
      /// A name is valid when no template whose DeviceType matches deviceId (compared ignoring
      /// case) already has exactly that name. Names are compared with case, so "Sleep" and "sleep"
      /// can both exist for one device.
      /// </summary>
      private bool NameIsValid(string name, string deviceId)
      {
            return _workspace.Application.DeviceManager.Templates.Items.Where(x => string.Equals(x.DeviceType, deviceId, StringComparison.OrdinalIgnoreCase))
                                                                       .All(y => !string.Equals(name, y.Name));
      }

        private void OnListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Mirrors the edit link's state, so a double-click cannot open a global template.
            if (!_editButton.Enabled)
                return;

            EditSelectedItem();
        }

        /// <summary>
        /// The dialog closes through the button's DialogResult of OK, which InitializeComponent
        /// sets, not through this handler.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 belongs to the base dialog and here receives the link bar and close button.
        /// Sizes, positions and text come from the resource file, and the event handlers are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageRecordingTemplates));
            _recordingTemplatesListView = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            _cancelButton = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _addButton = new LinkLabel();
            _newBasedOnButton = new LinkLabel();
            _editButton = new LinkLabel();
            _removeButton = new LinkLabel();
            _searchTimer = new Timer(components);
            searchBox1 = new SearchBox();
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();

            panel1.Controls.Add(flowLayoutPanel1);
            panel1.Controls.Add(_cancelButton);
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.SetChildIndex(_cancelButton, 0);
            panel1.Controls.SetChildIndex(flowLayoutPanel1, 0);

            resources.ApplyResources(_recordingTemplatesListView, "_recordingTemplatesListView");
            _recordingTemplatesListView.BorderStyle = BorderStyle.None;
            _recordingTemplatesListView.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            _recordingTemplatesListView.FullRowSelect = true;
            _recordingTemplatesListView.HideSelection = false;
            _recordingTemplatesListView.MultiSelect = false;
            _recordingTemplatesListView.Name = "_recordingTemplatesListView";
            _recordingTemplatesListView.Sorting = SortOrder.Ascending;
            _recordingTemplatesListView.UseCompatibleStateImageBehavior = false;
            _recordingTemplatesListView.View = View.Details;
            _recordingTemplatesListView.SelectedIndexChanged += _recordingTemplatesListView_SelectedIndexChanged;
            _recordingTemplatesListView.MouseDoubleClick += OnListViewMouseDoubleClick;

            resources.ApplyResources(columnHeader1, "columnHeader1");
            resources.ApplyResources(columnHeader2, "columnHeader2");

            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.OK;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;

            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_addButton);
            flowLayoutPanel1.Controls.Add(_newBasedOnButton);
            flowLayoutPanel1.Controls.Add(_editButton);
            flowLayoutPanel1.Controls.Add(_removeButton);
            flowLayoutPanel1.Name = "flowLayoutPanel1";

            resources.ApplyResources(_addButton, "_addButton");
            _addButton.LinkBehavior = LinkBehavior.HoverUnderline;
            _addButton.LinkColor = Color.RoyalBlue;
            _addButton.Name = "_addButton";
            _addButton.TabStop = true;
            _addButton.LinkClicked += _addButton_LinkClicked;

            resources.ApplyResources(_newBasedOnButton, "_newBasedOnButton");
            _newBasedOnButton.LinkBehavior = LinkBehavior.HoverUnderline;
            _newBasedOnButton.LinkColor = Color.RoyalBlue;
            _newBasedOnButton.Name = "_newBasedOnButton";
            _newBasedOnButton.TabStop = true;
            _newBasedOnButton.LinkClicked += _newBasedOnButton_LinkClicked;

            resources.ApplyResources(_editButton, "_editButton");
            _editButton.LinkBehavior = LinkBehavior.HoverUnderline;
            _editButton.LinkColor = Color.RoyalBlue;
            _editButton.Name = "_editButton";
            _editButton.TabStop = true;
            _editButton.LinkClicked += _editButton_LinkClicked;

            resources.ApplyResources(_removeButton, "_removeButton");
            _removeButton.LinkBehavior = LinkBehavior.HoverUnderline;
            _removeButton.LinkColor = Color.RoyalBlue;
            _removeButton.Name = "_removeButton";
            _removeButton.TabStop = true;
            _removeButton.LinkClicked += _removeButton_LinkClicked;

            _searchTimer.Interval = 500;
            _searchTimer.Tick += _searchTimer_Tick;

            resources.ApplyResources(searchBox1, "searchBox1");
            searchBox1.BackColor = Color.Transparent;
            searchBox1.Name = "searchBox1";
            searchBox1.SearchActive = false;
            searchBox1.SearchTerm = "";
            searchBox1.TextChanged += searchBox1_TextChanged;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = _cancelButton;
            Controls.Add(searchBox1);
            Controls.Add(_recordingTemplatesListView);
            Name = "ManageRecordingTemplates";
            ShowIcon = false;
            Load += ManageRecordingTemplates_Load;
            Paint += ManageRecordingTemplates_Paint;
            Controls.SetChildIndex(_recordingTemplatesListView, 0);
            Controls.SetChildIndex(searchBox1, 0);
            Controls.SetChildIndex(panel1, 0);
            panel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
