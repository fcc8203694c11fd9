/*
 * Provides a settings page for editing marker groups: a sorted list of groups, a tri-state tree of
 * marker classes and their types, an ordered list of the types in the selected group, and text
 * boxes for the group's name and templates. Edits are buffered in MarkerGroupInfo objects held in
 * mMarkerGroupsList and are only passed to the application's marker type manager in OnApply.
 * MarkerClassInfo buffers edits to a marker class in the same way until its ApplyChanges runs.
 * InitializeSettings must run first to load the groups and build the tree. OnSetActive then
 * rebuilds the tree and re-syncs the controls with the selected group, and m_ignoreSelection keeps
 * AfterCheck from editing a group while the tree is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.MarkerTypes;

using CommonStrings = BraneRix.CommonStrings.ApplicationModel.Properties.Resources;
using ApplicationModelResources = BraneRix.ApplicationModel.Properties.Resources;


namespace BraneRix.UI.Forms.Settings
{
	/// <summary>
	/// Editable copy of a marker class's name, scoring flag, properties and types, held until
	/// ApplyChanges writes them to a real IMarkerClass.
	/// </summary>
	public class MarkerClassInfo
	{
		/// <summary>
		/// Represents a class that does not exist yet: mMc stays null, so ApplyChanges asks the
		/// manager to create one.
		/// </summary>
		public MarkerClassInfo()
		{
			mMc = null;
			mClassName = string.Empty;
			mOrigClassName = string.Empty;
			mIsScoring = false;
			mMprops = new MarkerProperties(null);
		}

		/// <summary>
		/// Takes its starting values from an existing class. The properties are moved with
		/// ApplyProperties, the reverse of the call in ApplyChanges. Each type is wrapped in a
		/// MarkerTypeInfo that keeps this object as its owner.
		/// </summary>
		public MarkerClassInfo(IMarkerClass mc)
		{
			mMc = mc;
			mOrigClassName = mc.Name;
			mClassName = mc.Name;
			mIsScoring = mc.IsScoring;
			mMprops = new MarkerProperties(null);
			mc.Properties.ApplyProperties(mMprops);

			foreach (IMarkerTypeInfo mti in mc.Types)
				mTypes.Add(new MarkerTypeInfo(this, mti));
		}
        
		public bool Deleted
		{
			get { return mDeleted;; }
			set { mDeleted = value;; }
		}
        
		public bool IsScoring
		{
			get { return mIsScoring;; }
			set { mIsScoring = value;; }
		}

		public string Name
		{
			get { return mClassName;; }
			set { mClassName = value;; }
		}

		public MarkerProperties Properties
		{
			get { return mMprops;; }
		}

		public List<MarkerTypeInfo> Types
		{
			get { return mTypes;; }
		}

		bool mDeleted;
		bool mIsScoring;
		string mClassName;
		string mOrigClassName;
		MarkerProperties mMprops;
		IMarkerClass mMc;

		List<MarkerTypeInfo> mTypes = new List<MarkerTypeInfo>();

		/// <summary>
		/// A deleted class is removed only if it is backed by a real class, so a new class that was
		/// then deleted is dropped. Otherwise the class is created if needed, and the name, scoring
		/// flag and properties are written before each type applies itself to the class.
		/// </summary>
		internal void ApplyChanges(IMarkerTypeManager mtManager)
		{
			if (mDeleted)
			{
				if (mMc != null)
					mtManager.RemoveClass(mMc);
			}
			else
			{
				if (mMc == null)
					mMc = mtManager.AddClass();

				mMc.Name = mClassName;
				mMc.IsScoring = mIsScoring;
				mMprops.ApplyProperties(mMc.Properties);

				foreach (MarkerTypeInfo info in mTypes)
					info.ApplyChanges(mMc);
			}
		}
	}

	/// <summary>
	/// Settings page that edits marker groups and the marker types each group holds, in order.
	/// </summary>
	public class MarkerGroupEditor : SettingsPage 
	{
		IWorkspace mWorkspace;
		bool m_ignoreSelection;
		/// <summary>
		/// Shared with the caller rather than copied, and SetStrings sorts it in place by name.
		/// </summary>
		List<MarkerClassInfo> mClasses;
		/// <summary>
		/// Holds every group loaded or added, including deleted ones, which stay here with Deleted
		/// set so that OnApply still reaches them.
		/// </summary>
		List<MarkerGroupInfo> mMarkerGroupsList = new List<MarkerGroupInfo>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="workspace">The workspace</param>
		public MarkerGroupEditor(IWorkspace workspace, List<MarkerClassInfo> classes) 
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            mClasses = classes;
			mWorkspace = workspace;

            mMarkerGroups.Sorting = SortOrder.Ascending;
            // All group items go into this one ListViewGroup, which FillListView finds by the same
            // resource key.
            mMarkerGroups.Groups.Add(new ListViewGroup(ApplicationModelResources.Markers, CommonStrings.Groups));
            btnAddGroup.AutoSize = true;
            btnDelGroup.AutoSize = true;
		}

		public override int HelpID
		{
			get { return 2101; }
		}

		#region Local Functions

		/// <summary>
		/// If the current thread principal is not in the Administrator role, every editing control
		/// is disabled, so the page is read-only for that user.
		/// </summary>
		private void CheckDeleteControls()
		{
			if (!System.Threading.Thread.CurrentPrincipal.IsInRole("Administrator"))
			{
				btnAddGroup.Enabled = false;
				btnDelGroup.Enabled = false;
				btnRemoveType.Enabled = false;
				btnMoveDown.Enabled = false;
				btnMoveUp.Enabled = false;
				mTreeView.Enabled = false;
				mRepTemplate.Enabled = false;
				mGroupName.Enabled = false;
				mRepTemplateDesc.Enabled = false;
			}
		}
        /// <summary>
        /// Appends without clearing, so calling it twice would list each group twice.
        /// </summary>
        private void MarkerList(IMarkerGroup[] markerGroups)
        {
            foreach (IMarkerGroup mg in markerGroups)
            {
                mMarkerGroupsList.Add(new MarkerGroupInfo(mg));
            }
        }

        /// <summary>
        /// Rebuilds the group list from mMarkerGroupsList with no item selected, then sorts it
        /// ascending by text.
        /// </summary>
        private void RefreshList()
        {
            mMarkerGroups.BeginUpdate();
            mMarkerGroups.Items.Clear();

            foreach (MarkerGroupInfo mgi in mMarkerGroupsList)
                FillListView(mgi, false);

            mMarkerGroups.Sort();
            mMarkerGroups.EndUpdate();
        }

        private void FillListView(MarkerGroupInfo mgi,  bool select) 
		{
            // A group with a null or empty name is shown with the no-name label, but its stored
            // name stays empty.
            ListViewItem item = mMarkerGroups.Items.Add((string.IsNullOrEmpty(mgi.GroupName) ? CommonStrings.NoNameLabel : mgi.GroupName));
			item.Group = mMarkerGroups.Groups[ApplicationModelResources.Markers];
			item.Tag = mgi;

			if (select)
				item.Selected = true;
		}

		#endregion

		public override string Text
		{
			get { return CommonStrings.MarkerGroupsLabel; }
		}

		public override Image Image
		{
			get { return BitmapLoader.Markers; }
		}

		/// <summary>
		/// SetStrings resets every type node to unchecked, so FillControls must follow it to
		/// restore the checks for the selected group.
		/// </summary>
		public override void OnSetActive()
		{
			SetStrings();
			FillControls(GetCurrentGroup());
		}

		public override void OnKillActive()
		{
		}

		/// <summary>
		/// Synchronize the settings.
		/// </summary>
		public override async System.Threading.Tasks.Task OnApply()
		{
            foreach (MarkerGroupInfo mgi in mMarkerGroupsList)
            {
                mgi.ApplyChanges(mWorkspace.Application.MarkerTypes);
            }
		}

		void SetStrings()
		{
			// Set while nodes are rebuilt so that mTreeView_AfterCheck ignores the SetChecked
			// calls below.
			m_ignoreSelection = true;

			List<MarkerClassInfo> mclist = mClasses;
			mclist.Sort(delegate(MarkerClassInfo mc1, MarkerClassInfo mc2) { return string.Compare(mc1.Name, mc2.Name, StringComparison.CurrentCultureIgnoreCase); });

			mTreeView.BeginUpdate();
			mTreeView.Nodes.Clear();
			mTreeView.SuspendLayout();

			foreach (MarkerClassInfo mci in mclist)
			{
				TreeNode mcNode = mTreeView.Nodes.Add(mci.Name);
				mcNode.Tag = mci;

				foreach (MarkerTypeInfo mti in mci.Types)
				{
					// A type with no classification is shown under the default label. The node's
					// Tag holds the full type string, which later lookups match against.
					string className = mti.Classification;

					if (string.IsNullOrEmpty(className))
						className = CommonStrings.DefaultLabel;

					TreeNode mtNode = mcNode.Nodes.Add(className);
					mtNode.Tag = mti.FullType;

					mTreeView.SetChecked(mtNode, TriStateTreeView.CheckState.Unchecked);
				}
			}

			mTreeView.ResumeLayout();
			mTreeView.EndUpdate();

			m_ignoreSelection = false;
		}
        
		/// <summary>
		/// The new group is listed and selected, and then the second tab (tabDetails, per the order
		/// in InitializeComponent) is shown so the user can enter its template.
		/// </summary>
		void btnAddGroup_Click(object sender, System.EventArgs e)
		{
            MarkerGroupInfo mci = new MarkerGroupInfo();
			mMarkerGroupsList.Add(mci);
			FillListView(mci, true);
			tabControl1.SelectedTab = tabControl1.TabPages[1];
			mRepTemplate.Focus();
		}

		private void mRepTemplate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MarkerGroupInfo mci = GetCurrentGroup();

			if (mci != null)
			{
				mci.RepTemplate = mRepTemplate.Text;
				// An unnamed group takes the template text as its name, both in the model and in
				// the selected list item.
				if (string.IsNullOrEmpty(mGroupName.Text))
				{
					mGroupName.Text = mRepTemplate.Text;
					mci.GroupName = mRepTemplate.Text;
					mMarkerGroups.SelectedItems[0].Text = mRepTemplate.Text;
				}
			}
		}

		private void mGroupName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MarkerGroupInfo mci = GetCurrentGroup();

			if (mci != null)
			{
				mci.GroupName = mGroupName.Text;
				mMarkerGroups.SelectedItems[0].Text = mci.GroupName;
			}
		}

		private void mRepTemplateDesc_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MarkerGroupInfo mci = GetCurrentGroup();

			if (mci != null)
				mci.RepTemplateDesc = mRepTemplateDesc.Text;
		}

		private void mGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			MarkerGroupInfo mci = GetCurrentGroup();

			if (mci != null)
				FillControls(mci);
			else
			{
				mGroupTypes.Items.Clear();
				ClearMarkerTypeSelection();
			}
		}
        
		/// <summary>
		/// Unchecks only second-level type nodes; class nodes are left to the tree's own tri-state
		/// handling.
		/// </summary>
		void ClearMarkerTypeSelection()
		{
			foreach (TreeNode node in mTreeView.Nodes)
				foreach (TreeNode child in node.Nodes)
					mTreeView.SetChecked(child, TriStateTreeView.CheckState.Unchecked);
		}

		void FillControls(MarkerGroupInfo mgInfo)
		{
			if (mgInfo != null)
			{
				mRepTemplate.Text = mgInfo.RepTemplate;
				mGroupName.Text = mgInfo.GroupName;
				mRepTemplateDesc.Text = mgInfo.RepTemplateDesc;
				FillListBox(mgInfo);
				SetMarkerTypeSelection(mgInfo);
			}
			else
			{
				mGroupTypes.Items.Clear();
				SetMarkerTypeSelection(null);
			}
		}

		void FillListBox(MarkerGroupInfo mgInfo)
		{
			mGroupTypes.Items.Clear();

			foreach (string markerType in mgInfo.MarkerTypes)
				AddTypeToListBox(markerType);
		}

		/// <summary>
		/// With a null group, every type node is unchecked; otherwise a node is checked when its
		/// full-type tag is in the group.
		/// </summary>
		void SetMarkerTypeSelection(MarkerGroupInfo mgInfo)
		{
			mTreeView.SuspendLayout();

			foreach (TreeNode node in mTreeView.Nodes)
			{
				foreach (TreeNode child in node.Nodes)
				{
					if (mgInfo != null && mgInfo.ContainsMarkerType(child.Tag as string))
						mTreeView.SetChecked(child, TriStateTreeView.CheckState.Checked);
					else
						mTreeView.SetChecked(child, TriStateTreeView.CheckState.Unchecked);
				}
			}

			mTreeView.ResumeLayout();
		}

		/// <summary>
		/// Does nothing if an item with the same type tag is already listed. The first column shows
		/// the type's label when the type is known, otherwise the raw type string, and the second
		/// column always shows the type string.
		/// </summary>
		void AddTypeToListBox(string markerType)
		{
			foreach (ListViewItem item in mGroupTypes.Items)
				if (markerType.Equals(item.Tag))
					return;

			MarkerTypeInfo mti = GetMarkerTypeInfo(markerType);
			ListViewItem typeItem = new ListViewItem(mti != null ? mti.Properties.Label : markerType);
			typeItem.SubItems.Add(markerType);
            typeItem.Tag = markerType;
			mGroupTypes.Items.Add(typeItem);
		}

		/// <summary>
		/// Linear search over all classes for the first type whose FullType matches; returns null
		/// when none does.
		/// </summary>
		MarkerTypeInfo GetMarkerTypeInfo(string markerType)
		{
			foreach (MarkerClassInfo mci in mClasses)
				foreach (MarkerTypeInfo mti in mci.Types)
					if (mti.FullType == markerType)
						return mti;

			return null;
		}

		void mTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Acts only on leaf (type) nodes, outside a rebuild, and only while a group is
			// selected. A checked leaf adds its type to both the group and the list; an unchecked
			// leaf removes it from both.
			if (e.Node.Nodes.Count == 0 && !m_ignoreSelection && mMarkerGroups.SelectedItems.Count > 0)
			{
                MarkerGroupInfo mgInfo = mMarkerGroups.SelectedItems[0].Tag as MarkerGroupInfo;

				if (mgInfo != null)
				{
					if (mTreeView.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked)
					{
						mgInfo.AddMarkerType(e.Node.Tag as string);
						AddTypeToListBox(e.Node.Tag as string);
					}
					else
					{
						mgInfo.RemoveMarkerType(e.Node.Tag as string);
						RemoveType(e.Node.Tag as string);
					}
				}
			}
		}

		private void RemoveType(string markerType)
		{
			if (markerType != null)
			{
				foreach (ListViewItem item in mGroupTypes.Items)
				{
					if (markerType.Equals(item.Tag))
						item.Remove();
				}
			}
		}

		/// <summary>
		/// Cancels any check change while no group is selected.
		/// </summary>
		void mTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (mMarkerGroups.SelectedItems.Count == 0)
				e.Cancel = true;
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveTypeDown();
		}

        private void btnMoveUp_Click(object sender, EventArgs e)
		{
            MoveTypeUp();
		}

        private void btnRemoveType_Click(object sender, EventArgs e)
		{
            RemoveSelectedType();
		}

		/// <summary>
		/// Ctrl+Up and Ctrl+Down reorder the selected type, and Delete removes it. Users outside
		/// the Administrator role get none of these keys.
		/// </summary>
		private void listTypes_KeyDown(object sender, KeyEventArgs e)
		{
			if (!System.Threading.Thread.CurrentPrincipal.IsInRole("Administrator"))
				return;

			if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
                        MoveTypeUp();
						break;

					case Keys.Down:
                        MoveTypeDown();
						break;
				}
			}
			else if (e.KeyCode == Keys.Delete)
			{
				RemoveSelectedType();
			}
		}

        /// <summary>
        /// The list and the group's MarkerTypes are moved together, so they must stay
        /// index-aligned. For example, with 3 types and index 1 selected, newIndex is 2 and the
        /// type moves. With index 2 selected, newIndex is 3, which is not less than 3, so nothing
        /// moves.
        /// </summary>
        private void MoveTypeDown()
        {
            MarkerGroupInfo mgInfo = GetCurrentGroup();
            if ((mgInfo != null) && (mGroupTypes.SelectedItems.Count != 0))
            {
                ListViewItem item = mGroupTypes.SelectedItems[0];
                int index = item.Index;
                int newIndex = Math.Min(index + 1, mGroupTypes.Items.Count);

                if (newIndex < mGroupTypes.Items.Count)
                {
                    mGroupTypes.Items.RemoveAt(index);
                    mgInfo.MarkerTypes.RemoveAt(index);
                    mGroupTypes.Items.Insert(newIndex, item);
                    mgInfo.MarkerTypes.Insert(newIndex, item.Tag as string);
                }
            }
        }

        /// <summary>
        /// Index 0 gives newIndex 0, so the item is removed and reinserted in place, leaving the
        /// order unchanged. Index 2 gives newIndex 1.
        /// </summary>
        private void MoveTypeUp()
        {
            MarkerGroupInfo mgInfo = GetCurrentGroup();
            if ((mgInfo != null) && (mGroupTypes.SelectedItems.Count != 0))
            {
                ListViewItem item = mGroupTypes.SelectedItems[0];
                int index = item.Index;
                int newIndex = Math.Max(0, index - 1);

                if (newIndex >= 0)
                {
                    mGroupTypes.Items.RemoveAt(index);
                    mgInfo.MarkerTypes.RemoveAt(index);
                    mGroupTypes.Items.Insert(newIndex, item);
                    mgInfo.MarkerTypes.Insert(newIndex, item.Tag as string);
                }
            }
        }

        /// <summary>
        /// Removes the type from the group and from the list, then unchecks the tree node whose tag
        /// matches it.
        /// </summary>
        private void RemoveSelectedType()
        {
            MarkerGroupInfo mgInfo = GetCurrentGroup();
            if ((mgInfo != null) && (mGroupTypes.SelectedItems.Count != 0))
            {
                ListViewItem item = mGroupTypes.SelectedItems[0];
                mgInfo.MarkerTypes.Remove((string)item.Tag);
                item.Remove();
                mTreeView.CheckByTag(item.Tag, TriStateTreeView.CheckState.Unchecked);
            }
        }

		MarkerGroupInfo GetCurrentGroup()
		{
			if (mMarkerGroups.SelectedItems.Count > 0)
				return mMarkerGroups.SelectedItems[0].Tag as MarkerGroupInfo;

			return null;
		}

        /// <summary>
        /// After confirmation, the group is only flagged Deleted and its item is removed; the
        /// actual removal happens when OnApply passes it to ApplyChanges.
        /// </summary>
        private void btnDeleteGroup_Click(object sender, EventArgs e)
        {
            if (mMarkerGroups.SelectedItems.Count > 0)
            {
                ListViewItem item = mMarkerGroups.SelectedItems[0];
                string mg = String.Format(CommonStrings.DeleteMarkerGroup, item.Text);
                if (MessageBox.Show(this, mg, CommonStrings.DeleteMarkerGroupCaption,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    GetCurrentGroup().Deleted = true;
                    item.Remove();
                    ClearMarkerTypeSelection();
                    mGroupTypes.Items.Clear();
                }
            }
        }

		/// <summary>
		/// Order matters: the groups must be loaded before RefreshList reads mMarkerGroupsList, and
		/// the controls are locked before the list is shown.
		/// </summary>
		protected override async System.Threading.Tasks.Task InitializeSettings()
		{
			MarkerList(mWorkspace.Application.MarkerTypes.Groups);
			CheckDeleteControls();
			RefreshList();
			SetStrings();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private ListView mMarkerGroups;
		private ColumnHeader colGroupName;
		private TabControl tabControl1;
		private TabPage tabTypes;
		private Button btnRemoveType;
		private ListView mGroupTypes;
		private Button btnMoveDown;
		private Button btnMoveUp;
		private ColumnHeader colLabel;
		private ColumnHeader colType;
		private ImageList imageList1;
		private Button btnAddGroup;
		private Button btnDelGroup;
		private TabPage tabDetails;
		private TextBox mRepTemplateDesc;
		private Label lblRepTemplateDesc;
		private TextBox mRepTemplate;
		private Label lblRepTemplate;
		private TriStateTreeView mTreeView;
		private TextBox mGroupName;
		private Label lblGroupName;
		private FlowLayoutPanel flowButtons;

		/// <summary>
		/// Builds and wires the controls. tabTypes is added before tabDetails, so tabDetails is tab
		/// index 1, and only AfterCheck is attached on the tree.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerGroupEditor));
			mMarkerGroups = new ListView();
			colGroupName = new ColumnHeader();
			tabControl1 = new TabControl();
			tabTypes = new TabPage();
			mTreeView = new TriStateTreeView();
			btnMoveUp = new Button();
			btnMoveDown = new Button();
			btnRemoveType = new Button();
			mGroupTypes = new ListView();
			colLabel = new ColumnHeader();
			colType = new ColumnHeader();
			tabDetails = new TabPage();
			mGroupName = new TextBox();
			lblGroupName = new Label();
			mRepTemplateDesc = new TextBox();
			lblRepTemplateDesc = new Label();
			mRepTemplate = new TextBox();
			lblRepTemplate = new Label();
			imageList1 = new ImageList(components);
			btnAddGroup = new Button();
			btnDelGroup = new Button();
			flowButtons = new FlowLayoutPanel();
			tabControl1.SuspendLayout();
			tabTypes.SuspendLayout();
			tabDetails.SuspendLayout();
			flowButtons.SuspendLayout();
			SuspendLayout();
			// 
			// mMarkerGroups
			// 
			resources.ApplyResources(mMarkerGroups, "mMarkerGroups");
			mMarkerGroups.Columns.AddRange(new ColumnHeader[] { colGroupName });
			mMarkerGroups.FullRowSelect = true;
			mMarkerGroups.HeaderStyle = ColumnHeaderStyle.None;
			mMarkerGroups.HideSelection = false;
			mMarkerGroups.MultiSelect = false;
			mMarkerGroups.Name = "mMarkerGroups";
			mMarkerGroups.Sorting = SortOrder.Ascending;
			mMarkerGroups.UseCompatibleStateImageBehavior = false;
			mMarkerGroups.View = View.Details;
			mMarkerGroups.SelectedIndexChanged += new EventHandler(mGroups_SelectedIndexChanged);
			// 
			// colGroupName
			// 
			resources.ApplyResources(colGroupName, "colGroupName");
			// 
			// tabControl1
			// 
			resources.ApplyResources(tabControl1, "tabControl1");
			tabControl1.Controls.Add(tabTypes);
			tabControl1.Controls.Add(tabDetails);
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			// 
			// tabTypes
			// 
			tabTypes.Controls.Add(mTreeView);
			tabTypes.Controls.Add(btnMoveUp);
			tabTypes.Controls.Add(btnMoveDown);
			tabTypes.Controls.Add(btnRemoveType);
			tabTypes.Controls.Add(mGroupTypes);
			resources.ApplyResources(tabTypes, "tabTypes");
			tabTypes.Name = "tabTypes";
			tabTypes.UseVisualStyleBackColor = true;
			// 
			// mTreeView
			// 
			resources.ApplyResources(mTreeView, "mTreeView");
			mTreeView.Name = "mTreeView";
			mTreeView.AfterCheck += new TreeViewEventHandler(mTreeView_AfterCheck);
			// 
			// btnMoveUp
			// 
			resources.ApplyResources(btnMoveUp, "btnMoveUp");
			btnMoveUp.FlatAppearance.BorderSize = 0;
			btnMoveUp.FlatAppearance.MouseDownBackColor = SystemColors.Control;
			btnMoveUp.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnMoveUp.Image = BitmapLoader.MoveUp;
			btnMoveUp.Name = "btnMoveUp";
			btnMoveUp.UseVisualStyleBackColor = true;
			btnMoveUp.Click += new EventHandler(btnMoveUp_Click);
			// 
			// btnMoveDown
			// 
			resources.ApplyResources(btnMoveDown, "btnMoveDown");
			btnMoveDown.FlatAppearance.BorderSize = 0;
			btnMoveDown.FlatAppearance.MouseDownBackColor = SystemColors.Control;
			btnMoveDown.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnMoveDown.Image = BitmapLoader.MoveDown;
			btnMoveDown.Name = "btnMoveDown";
			btnMoveDown.UseVisualStyleBackColor = true;
			btnMoveDown.Click += new EventHandler(btnMoveDown_Click);
			// 
			// btnRemoveType
			// 
			resources.ApplyResources(btnRemoveType, "btnRemoveType");
			btnRemoveType.Name = "btnRemoveType";
			btnRemoveType.UseVisualStyleBackColor = true;
			btnRemoveType.Click += new EventHandler(btnRemoveType_Click);
			// 
			// mGroupTypes
			// 
			resources.ApplyResources(mGroupTypes, "mGroupTypes");
			mGroupTypes.Columns.AddRange(new ColumnHeader[] { colLabel, colType });
			mGroupTypes.FullRowSelect = true;
			mGroupTypes.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			mGroupTypes.HideSelection = false;
			mGroupTypes.Name = "mGroupTypes";
			mGroupTypes.UseCompatibleStateImageBehavior = false;
			mGroupTypes.View = View.Details;
			mGroupTypes.KeyDown += new KeyEventHandler(listTypes_KeyDown);
			// 
			// colLabel
			// 
			resources.ApplyResources(colLabel, "colLabel");
			// 
			// colType
			// 
			resources.ApplyResources(colType, "colType");
			// 
			// tabDetails
			// 
			tabDetails.Controls.Add(mGroupName);
			tabDetails.Controls.Add(lblGroupName);
			tabDetails.Controls.Add(mRepTemplateDesc);
			tabDetails.Controls.Add(lblRepTemplateDesc);
			tabDetails.Controls.Add(mRepTemplate);
			tabDetails.Controls.Add(lblRepTemplate);
			resources.ApplyResources(tabDetails, "tabDetails");
			tabDetails.Name = "tabDetails";
			tabDetails.UseVisualStyleBackColor = true;
			// 
			// mGroupName
			// 
			resources.ApplyResources(mGroupName, "mGroupName");
			mGroupName.Name = "mGroupName";
			mGroupName.Validating += new System.ComponentModel.CancelEventHandler(mGroupName_Validating);
			// 
			// lblGroupName
			// 
			resources.ApplyResources(lblGroupName, "lblGroupName");
			lblGroupName.Name = "lblGroupName";
			// 
			// mRepTemplateDesc
			// 
			resources.ApplyResources(mRepTemplateDesc, "mRepTemplateDesc");
			mRepTemplateDesc.Name = "mRepTemplateDesc";
			mRepTemplateDesc.Validating += new System.ComponentModel.CancelEventHandler(mRepTemplateDesc_Validating);
			// 
			// lblRepTemplateDesc
			// 
			resources.ApplyResources(lblRepTemplateDesc, "lblRepTemplateDesc");
			lblRepTemplateDesc.Name = "lblRepTemplateDesc";
			// 
			// mRepTemplate
			// 
			resources.ApplyResources(mRepTemplate, "mRepTemplate");
			mRepTemplate.Name = "mRepTemplate";
			mRepTemplate.Validating += new System.ComponentModel.CancelEventHandler(mRepTemplate_Validating);
			// 
			// lblRepTemplate
			// 
			resources.ApplyResources(lblRepTemplate, "lblRepTemplate");
			lblRepTemplate.Name = "lblRepTemplate";
			// 
			// imageList1
			// 
			imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = Color.Transparent;
			imageList1.Images.SetKeyName(0, "");
			imageList1.Images.SetKeyName(1, "");
			// 
			// btnAddGroup
			// 
			resources.ApplyResources(btnAddGroup, "btnAddGroup");
			btnAddGroup.Name = "btnAddGroup";
			btnAddGroup.UseVisualStyleBackColor = true;
			btnAddGroup.Click += new EventHandler(btnAddGroup_Click);
			// 
			// btnDelGroup
			// 
			resources.ApplyResources(btnDelGroup, "btnDelGroup");
			btnDelGroup.Name = "btnDelGroup";
			btnDelGroup.UseVisualStyleBackColor = true;
			btnDelGroup.Click += new EventHandler(btnDeleteGroup_Click);
			// 
			// flowButtons
			// 
			flowButtons.Controls.Add(btnAddGroup);
			flowButtons.Controls.Add(btnDelGroup);
			resources.ApplyResources(flowButtons, "flowButtons");
			flowButtons.Name = "flowButtons";
			// 
			// MarkerGroupEditor
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(flowButtons);
			Controls.Add(tabControl1);
			Controls.Add(mMarkerGroups);
			Name = "MarkerGroupEditor";
			tabControl1.ResumeLayout(false);
			tabTypes.ResumeLayout(false);
			tabDetails.ResumeLayout(false);
			tabDetails.PerformLayout();
			flowButtons.ResumeLayout(false);
			flowButtons.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
