/*
 * Edits the application's signal types on a settings page by working on a list of SignalTypeInfo
 * entries instead of the live types. InitializeSettings fills that list with one working type per
 * application type, each paired with its original. It then builds the grouped list view and the
 * main-type combo from the list. Selecting a row loads the three combos, and their Validating
 * handlers write edits into the working type when focus leaves. The add button leads to an entry
 * with no original, and the remove button flags an entry as deleted. OnApply walks the list once
 * and removes, adds or updates the application's types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Properties;

using Strings = BraneRix.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Settings
{
    public class SignalTypeEditor2 : SettingsPage
    {
        private ComponentModel.IWorkspace _workspace;
        /// <summary>
        /// Supplied by the caller. CopyTypes appends to it without clearing it, and entries flagged
        /// Deleted stay in it so OnApply can still remove their originals.
        /// </summary>
        private List<SignalTypeInfo> _types;
        /// <summary>
        /// Set by the add button and cleared on every main-type Validating. A new entry is
        /// therefore created only if the first main-type value accepted after pressing add is a
        /// real name.
        /// </summary>
        private bool _isNewType;


        public SignalTypeEditor2(ComponentModel.IWorkspace workspace, List<SignalTypeInfo> types)
        {
            InitializeComponent();

            _workspace = workspace;
            _types = types;
            _addTypeButton.AutoSize = true;
            _removeTypeButton.AutoSize = true;
        }

        public override string Heading
        {
            get
            {
                return Strings.SignalTypesText;
            }
        }

        public override Image Image
        {
            get
            {
                return Properties.Resources.Edit_32_n_p;
            }
        }

        /// <summary>
        /// The entry's state picks the action. Deleted with an original removes the live type, and
        /// deleted without one is dropped. No original means the type was created on this page and
        /// is added. Otherwise the working type's parts are copied back onto the live one. A type
        /// added and then removed before applying never reaches the application.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
            foreach (SignalTypeInfo info in _types)
            {
                if (info.Deleted)
                {
                    if (info.OriginalType != null)
                    {
                        _workspace.Application.SignalTypes.RemoveType(info.OriginalType);
                    }
                }
                else if (info.OriginalType == null)
                {
                    _workspace.Application.SignalTypes.AddType(info.Type);
                }
                else
                {
                    info.UpdateOriginal();
                }
            }
        }


        /// <summary>
        /// Each working type comes from CreateType with the live type's FullType, so edits on this
        /// page touch only the working type until OnApply.
        /// </summary>
        private void CopyTypes()
        {
            ComponentModel.SignalType[] types = _workspace.Application.SignalTypes.Types;
            foreach (ComponentModel.SignalType type in types)
            {
                _types.Add(new SignalTypeInfo(_workspace.Application.SignalTypes.CreateType(type.FullType), type, false));
            }
        }

        /// <summary>
        /// The groups must exist before Populatetypes looks them up by key. Sorting first puts the
        /// groups and the combo items in sorted order.
        /// </summary>
        private void PopulateSignalTypes()
        {
            _signalTypesListView.SuspendLayout();
            string[] mainTypes = SignalTypeInfo.GetMainTypes(_types);
            Array.Sort(mainTypes);
            CreateGroups(mainTypes);
            PopulateMainCombo(mainTypes);
            Populatetypes();
            _signalTypesListView.ResumeLayout();
        }

        private void PopulateMainCombo(string[] mainTypes)
        {
            _mainTypeComboBox.Items.Clear();
            foreach (string type in mainTypes)
            {
                _mainTypeComboBox.Items.Add(type);
            }
        }

        private void Populatetypes()
        {
            _signalTypesListView.Items.Clear();
            foreach (SignalTypeInfo info in _types)
            {
                if (!info.Deleted)
                {
                    // Groups were keyed by GetMainType of each main type, so the same truncation
                    // is applied here to find the item's group.
                    ListViewGroup group = _signalTypesListView.Groups[GetMainType(info.Type.MainType)];
                    ListViewItem item = _signalTypesListView.Items.Add(info.Type.FullType);
                    item.Tag = info;
                    item.Group = group;
                }
            }
        }

        /// <summary>
        /// Returns the text before the first dot, so "A.b" gives "A". With no dot, or with a dot at
        /// position 0 as in ".b", the whole string is returned.
        /// </summary>
        private string GetMainType(string p)
        {
            int pos = p.IndexOf(".");
            if (pos > 0)
            {
                return p.Substring(0, pos);
            }
            return p;
        }

        private void CreateGroups(string[] mainTypes)
        {
            _signalTypesListView.Groups.Clear();
            foreach (string type in mainTypes)
            {
                string maintype = GetMainType(type);
                _signalTypesListView.Groups.Add(maintype, maintype);
            }
        }

        /// <summary>
        /// Only the first selected item is used. PopulateSubTypes runs before the sub-type text is
        /// set, so the drop-down lists match the selected main type.
        /// </summary>
        private void _signalTypesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_signalTypesListView.SelectedItems.Count > 0)
            {
                SignalTypeInfo info = _signalTypesListView.SelectedItems[0].Tag as SignalTypeInfo;
                if (info != null)
                {
                    _mainTypeComboBox.Text = info.Type.MainType;
                    _mainTypeComboBox.Enabled = true;
                    PopulateSubTypes(info.Type.MainType);
                    _subTypeComboBox.Text = info.Type.SubType;
                    _subTypeComboBox.Enabled = true;
                    _referenceComboBox.Text = info.Type.Reference;
                    _referenceComboBox.Enabled = true;
                }
                else
                {
                    DisableCombos();
                }
            }
            else
            {
                DisableCombos();
            }
        }

        /// <summary>
        /// Both the sub-type and the reference lists are given the sub-types of entries under the
        /// same main type. Matching ignores case and does not skip entries flagged Deleted.
        /// </summary>
        private void PopulateSubTypes(string maintype)
        {
            _subTypeComboBox.Items.Clear();
            _referenceComboBox.Items.Clear();

            SignalTypeInfo[] subs = SignalTypeInfo.FindFromMainType(maintype, _types);
            foreach (SignalTypeInfo info in subs)
            {
                _subTypeComboBox.Items.Add(info.Type.SubType);
                _referenceComboBox.Items.Add(info.Type.SubType);
            }
        }

        private void DisableCombos()
        {
            _mainTypeComboBox.Text = string.Empty;
            _mainTypeComboBox.Enabled = false;
            _subTypeComboBox.Text = string.Empty;
            _subTypeComboBox.Enabled = false;
            _referenceComboBox.Text = string.Empty;
            _referenceComboBox.Enabled = false;
        }

        private void EnableCombos()
        {
            _mainTypeComboBox.Enabled = true;
            _subTypeComboBox.Enabled = true;
            _referenceComboBox.Enabled = true;
        }

        /// <summary>
        /// In add mode, an empty value or the placeholder left by the add button creates nothing.
        /// Any other value creates an entry with no original, which OnApply later adds; the view is
        /// then rebuilt and the new entry selected. Outside add mode, a changed main type moves the
        /// selected entry to another group, so the whole view is rebuilt and the entry reselected.
        /// Either way, add mode ends here and the sub-type lists are refreshed for the typed main
        /// type.
        /// </summary>
        private void _mainTypeComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_isNewType)
            {
                if (!string.IsNullOrEmpty(_mainTypeComboBox.Text) && _mainTypeComboBox.Text != Strings.NewMarkerGroup)
                {
                    SignalTypeInfo info = new SignalTypeInfo(_workspace.Application.SignalTypes.CreateType(_mainTypeComboBox.Text), null, false);
                    _types.Add(info);
                    _isNewType = false;
                    PopulateSignalTypes();
                    SelectFromTag(info);
                }
            }
            else
            {
                if (_signalTypesListView.SelectedItems.Count > 0)
                {
                    SignalTypeInfo info = _signalTypesListView.SelectedItems[0].Tag as SignalTypeInfo;
                    if (info != null)
                    {
                        if (info.Type.MainType != _mainTypeComboBox.Text)
                        {
                            info.Type.MainType = _mainTypeComboBox.Text;
                            PopulateSignalTypes();
                            SelectFromTag(info);
                        }
                    }
                }
            }
            _isNewType = false;
            PopulateSubTypes(_mainTypeComboBox.Text);
        }

        /// <summary>
        /// Matches each item's Tag by reference. Setting Selected raises SelectedIndexChanged,
        /// which reloads the combos for the entry that was found.
        /// </summary>
        private void SelectFromTag(object type)
        {
            foreach (ListViewItem item in _signalTypesListView.Items)
            {
                if (type == item.Tag)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Only prepares the combos; the entry itself is created in the main-type Validating
        /// handler once focus leaves. Selecting all the text lets typing replace the placeholder.
        /// </summary>
        private void _addTypeButton_Click(object sender, EventArgs e)
        {
            _mainTypeComboBox.Text = Strings.NewMarkerGroup;
            _mainTypeComboBox.Focus();
            _mainTypeComboBox.SelectAll();
            _isNewType = true;
            EnableCombos();
            _subTypeComboBox.ResetText();
            _subTypeComboBox.Items.Clear();
            _referenceComboBox.ResetText();
            _referenceComboBox.Items.Clear();
        }

        /// <summary>
        /// The entry is flagged Deleted and kept in the list because OnApply needs its original.
        /// Its group and main-type combo item remain until the next rebuild.
        /// </summary>
        private void _removeTypeButton_Click(object sender, EventArgs e)
        {
            if (_signalTypesListView.SelectedItems.Count > 0)
            {
                SignalTypeInfo info = _signalTypesListView.SelectedItems[0].Tag as SignalTypeInfo;
                if (info != null)
                {
                    info.Deleted = true;
                    _signalTypesListView.SelectedItems[0].Remove();
                }
            }
        }

        /// <summary>
        /// The row text is reset from FullType because FullType is what Populatetypes displays.
        /// </summary>
        private void _subTypeComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_signalTypesListView.SelectedItems.Count > 0)
            {
                SignalTypeInfo info = _signalTypesListView.SelectedItems[0].Tag as SignalTypeInfo;
                if (info != null)
                {
                    if (info.Type.SubType != _subTypeComboBox.Text)
                    {
                        info.Type.SubType = _subTypeComboBox.Text;
                        _signalTypesListView.SelectedItems[0].Text = info.Type.FullType;
                    }
                }
            }
        }

        private void _referenceComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_signalTypesListView.SelectedItems.Count > 0)
            {
                SignalTypeInfo info = _signalTypesListView.SelectedItems[0].Tag as SignalTypeInfo;
                if (info != null)
                {
                    if (info.Type.Reference != _referenceComboBox.Text)
                    {
                        info.Type.Reference = _referenceComboBox.Text;
                        _signalTypesListView.SelectedItems[0].Text = info.Type.FullType;
                    }
                }
            }
        }

        public override int HelpID
        {
            get
            {
                return 1045;
            }
        }

        /// <summary>
        /// CopyTypes must run first, since PopulateSignalTypes reads the list it fills.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            CopyTypes();
            PopulateSignalTypes();
        }

        # region Component designer

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three combos commit edits through Validating handlers, which run when focus leaves a
        /// combo and not on each keystroke.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalTypeEditor2));
            this._signalTypesListView = new ListViewX();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._addTypeButton = new System.Windows.Forms.Button();
            this._removeTypeButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._referenceComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._subTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._mainTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _signalTypesListView
            // 
            this._signalTypesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._signalTypesListView.FullRowSelect = true;
            this._signalTypesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._signalTypesListView.HideSelection = false;
            resources.ApplyResources(this._signalTypesListView, "_signalTypesListView");
            this._signalTypesListView.MultiSelect = false;
            this._signalTypesListView.Name = "_signalTypesListView";
            this._signalTypesListView.OwnerDraw = true;
            this._signalTypesListView.UseCompatibleStateImageBehavior = false;
            this._signalTypesListView.View = System.Windows.Forms.View.Details;
            this._signalTypesListView.SelectedIndexChanged += new System.EventHandler(this._signalTypesListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _addTypeButton
            // 
            resources.ApplyResources(this._addTypeButton, "_addTypeButton");
            this._addTypeButton.Name = "_addTypeButton";
            this._addTypeButton.UseVisualStyleBackColor = true;
            this._addTypeButton.Click += new System.EventHandler(this._addTypeButton_Click);
            // 
            // _removeTypeButton
            // 
            resources.ApplyResources(this._removeTypeButton, "_removeTypeButton");
            this._removeTypeButton.Name = "_removeTypeButton";
            this._removeTypeButton.UseVisualStyleBackColor = true;
            this._removeTypeButton.Click += new System.EventHandler(this._removeTypeButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._referenceComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._subTypeComboBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._mainTypeComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _referenceComboBox
            // 
            resources.ApplyResources(this._referenceComboBox, "_referenceComboBox");
            this._referenceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._referenceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._referenceComboBox.FormattingEnabled = true;
            this._referenceComboBox.Name = "_referenceComboBox";
            this._referenceComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._referenceComboBox_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _subTypeComboBox
            // 
            resources.ApplyResources(this._subTypeComboBox, "_subTypeComboBox");
            this._subTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this._subTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._subTypeComboBox.FormattingEnabled = true;
            this._subTypeComboBox.Name = "_subTypeComboBox";
            this._subTypeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._subTypeComboBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _mainTypeComboBox
            // 
            resources.ApplyResources(this._mainTypeComboBox, "_mainTypeComboBox");
            this._mainTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this._mainTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._mainTypeComboBox.FormattingEnabled = true;
            this._mainTypeComboBox.Name = "_mainTypeComboBox";
            this._mainTypeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._mainTypeComboBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._addTypeButton);
            this.flowLayoutPanel1.Controls.Add(this._removeTypeButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // SignalTypeEditor2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._signalTypesListView);
            this.Name = "SignalTypeEditor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private ListViewX _signalTypesListView;
        private Button _addTypeButton;
        private Button _removeTypeButton;
        private GroupBox groupBox1;
        private ComboBox _mainTypeComboBox;
        private Label label1;
        private ComboBox _referenceComboBox;
        private Label label3;
        private ComboBox _subTypeComboBox;
        private Label label2;
        private ColumnHeader columnHeader1;
        private FlowLayoutPanel flowLayoutPanel1;

        # endregion
    }

    /// <summary>
    /// Pairs the working SignalType that the page edits with the live type it came from. A null
    /// original marks a type created on the page.
    /// </summary>
    public class SignalTypeInfo
    {
        public SignalTypeInfo(ComponentModel.SignalType type, ComponentModel.SignalType original, bool isGlobal)
        {
            Type = type;
            OriginalType = original;
            IsGlobal = isGlobal;
        }


        public ComponentModel.SignalType OriginalType { get; private set; }
        public ComponentModel.SignalType Type { get; private set; }

        public bool IsGlobal { get; private set; }
        public bool Deleted { get; set; }


        /// <summary>
        /// Requires a non-null OriginalType; OnApply calls it only for entries that have one.
        /// </summary>
        internal void UpdateOriginal()
        {
            OriginalType.MainType = Type.MainType;
            OriginalType.SubType = Type.SubType;
            OriginalType.Reference = Type.Reference;
        }

        /// <summary>
        /// Returns distinct main types in first-seen order, including those of deleted entries. The
        /// duplicate check is case-sensitive, so "EEG" and "eeg" both appear, while
        /// FindFromMainType treats them as one.
        /// </summary>
        internal static string[] GetMainTypes(List<SignalTypeInfo> _types)
        {
            List<string> namelist = new List<string>();
            foreach (SignalTypeInfo type in _types)
            {
                if (!namelist.Contains(type.Type.MainType))
                {
                    namelist.Add(type.Type.MainType);
                }
            }
            return namelist.ToArray();
        }

        internal static SignalTypeInfo[] FindFromMainType(string mainType, List<SignalTypeInfo> types)
        {
            List<SignalTypeInfo> subs = new List<SignalTypeInfo>();
            foreach (SignalTypeInfo type in types)
            {
                if (string.Compare(mainType, type.Type.MainType, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    subs.Add(type);
                }
            }
            return subs.ToArray();
        }
    }
}
