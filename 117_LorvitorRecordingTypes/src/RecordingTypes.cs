/*
 * Two WinForms pieces are defined here. The first is a clickable tile that shows a device's name
 * and image and, when asked, a drop-down of recording templates or media profiles. The second is a
 * dialog that lists recording types grouped by kind. The tile keeps its selection flag and paints
 * a border from it, and forwards clicks on its child controls as its own Click. The dialog does no
 * adding, copying, editing or deleting itself. It raises events whose handlers return the
 * resulting RecordingType (or a success flag) and then updates its list rows. Buttons are enabled
 * from the current selection, and Global types can only be used as a basis for new ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Lorvitor.RecordingTypes
{
    public class DeviceTypeControl : BraneRix.UI.Forms.Controls.RoundedCornerControl
    {
        /// <summary>
        /// The border is drawn in this colour and width only while the tile is selected.
        /// </summary>
        private Color _borderColor = Color.DeepSkyBlue;
        private int _borderWidth = 3;
        private bool _isSelected;
        private readonly string _deviceId;
        /// <summary>
        /// This is fixed at construction. When false, the combo stays hidden and both selection
        /// properties return null.
        /// </summary>
        private readonly bool _hasRecordingTemplate;

        private IContainer components;
        private Label _nameLabel;
        protected PictureBox pbImage;
        private ComboBox _recordingTemplateComboBox;

        public DeviceTypeControl(string deviceId, string deviceName, Image deviceImage,
            bool hasRecordingTemplate, List<object> recordingTemplates, string selectedTemplateId)
        {
            // This must run first, because the label, picture box and combo assigned below are
            // created inside InitializeComponent.
            InitializeComponent();
            _hasRecordingTemplate = hasRecordingTemplate;
            _deviceId = deviceId;
            _nameLabel.Text = deviceName;
            pbImage.Image = deviceImage;
            if (hasRecordingTemplate)
            {
                _recordingTemplateComboBox.Visible = true;
                // recordingTemplates must not be null here, because PopulateRecordingTemplates
                // calls Any on it.
                PopulateRecordingTemplates(recordingTemplates, selectedTemplateId);
            }
        }

        public string DeviceId => _deviceId;

        /// <summary>
        /// The combo can hold a mix of templates and profiles, so the as cast gives null whenever
        /// the selected item is not a RecordingTemplate.
        /// </summary>
        public Lorvitor.ComponentModel.RecordingTemplate RecordingTemplate
        {
            get
            {
                if (!_hasRecordingTemplate) return null;
                return _recordingTemplateComboBox.SelectedItem
                    as Lorvitor.ComponentModel.RecordingTemplate;
            }
        }

        public Lorvitor.ComponentModel.MediaProfile MediaProfile
        {
            get
            {
                if (!_hasRecordingTemplate) return null;
                return _recordingTemplateComboBox.SelectedItem
                    as Lorvitor.ComponentModel.MediaProfile;
            }
        }

        /// <summary>
        /// The setter calls Refresh so the Paint handler draws or clears the border at once.
        /// </summary>
        public virtual bool ControlSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                Refresh();
            }
        }

        /// <summary>
        /// Example: with a template list whose SelectedItem is null, both casts give null and the
        /// tile is invalid. A tile built without templates is always valid.
        /// </summary>
        public bool ControlIsValid => !_hasRecordingTemplate || RecordingTemplate != null || MediaProfile != null;

        private void PopulateRecordingTemplates(List<object> recordingTemplates, string selectedTemplateId)
        {
            _recordingTemplateComboBox.DataSource = recordingTemplates;

            // DisplayMember is set only when at least one MediaProfile is present; otherwise items
            // are shown as they are by default.
            if (recordingTemplates.Any(a => a is Lorvitor.ComponentModel.MediaProfile))
            {
                _recordingTemplateComboBox.DisplayMember = "DisplayName";
            }

            // A non-empty id is matched against RecordingTemplates by TemplateID first, then
            // against MediaProfiles by Id. If nothing matches, the selection is left as data
            // binding set it.
            if (!string.IsNullOrEmpty(selectedTemplateId))
            {
                if (recordingTemplates.OfType<Lorvitor.ComponentModel.RecordingTemplate>().Any(template => template.TemplateID == selectedTemplateId))
                {
                    _recordingTemplateComboBox.SelectedItem = recordingTemplates.OfType<Lorvitor.ComponentModel.RecordingTemplate>().First(template => template.TemplateID == selectedTemplateId);
                }
                else if (recordingTemplates.OfType<Lorvitor.ComponentModel.MediaProfile>().Any(profile => profile.Id == selectedTemplateId))
                {
                    _recordingTemplateComboBox.SelectedItem = recordingTemplates.OfType<Lorvitor.ComponentModel.MediaProfile>().First(profile => profile.Id == selectedTemplateId);
                }
            }
            else if (_recordingTemplateComboBox.Items.Count > 0)
            {
                _recordingTemplateComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The drop-down is widened or narrowed to the widest item text. Example: items measuring
        /// 150 and 240 pixels give 240, replacing the designer's 200. A result of 0 keeps the
        /// current width.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (_recordingTemplateComboBox.Items.Count > 0)
            {
                var dropDownWidth = ComboBoxDropDownWidth(_recordingTemplateComboBox);
                if (dropDownWidth > 0)
                {
                    _recordingTemplateComboBox.DropDownWidth = dropDownWidth;
                }
            }
        }

        /// <summary>
        /// Clicks on the label and the picture take focus off the combo and are raised as the
        /// tile's own Click, so one handler on the tile sees clicks anywhere on it.
        /// </summary>
        private void OnAnyClick(object sender, EventArgs e)
        {
            _nameLabel.Focus();
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// The solid border covers all four sides of the client rectangle and is painted only while
        /// ControlSelected is true.
        /// </summary>
        private void DeviceControl_Paint(object sender, PaintEventArgs e)
        {

            if (ControlSelected)
            {
                var control = (Control)sender;
                ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle,
                    _borderColor, _borderWidth, ButtonBorderStyle.Solid, //left
                    _borderColor, _borderWidth, ButtonBorderStyle.Solid, //top
                    _borderColor, _borderWidth, ButtonBorderStyle.Solid, //right
                    _borderColor, _borderWidth, ButtonBorderStyle.Solid);//bottom
            }
        }

        private void _recordingTemplateComboBox_Click(object sender, EventArgs e)
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Moves focus off the combo once a choice is made.
        /// </summary>
        private void _recordingTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _nameLabel.Focus();
        }

        /// <summary>
        /// Measures each item's ToString text in the combo's font and returns the largest width in
        /// pixels, or 0 when there are no items.
        /// </summary>
        private int ComboBoxDropDownWidth(ComboBox myCombo)
        {
            var maxWidth = 0;
            foreach (var s in myCombo.Items)
            {
                var wid = TextRenderer.MeasureText(s.ToString(), myCombo.Font).Width;
                if (wid > maxWidth) maxWidth = wid;
            }
            return maxWidth;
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
        /// The tile is 155x133, with the name label across the top, the image below it and the
        /// combo at y=100, hidden until templates are supplied.
        /// </summary>
        private void InitializeComponent()
        {
            this._nameLabel = new Label();
            this.pbImage = new PictureBox();
            this._recordingTemplateComboBox = new ComboBox();
            ((ISupportInitialize)this.pbImage).BeginInit();
            this.SuspendLayout();
            //
            // _nameLabel
            //
            this._nameLabel.BackColor = Color.Transparent;
            this._nameLabel.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._nameLabel.Location = new Point(0, 1);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new Size(155, 23);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "name";
            this._nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            this._nameLabel.Click += new EventHandler(this.OnAnyClick);
            //
            // pbImage
            //
            this.pbImage.BackColor = Color.Transparent;
            this.pbImage.Location = new Point(20, 24);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new Size(113, 67);
            this.pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 1;
            this.pbImage.TabStop = false;
            this.pbImage.Click += new EventHandler(this.OnAnyClick);
            //
            // _recordingTemplateComboBox
            //
            this._recordingTemplateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._recordingTemplateComboBox.DropDownWidth = 200;
            this._recordingTemplateComboBox.FormattingEnabled = true;
            this._recordingTemplateComboBox.Location = new Point(6, 100);
            this._recordingTemplateComboBox.Name = "_recordingTemplateComboBox";
            this._recordingTemplateComboBox.Size = new Size(139, 21);
            this._recordingTemplateComboBox.TabIndex = 2;
            this._recordingTemplateComboBox.Visible = false;
            this._recordingTemplateComboBox.SelectedIndexChanged += new EventHandler(this._recordingTemplateComboBox_SelectedIndexChanged);
            this._recordingTemplateComboBox.Click += new EventHandler(this._recordingTemplateComboBox_Click);
            //
            // DeviceTypeControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this._recordingTemplateComboBox);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this._nameLabel);
            this.Name = "DeviceTypeControl";
            this.Size = new Size(155, 133);
            this.Paint += new PaintEventHandler(this.DeviceControl_Paint);
            ((ISupportInitialize)this.pbImage).EndInit();
            this.ResumeLayout(false);
        }
    }

    public class RecordingTypesForm : BraneRix.UI.Core.DeviceManagementBaseDialog
    {
        /// <summary>
        /// Each handler returns the new or changed RecordingType; a null result leaves the list as
        /// it is.
        /// </summary>
        public delegate Lorvitor.ComponentModel.RecordingType AddRecordingTypeHandler();

        public delegate Lorvitor.ComponentModel.RecordingType AddRecordingTypeBasedOnHandler(Lorvitor.ComponentModel.RecordingType recordingType);

        public delegate Lorvitor.ComponentModel.RecordingType EditRecordingTypeHandler(Lorvitor.ComponentModel.RecordingType recordingType);

        /// <summary>
        /// Returning true tells the form to remove the selected row.
        /// </summary>
        public delegate bool DeleteRecordingTypeHandler(Lorvitor.ComponentModel.RecordingType recordingType);

        public event AddRecordingTypeHandler AddRecordingType;

        public event AddRecordingTypeBasedOnHandler AddRecordingTypeBasedOn;

        public event EditRecordingTypeHandler EditRecordingType;

        public event DeleteRecordingTypeHandler DeleteRecordingType;

        private IContainer components;
        private ListView _recordingTypesListView;
        private Button _cancelButton;
        private ColumnHeader columnHeader1;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel _removeButton;
        private LinkLabel _editButton;
        private LinkLabel _addButton;
        private LinkLabel _newBasedOnButton;
        private ColumnHeader columnHeader2;

        public RecordingTypesForm(IEnumerable<Lorvitor.ComponentModel.RecordingType> recordingTypes)
        {
            InitializeComponent();
            PopulateRecordingTypes(recordingTypes);
        }

        /// <summary>
        /// Clearing first means a repeated call replaces the rows instead of adding to them.
        /// BeginUpdate and EndUpdate batch the redraw.
        /// </summary>
        private void PopulateRecordingTypes(IEnumerable<Lorvitor.ComponentModel.RecordingType> recordingTypes)
        {
            _recordingTypesListView.BeginUpdate();
            _recordingTypesListView.Items.Clear();
            foreach (var recordingType in recordingTypes)
            {
                AddRecordingTypeToList(recordingType);
            }
            _recordingTypesListView.EndUpdate();
        }

        /// <summary>
        /// The RecordingType is kept in Tag so a selected row maps back to its object.
        /// </summary>
        private void AddRecordingTypeToList(Lorvitor.ComponentModel.RecordingType recordingType)
        {
            var item = new ListViewItem(recordingType.Name);
            item.SubItems.Add(recordingType.Description);
            var group = FindOrCreateGroup(recordingType.Type);
            item.Group = group;
            item.Tag = recordingType;
            _recordingTypesListView.Items.Add(item);
        }

        /// <summary>
        /// Groups are keyed by the enum's name, so the first item of a type creates the group with
        /// header text from RecordingTypeString, and later items of the same type join that group.
        /// </summary>
        private ListViewGroup FindOrCreateGroup(Lorvitor.ComponentModel.RecordingTypeEnum recordingTypeType)
        {
            var group = _recordingTypesListView.Groups[recordingTypeType.ToString()];
            if (group == null)
            {
                var headerText = Lorvitor.ComponentModel.RecordingType.RecordingTypeString(recordingTypeType);
                group = _recordingTypesListView.Groups.Add(recordingTypeType.ToString(), headerText);
            }
            return group;
        }

        private void _recordingTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// MultiSelect is off, so at most one item is selected. This gives null when nothing is
        /// selected or the Tag is not a RecordingType.
        /// </summary>
        private Lorvitor.ComponentModel.RecordingType SelectedRecordingType
        {
            get
            {
                if (_recordingTypesListView.SelectedItems.Count == 0)
                {
                    return null;
                }
                return _recordingTypesListView.SelectedItems[0].Tag as Lorvitor.ComponentModel.RecordingType;
            }
        }

        /// <summary>
        /// Copying is allowed for any selected type, but Global types cannot be edited or removed.
        /// </summary>
        private void UpdateControlStatus()
        {
            if (SelectedRecordingType != null)
            {
                _newBasedOnButton.Enabled = true;
                _editButton.Enabled = !SelectedRecordingType.Global;
                _removeButton.Enabled = !SelectedRecordingType.Global;
            }
            else
            {
                _newBasedOnButton.Enabled = false;
                _editButton.Enabled = false;
                _removeButton.Enabled = false;
            }
        }

        /// <summary>
        /// With no subscriber, clicking does nothing.
        /// </summary>
        private void _addButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (AddRecordingType != null)
            {
                var recordingType = AddRecordingType();
                if (recordingType != null)
                {
                    AddRecordingTypeToList(recordingType);
                }
            }
        }

        /// <summary>
        /// The row is removed only when a handler exists and returns true for the selected type.
        /// </summary>
        private void _removeButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DeleteRecordingType != null && DeleteRecordingType(SelectedRecordingType))
            {
                _recordingTypesListView.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// The returned object may differ from the selected one, so the row is found by matching
        /// Id. Its text, description and Tag are then replaced in place.
        /// </summary>
        private void _editButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (EditRecordingType != null)
            {
                var recordingType = EditRecordingType(SelectedRecordingType);
                if (recordingType != null)
                {
                    foreach (ListViewItem item in _recordingTypesListView.Items)
                    {
                        if (((Lorvitor.ComponentModel.RecordingType) item.Tag).Id == SelectedRecordingType.Id)
                        {
                            item.Text = recordingType.Name;
                            item.SubItems[1].Text = recordingType.Description;
                            item.Tag = recordingType;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selected type is passed as the template, and a non-null result is added as a new row
        /// under its own group.
        /// </summary>
        private void _newBasedOnButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (AddRecordingTypeBasedOn != null)
            {
                var recordingType = AddRecordingTypeBasedOn(SelectedRecordingType);
                if (recordingType != null)
                {
                    AddRecordingTypeToList(recordingType);
                }
            }
        }

        /// <summary>
        /// Double-clicking acts as Edit only when Edit is enabled, so Global types cannot be opened
        /// this way.
        /// </summary>
        private void _recordingTypesListView_DoubleClick(object sender, EventArgs e)
        {
            if (_editButton.Enabled && SelectedRecordingType != null)
            {
                _editButton_LinkClicked(sender, new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()));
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

        /// <summary>
        /// The list shows details in ascending order by item text, with single, full-row selection.
        /// The cancel button is the form's CancelButton, so Esc closes the form with
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordingTypesForm));
            this._recordingTypesListView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this._cancelButton = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._addButton = new LinkLabel();
            this._newBasedOnButton = new LinkLabel();
            this._editButton = new LinkLabel();
            this._removeButton = new LinkLabel();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this._cancelButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this._cancelButton, 0);
            this.panel1.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            //
            // _recordingTypesListView
            //
            resources.ApplyResources(this._recordingTypesListView, "_recordingTypesListView");
            this._recordingTypesListView.BorderStyle = BorderStyle.None;
            this._recordingTypesListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this._recordingTypesListView.FullRowSelect = true;
            this._recordingTypesListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._recordingTypesListView.HideSelection = false;
            this._recordingTypesListView.MultiSelect = false;
            this._recordingTypesListView.Name = "_recordingTypesListView";
            this._recordingTypesListView.Sorting = SortOrder.Ascending;
            this._recordingTypesListView.UseCompatibleStateImageBehavior = false;
            this._recordingTypesListView.View = View.Details;
            this._recordingTypesListView.SelectedIndexChanged += new EventHandler(this._recordingTemplatesListView_SelectedIndexChanged);
            this._recordingTypesListView.DoubleClick += new EventHandler(this._recordingTypesListView_DoubleClick);
            //
            // columnHeader1
            //
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            //
            // columnHeader2
            //
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            //
            // _cancelButton
            //
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            //
            // flowLayoutPanel1
            //
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._addButton);
            this.flowLayoutPanel1.Controls.Add(this._newBasedOnButton);
            this.flowLayoutPanel1.Controls.Add(this._editButton);
            this.flowLayoutPanel1.Controls.Add(this._removeButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            //
            // _addButton
            //
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this._addButton.LinkColor = Color.RoyalBlue;
            this._addButton.Name = "_addButton";
            this._addButton.TabStop = true;
            this._addButton.LinkClicked += new LinkLabelLinkClickedEventHandler(this._addButton_LinkClicked);
            //
            // _newBasedOnButton
            //
            resources.ApplyResources(this._newBasedOnButton, "_newBasedOnButton");
            this._newBasedOnButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this._newBasedOnButton.LinkColor = Color.RoyalBlue;
            this._newBasedOnButton.Name = "_newBasedOnButton";
            this._newBasedOnButton.TabStop = true;
            this._newBasedOnButton.LinkClicked += new LinkLabelLinkClickedEventHandler(this._newBasedOnButton_LinkClicked);
            //
            // _editButton
            //
            resources.ApplyResources(this._editButton, "_editButton");
            this._editButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this._editButton.LinkColor = Color.RoyalBlue;
            this._editButton.Name = "_editButton";
            this._editButton.TabStop = true;
            this._editButton.LinkClicked += new LinkLabelLinkClickedEventHandler(this._editButton_LinkClicked);
            //
            // _removeButton
            //
            resources.ApplyResources(this._removeButton, "_removeButton");
            this._removeButton.LinkBehavior = LinkBehavior.HoverUnderline;
            this._removeButton.LinkColor = Color.RoyalBlue;
            this._removeButton.Name = "_removeButton";
            this._removeButton.TabStop = true;
            this._removeButton.LinkClicked += new LinkLabelLinkClickedEventHandler(this._removeButton_LinkClicked);
            //
            // RecordingTypesForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._recordingTypesListView);
            this.Name = "RecordingTypesForm";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this._recordingTypesListView, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
