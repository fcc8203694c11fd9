/*
 * Lists the custom patient field templates from a global store and an optional workspace store in
 * a list view, and lets the user add, edit, delete or promote them. Every edit works on cloned or
 * newly created templates inside FieldTemplateEntry records that carry New, Changed and Delete
 * flags, so neither store is touched until ApplyChanges runs. The expected order is
 * PopulateProperties first, then any number of button or double-click actions, then ApplyChanges
 * to write the pending flags back. The global store is always used, while the workspace store may
 * be null.
 */
namespace BraneRix.UI.Forms.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    public class CustomPatientPropertiesControl : BaseUserControl
    {
        /// <summary>
        /// Template store that is always dereferenced; it supplies the list, new templates and the
        /// reference set for the edit dialog.
        /// </summary>
        private ICustomPatientFields _globalFields;
        /// <summary>
        /// Optional workspace store; when null, only global templates are shown and no workspace
        /// changes are written.
        /// </summary>
        private ICustomPatientFields _workspaceFields;
        private SettingsProperties _applicationSettingsManager;
        /// <summary>
        /// Pending global entries, plus any added through the Add button, in list order.
        /// </summary>
        private readonly List<FieldTemplateEntry> _fieldTemplates;
        /// <summary>
        /// Pending workspace-only entries, excluding any whose PropertyID also exists in the global
        /// store.
        /// </summary>
        private readonly List<FieldTemplateEntry> _workspaceFieldTemplates;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ListView _patienCustomPropertiesList;
        private System.Windows.Forms.ColumnHeader _propFieldTypeColumn;
        private System.Windows.Forms.ColumnHeader _propTabLabelColumn;
        private System.Windows.Forms.ColumnHeader _propLabelColumn;
        private System.Windows.Forms.Button _addCustomFieldButton;
        private System.Windows.Forms.Button _addAsTemplateButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button _editCustomPropertyButton;
        private System.Windows.Forms.ColumnHeader _propGroupLabelColumn;
        private System.Windows.Forms.ColumnHeader _propIDColumn;
        private System.Windows.Forms.Button _deleteFieldButton;
        private System.Windows.Forms.ColumnHeader _propDescriptionColumn;

        public CustomPatientPropertiesControl()
        {
            this.InitializeComponent();
            this._fieldTemplates = new List<FieldTemplateEntry>();
            this._workspaceFieldTemplates = new List<FieldTemplateEntry>();
            // Keeps the selected row highlighted while focus moves to the buttons below the list.
            this._patienCustomPropertiesList.HideSelection = false;
            // Shown only while a non-system workspace entry is selected.
            this._addAsTemplateButton.Visible = false;
            this._addCustomFieldButton.Text = Strings.AddCustomField;
            this._editCustomPropertyButton.Text = Strings.EditField;
            this._deleteFieldButton.Text = Strings.DeleteField;
            this._addAsTemplateButton.Text = Strings.AddAsTemplate;
            this._propLabelColumn.Text = Strings.Label;
            this._propIDColumn.Text = Strings.Name;
            this._propFieldTypeColumn.Text = Strings.FieldType;
            this._propTabLabelColumn.Text = Strings.TabLabel;
            this._propGroupLabelColumn.Text = Strings.DividerLabel;
            this._propDescriptionColumn.Text = Strings.Description;
        }

        /// <summary>
        /// Rebuilds both entry lists and the list view from scratch, discarding any pending flags
        /// from an earlier call. Global entries are listed first, then workspace-only entries in
        /// grey.
        /// </summary>
        public void PopulateProperties(ICustomPatientFields globalFields, ICustomPatientFields workspaceFields, SettingsProperties applicationSettingsManager)
        {
            this._globalFields = globalFields;
            this._workspaceFields = workspaceFields;
            this._applicationSettingsManager = applicationSettingsManager;
            this._patienCustomPropertiesList.BeginUpdate();
            this._patienCustomPropertiesList.Items.Clear();
            this._fieldTemplates.Clear();
            this._workspaceFieldTemplates.Clear();
            IEnumerable<IPatientFieldTemplate> fieldTemplates = this._globalFields.AllFieldTemplates();
            foreach (IPatientFieldTemplate template in fieldTemplates)
            {
                // A clone is stored, so the edit dialog changes only this copy until ApplyChanges.
                // InitialPropertyID keeps the original key so that renames can still be matched in
                // the store.
                FieldTemplateEntry entry = new FieldTemplateEntry {
                    InitialPropertyID = template.PropertyID,
                    Template = template.Clone() as IPatientFieldTemplate
                };
                this._fieldTemplates.Add(entry);
            }
            if (this._workspaceFields != null)
            {
                IEnumerable<IPatientFieldTemplate> localTemplates = this._workspaceFields.AllFieldTemplates();
                foreach (IPatientFieldTemplate template in localTemplates)
                {
                    // Global templates take precedence: with global {A, B} and workspace {B, C},
                    // only C becomes a workspace entry, and the list shows A, B and then a grey C.
                    bool matchFound = true;
                    foreach (IPatientFieldTemplate globalTemplate in fieldTemplates)
                    {
                        if (template.PropertyID == globalTemplate.PropertyID)
                        {
                            matchFound = false;
                            break;
                        }
                    }
                    if (matchFound)
                    {
                        FieldTemplateEntry entry = new FieldTemplateEntry {
                            InitialPropertyID = template.PropertyID,
                            Template = template.Clone() as IPatientFieldTemplate,
                            IsWorkspace = true
                        };
                        this._workspaceFieldTemplates.Add(entry);
                    }
                }
            }
            foreach (FieldTemplateEntry entry in this._fieldTemplates)
            {
                this.AddFieldTemplateToListView(entry, false);
            }
            foreach (FieldTemplateEntry entry in this._workspaceFieldTemplates)
            {
                this.AddFieldTemplateToListView(entry, true);
            }
            this._patienCustomPropertiesList.EndUpdate();
        }

        /// <summary>
        /// New row whose cells are filled and which is appended by UpdateListViewItem.
        /// </summary>
        private void AddFieldTemplateToListView(FieldTemplateEntry p, bool isWorkspaceField)
        {
            ListViewItem item = new ListViewItem(p.Template.Label);
            this.UpdateListViewItem(p, isWorkspaceField, item);
        }

        /// <summary>
        /// Rewrites every cell of a row from its entry, in column order Label, Name, Type, Tab
        /// Label, Divider Label and Description. It appends the row only if it is not already in
        /// the list, so the same method serves both adding and refreshing after an edit.
        /// </summary>
        private void UpdateListViewItem(FieldTemplateEntry p, bool isWorkspaceField, ListViewItem item)
        {
            item.SubItems.Clear();
            item.Text = p.Template.Label;
            item.SubItems.Add(p.Template.PropertyID);
            if (isWorkspaceField)
            {
                // The grey colour also marks a workspace row later on: EditSelection reads it back
                // to decide how to redraw the row.
                item.ForeColor = SystemColors.GrayText;
            }
            if (p.Template.Type == PatientFieldType.Text)
            {
                item.SubItems.Add(Strings.Text);
            }
            else if (p.Template.Type == PatientFieldType.DropdownChoice)
            {
                item.SubItems.Add(Strings.TypeComboBoxChoice);
            }
            else if (p.Template.Type == PatientFieldType.MultipleChoice)
            {
                item.SubItems.Add(Strings.TypeRadioButtonChoice);
            }
            else if (p.Template.Type == PatientFieldType.Number)
            {
                item.SubItems.Add(Strings.TypeNumber);
            }
            else if (p.Template.Type == PatientFieldType.Paragraph)
            {
                item.SubItems.Add(Strings.Paragraph);
            }
            item.SubItems.Add(p.Template.TabGroupLabel);
            item.SubItems.Add(p.Template.Category);
            item.SubItems.Add(p.Template.Description);
            // The Tag links a row to its entry; the edit, delete and selection handlers recover
            // the entry from it.
            item.Tag = p;
            if (!this._patienCustomPropertiesList.Items.Contains(item))
            {
                this._patienCustomPropertiesList.Items.Add(item);
            }
        }

        /// <summary>
        /// Creates a Text-type template from the global store and keeps it only if the dialog
        /// returns OK. The template is not a clone, and InitialPropertyID stays at its default.
        /// </summary>
        private void OnAddCustomFieldButtonClick(object sender, EventArgs e)
        {
            IPatientFieldTemplate template = this._globalFields.CreateFieldTemplate();
            template.Type = PatientFieldType.Text;
            using (CustomPatientPropertyDialog dialog = new CustomPatientPropertyDialog(template, this._globalFields.AllFieldTemplates()))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FieldTemplateEntry entry = new FieldTemplateEntry {
                        Template = template,
                        New = true
                    };
                    this._fieldTemplates.Add(entry);
                    this.AddFieldTemplateToListView(entry, false);
                }
            }
            // The button's designer DialogResult of Cancel would otherwise close the hosting form
            // when clicked; resetting it to None keeps the form open.
            this.FindForm().DialogResult = DialogResult.None;
        }

        private void OnEditFeldButtonClick(object sender, EventArgs e)
        {
            this.EditSelection();
        }

        /// <summary>
        /// Opens the dialog on the entry's own template object, so an OK result has already changed
        /// it in place. The row is found by reference on its Tag and redrawn, keeping grey for
        /// workspace rows.
        /// </summary>
        private void EditSelection()
        {
            this.FindForm().DialogResult = DialogResult.None;
            if (this._patienCustomPropertiesList.SelectedItems.Count > 0)
            {
                FieldTemplateEntry p = this._patienCustomPropertiesList.SelectedItems[0].Tag as FieldTemplateEntry;
                if (p != null)
                {
                    using (CustomPatientPropertyDialog dialog = new CustomPatientPropertyDialog(p.Template, this._globalFields.AllFieldTemplates()))
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // New entries are added whole by ApplyChanges, so they need no Changed
                            // flag.
                            if (!p.New)
                            {
                                p.Changed = true;
                            }
                            foreach (ListViewItem item in this._patienCustomPropertiesList.Items)
                            {
                                if (item.Tag == p)
                                {
                                    this.UpdateListViewItem(p, item.ForeColor == SystemColors.GrayText, item);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only marks the entry and removes its row. The entry stays in its list, so ApplyChanges
        /// can still delete it from the stores by its original key.
        /// </summary>
        private void OnDeleteSelectedButtonClick(object sender, EventArgs e)
        {
            this.FindForm().DialogResult = DialogResult.None;
            if (this._patienCustomPropertiesList.SelectedItems.Count > 0)
            {
                FieldTemplateEntry p = this._patienCustomPropertiesList.SelectedItems[0].Tag as FieldTemplateEntry;
                if (p != null)
                {
                    p.Delete = true;
                    this._patienCustomPropertiesList.Items.Remove(this._patienCustomPropertiesList.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// Edit and Delete are enabled only for a selected entry whose template is not a system
        /// template. Add as Template is additionally shown for workspace entries, and any other
        /// outcome hides it and disables both other buttons.
        /// </summary>
        private void OnPatientListSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._patienCustomPropertiesList.SelectedItems.Count > 0)
            {
                FieldTemplateEntry p = this._patienCustomPropertiesList.SelectedItems[0].Tag as FieldTemplateEntry;
                if ((p != null) && !p.Template.IsSystem)
                {
                    if (p.IsWorkspace)
                    {
                        this._addAsTemplateButton.Enabled = true;
                        this._addAsTemplateButton.Visible = true;
                    }
                    this._deleteFieldButton.Enabled = true;
                    this._editCustomPropertyButton.Enabled = true;
                    return;
                }
            }
            this._addAsTemplateButton.Visible = false;
            this._deleteFieldButton.Enabled = false;
            this._editCustomPropertyButton.Enabled = false;
        }

        /// <summary>
        /// Writes the pending flags back to the stores. For global entries, Delete takes priority
        /// over New, and New over Changed. Deletion and update use InitialPropertyID, so a field
        /// renamed in the dialog is still matched under its old key.
        /// </summary>
        public void ApplyChanges()
        {
            foreach (FieldTemplateEntry e in this._fieldTemplates)
            {
                if (e.Delete)
                {
                    this._globalFields.RemoveAllFields(e.InitialPropertyID);
                    this._globalFields.RemoveFieldTemplate(e.InitialPropertyID);
                    if (this._applicationSettingsManager != null)
                    {
                        // Hides the deleted field's column in the application settings, using a
                        // key built from the template's current label plus ".ColumnVisible".
                        this._applicationSettingsManager.Name = "ApplicationSettings";
                        this._applicationSettingsManager.SetValue(e.Template.Label + ".ColumnVisible", false);
                    }
                    // Also clears the same key from the workspace, since a workspace template with
                    // that key was hidden by the global one in the list.
                    if (this._workspaceFields != null)
                    {
                        this._workspaceFields.RemoveAllFields(e.InitialPropertyID);
                        this._workspaceFields.RemoveFieldTemplate(e.InitialPropertyID);
                    }
                    continue;
                }
                if (e.New)
                {
                    this._globalFields.AddFieldTemplate(e.Template);
                    continue;
                }
                if (e.Changed)
                {
                    this._globalFields.UpdateFieldTemplate(e.Template, e.InitialPropertyID);
                }
            }
            // For workspace entries, Delete removes the template and its fields, and Changed
            // updates the template in the workspace store. New, which is set by Add as Template,
            // copies the template into the global store. An entry that is both Changed and New is
            // only updated, because the Changed branch ends with continue.
            foreach (FieldTemplateEntry e in this._workspaceFieldTemplates)
            {
                if (e.Delete)
                {
                    this._workspaceFields.RemoveFieldTemplate(e.InitialPropertyID);
                }
                if (e.Delete)
                {
                    this._workspaceFields.RemoveAllFields(e.InitialPropertyID);
                    continue;
                }
                if (e.Changed)
                {
                    this._workspaceFields.UpdateFieldTemplate(e.Template, e.InitialPropertyID);
                    continue;
                }
                if (e.New)
                {
                    this._globalFields.AddFieldTemplate(e.Template);
                }
            }
        }

        /// <summary>
        /// Promotes the selected workspace row: the black colour makes later edits redraw it as a
        /// global row. The New flag makes ApplyChanges add its template to the global store.
        /// </summary>
        private void OnAddAsTemplateClick(object sender, EventArgs e)
        {
            this.FindForm().DialogResult = DialogResult.None;
            this._patienCustomPropertiesList.SelectedItems[0].ForeColor = Color.Black;
            if (this._patienCustomPropertiesList.SelectedItems.Count > 0)
            {
                FieldTemplateEntry p = this._patienCustomPropertiesList.SelectedItems[0].Tag as FieldTemplateEntry;
                if (p != null)
                {
                    p.New = true;
                }
            }
        }

        /// <summary>
        /// Double-clicking a row opens the same editor as the Edit button.
        /// </summary>
        private void OnListViewDoubleClick(object sender, EventArgs e)
        {
            this.EditSelection();
        }

        /// <summary>
        /// Releases the designer component container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The list is anchored on all sides with single, full-row
        /// selection, and its selection-change and double-click events are wired to the handlers
        /// above. The four buttons sit in a bottom-left flow panel in the order Add, Edit, Delete,
        /// Add as Template. Column texts set here are replaced by localized strings in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._patienCustomPropertiesList = new System.Windows.Forms.ListView();
            this._propLabelColumn = new System.Windows.Forms.ColumnHeader();
            this._propIDColumn = new System.Windows.Forms.ColumnHeader();
            this._propFieldTypeColumn = new System.Windows.Forms.ColumnHeader();
            this._propTabLabelColumn = new System.Windows.Forms.ColumnHeader();
            this._propGroupLabelColumn = new System.Windows.Forms.ColumnHeader();
            this._propDescriptionColumn = new System.Windows.Forms.ColumnHeader();
            this._addCustomFieldButton = new System.Windows.Forms.Button();
            this._addAsTemplateButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._editCustomPropertyButton = new System.Windows.Forms.Button();
            this._deleteFieldButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(644, 296);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            this.flowLayoutPanel1.TabIndex = 3;
            //
            // _patienCustomPropertiesList
            //
            this._patienCustomPropertiesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._patienCustomPropertiesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this._propLabelColumn, this._propIDColumn, this._propFieldTypeColumn, this._propTabLabelColumn, this._propGroupLabelColumn, this._propDescriptionColumn });
            this._patienCustomPropertiesList.FullRowSelect = true;
            this._patienCustomPropertiesList.Location = new System.Drawing.Point(3, 3);
            this._patienCustomPropertiesList.MultiSelect = false;
            this._patienCustomPropertiesList.Name = "_patienCustomPropertiesList";
            this._patienCustomPropertiesList.Size = new System.Drawing.Size(650, 263);
            this._patienCustomPropertiesList.TabIndex = 1;
            this._patienCustomPropertiesList.UseCompatibleStateImageBehavior = false;
            this._patienCustomPropertiesList.View = System.Windows.Forms.View.Details;
            this._patienCustomPropertiesList.SelectedIndexChanged += new System.EventHandler(this.OnPatientListSelectedIndexChanged);
            this._patienCustomPropertiesList.DoubleClick += new System.EventHandler(this.OnListViewDoubleClick);
            //
            // _propLabelColumn
            //
            this._propLabelColumn.Text = "Label";
            this._propLabelColumn.Width = 98;
            //
            // _propIDColumn
            //
            this._propIDColumn.Text = "Name";
            this._propIDColumn.Width = 102;
            //
            // _propFieldTypeColumn
            //
            this._propFieldTypeColumn.Text = "Property Type";
            this._propFieldTypeColumn.Width = 80;
            //
            // _propTabLabelColumn
            //
            this._propTabLabelColumn.Text = "Tab Label";
            this._propTabLabelColumn.Width = 113;
            //
            // _propGroupLabelColumn
            //
            this._propGroupLabelColumn.Text = "Divider Label";
            this._propGroupLabelColumn.Width = 105;
            //
            // _propDescriptionColumn
            //
            this._propDescriptionColumn.Text = "Description";
            this._propDescriptionColumn.Width = 269;
            //
            // _addCustomFieldButton
            //
            this._addCustomFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addCustomFieldButton.AutoSize = true;
            this._addCustomFieldButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._addCustomFieldButton.Location = new System.Drawing.Point(3, 3);
            this._addCustomFieldButton.Name = "_addCustomFieldButton";
            this._addCustomFieldButton.Size = new System.Drawing.Size(137, 30);
            this._addCustomFieldButton.TabIndex = 0;
            this._addCustomFieldButton.Text = "Add Custom Field";
            this._addCustomFieldButton.UseVisualStyleBackColor = true;
            this._addCustomFieldButton.Click += new System.EventHandler(this.OnAddCustomFieldButtonClick);
            //
            // _addAsTemplateButton
            //
            this._addAsTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addAsTemplateButton.AutoSize = true;
            this._addAsTemplateButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._addAsTemplateButton.Enabled = false;
            this._addAsTemplateButton.Location = new System.Drawing.Point(378, 3);
            this._addAsTemplateButton.Name = "_addAsTemplateButton";
            this._addAsTemplateButton.Size = new System.Drawing.Size(132, 30);
            this._addAsTemplateButton.TabIndex = 0;
            this._addAsTemplateButton.Text = "Add as Template";
            this._addAsTemplateButton.UseVisualStyleBackColor = true;
            this._addAsTemplateButton.Click += new System.EventHandler(this.OnAddAsTemplateClick);
            //
            // flowLayoutPanel2
            //
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this._addCustomFieldButton);
            this.flowLayoutPanel2.Controls.Add(this._editCustomPropertyButton);
            this.flowLayoutPanel2.Controls.Add(this._deleteFieldButton);
            this.flowLayoutPanel2.Controls.Add(this._addAsTemplateButton);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(13, 269);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(513, 36);
            this.flowLayoutPanel2.TabIndex = 4;
            //
            // _editCustomPropertyButton
            //
            this._editCustomPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._editCustomPropertyButton.AutoSize = true;
            this._editCustomPropertyButton.Enabled = false;
            this._editCustomPropertyButton.Location = new System.Drawing.Point(146, 3);
            this._editCustomPropertyButton.Name = "_editCustomPropertyButton";
            this._editCustomPropertyButton.Size = new System.Drawing.Size(100, 30);
            this._editCustomPropertyButton.TabIndex = 0;
            this._editCustomPropertyButton.Text = "Edit Field";
            this._editCustomPropertyButton.UseVisualStyleBackColor = true;
            this._editCustomPropertyButton.Click += new System.EventHandler(this.OnEditFeldButtonClick);
            //
            // _deleteFieldButton
            //
            this._deleteFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._deleteFieldButton.AutoSize = true;
            this._deleteFieldButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._deleteFieldButton.Enabled = false;
            this._deleteFieldButton.Location = new System.Drawing.Point(252, 3);
            this._deleteFieldButton.Name = "_deleteFieldButton";
            this._deleteFieldButton.Size = new System.Drawing.Size(120, 30);
            this._deleteFieldButton.TabIndex = 0;
            this._deleteFieldButton.Text = "Delete Field";
            this._deleteFieldButton.UseVisualStyleBackColor = true;
            this._deleteFieldButton.Click += new System.EventHandler(this.OnDeleteSelectedButtonClick);
            //
            // CustomPatientPropertiesControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._patienCustomPropertiesList);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "CustomPatientPropertiesControl";
            this.Size = new System.Drawing.Size(656, 308);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Edit record for one template that ties the list row, its working template copy and its
        /// pending action together.
        /// </summary>
        private class FieldTemplateEntry
        {
            /// <summary>
            /// Original PropertyID used as the store key on delete and update, even after the
            /// template is renamed.
            /// </summary>
            public string InitialPropertyID = string.Empty;
            public IPatientFieldTemplate Template;
            /// <summary>
            /// Set for templates added in this control or promoted with Add as Template; they are
            /// added to the global store on apply.
            /// </summary>
            public bool New;
            /// <summary>
            /// Set after an OK edit of an entry that was not new, which leads to
            /// UpdateFieldTemplate on apply.
            /// </summary>
            public bool Changed;
            /// <summary>
            /// Set by the Delete button; for global entries it takes priority over New and Changed.
            /// </summary>
            public bool Delete;
            /// <summary>
            /// True only for workspace entries that have no global counterpart; it controls whether
            /// Add as Template is offered.
            /// </summary>
            public bool IsWorkspace;
        }
    }
}
