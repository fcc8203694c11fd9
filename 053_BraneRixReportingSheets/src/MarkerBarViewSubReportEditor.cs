/*
 * Provides the task-pane editor for the marker bar view report part. On Load, and only when
 * Workspace is set, it builds a checkbox tree of non-scoring event classes with their types as
 * children. It then restores the saved height and checks from the property bag. Apply writes the
 * height and the checked ids back into that bag, which DataSource exposes and which the report
 * reads through the shared Schema keys. Workspace and DataSource therefore need assigning before
 * Load. Checking nodes or typing a height raises DataSourceChanged.
 */
#region Using directives
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using System.Collections.Generic;
using BraneRix.UI.Forms.Controls;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.CommonStrings;
using System.Text;
#endregion

namespace BraneRix.ReportingSheets
{
	/// <summary>
	/// Summary description for MarkerBarViewSubReportEditor.
	/// </summary>
	public class MarkerBarViewSubReportEditor : System.Windows.Forms.UserControl, ITaskControl, ITaskPaneActions {
		private IWorkspace _workspace;
		/// <summary>
		/// Set true only for the duration of PopulateMarkerTypes.
		/// </summary>
		private bool _isInUpdate;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private BraneRix.UI.Forms.Controls.NumericTextBox _graphHeightTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private BraneRix.UI.Forms.SearchBox _searchTextBox;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TreeView _markerTypesTreeView;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		/// <summary>
		/// Shared property bag. It is replaced through the DataSource setter and filled by Apply.
		/// </summary>
		private PropertyBag _properties = new PropertyBag();
		private readonly List<IEventType> _selectedInfos = new List<IEventType>();

		/// <summary> 
		/// Creates an instance of the editor
		/// </summary>
		public MarkerBarViewSubReportEditor() {
			InitializeComponent();
			// Matches the 100-pixel default the report uses when no height is stored.
			_graphHeightTextBox.Text = "100";
			groupBox1.Text = Strings.Events;
		}

		/// <summary>
		/// Keys shared with MarkerBarViewSubReport. MarkerTypes holds a ';'-terminated id string
		/// and GraphHeight holds an int.
		/// </summary>
		public class Schema {
			public const string MarkerTypes = "MarkerTypes";
			public const string GraphHeight = "GraphHeight";
			public const string GraphHeightVAlue = "100";
		}

		/// <summary>
		/// Rebuilding the tree discards all check states. This handler first gathers the tags of
		/// checked class and type nodes, repopulates, then re-checks them by class name or type
		/// reference.
		/// </summary>
		private void _searchTextBox_TextChanged(object sender, EventArgs e) {
			if (_workspace == null)
				return;

			List<object> checkedTags = new List<object>();
			foreach (TreeNode node in _markerTypesTreeView.Nodes) {
				if (node.Checked)
					checkedTags.Add(node.Tag);
				foreach (TreeNode child in node.Nodes) {
					if (child.Checked)
						checkedTags.Add(child.Tag);
				}
			}

			PopulateMarkerTypes();

			foreach (object tag in checkedTags) {
				if (tag is IEventClass)
					CheckNode((IEventClass)tag);
				else if (tag is IEventType)
					CheckNode((IEventType)tag);
			}
		}

		#region ITaskControl Members

		public bool CanClose {
			get {
				return true;
			}
		}

		public bool HasInfo {
			get {
				return false;
			}
		}

		public int HelpID {
			get {
				return 0;
			}
		}

		public bool ShowNumber {
			get {
				return true;
			}
		}

		public bool CanCollapse {
			get {
				return true;
			}
		}


		public event EventHandler DataSourceChanged;

		bool ITaskControl.Closing() {
			return true;
		}

		/// <summary>
		/// The height is stored only when the text parses as an int, otherwise the previous value
		/// stays. The marker list is always overwritten.
		/// </summary>
		void ITaskControl.Apply() {
			int height;
			if (Int32.TryParse(_graphHeightTextBox.Text, out height))
				_properties[Schema.GraphHeight] = height;

			_properties[Schema.MarkerTypes] = GetSelectedMarkerTypes();
		}

		/// <summary>
		/// A checked class writes "class:Name;" and its children are skipped. Otherwise each
		/// checked child writes its type's ToString() followed by ';'. Example: class A checked and
		/// child T of unchecked class B checked gives "class:A;T;".
		/// </summary>
		private string GetSelectedMarkerTypes() {
			StringBuilder builder = new StringBuilder();

			foreach (TreeNode node in this._markerTypesTreeView.Nodes) {

				if (node.Checked) {
					IEventClass info = node.Tag as IEventClass;
					if (info != null) {
						builder.Append("class:");
						builder.Append(info.Name);
						builder.Append(";");
					}
				} else {
					foreach (TreeNode child in node.Nodes) {
						if (child.Checked) {
							IEventType markerInfo = child.Tag as IEventType;
							if (markerInfo != null) {
								builder.Append(markerInfo.Type.ToString());
								builder.Append(";");
							}
						}
					}
				}
			}

			return builder.ToString();
		}

		public object DataSource {
			get {
				return _properties;
			}
			// Values that are not a PropertyBag, including null, are ignored and the current bag
			// is kept.
			set {
				if (value is PropertyBag)
					_properties = value as PropertyBag;
			}
		}

		public IWorkspace Workspace {
			get {
				return _workspace;
			}
			set {
				_workspace = value;
			}
		}

		#endregion

		public void RaiseDataSourceChangedEvent() {
			if (DataSourceChanged != null)
				DataSourceChanged(this, EventArgs.Empty);
		}

		#region Utility

		/// <summary>
		/// Populates before FillInSavedValues because CheckNode can only find nodes that already
		/// exist in the tree.
		/// </summary>
		private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e) {
			if (_workspace != null) {
				SuspendLayout();
				PopulateMarkerTypes();
				ResumeLayout();
				FillInSavedValues();
			}
		}

		/// <summary>
		/// Classes are sorted by name, case-insensitive in the current culture, and scoring classes
		/// are left out. Each type child is labelled with its classification, or
		/// Strings.DefaultEvent when that is empty. Clearing the nodes discards earlier checks.
		/// </summary>
		private void PopulateMarkerTypes() {
			_isInUpdate = true;

			List<IEventClass> classes = new List<IEventClass>(_workspace.Application.Events.Classes);
			classes.Sort(
				delegate(IEventClass class1, IEventClass class2) {
					return string.Compare(class1.Name, class2.Name, StringComparison.CurrentCultureIgnoreCase);
				});

			_markerTypesTreeView.BeginUpdate();
			_markerTypesTreeView.Nodes.Clear();
			_markerTypesTreeView.SuspendLayout();

			foreach (IEventClass categorie in classes) {
				if (!categorie.IsScoring) {
					TreeNode node = _markerTypesTreeView.Nodes.Add(string.Format("{0} ({1})", categorie.Name, Strings.Joined));
					node.Tag = categorie;

					IEventType[] types = _workspace.Application.Events.Types.Find(categorie);
					foreach (IEventType type in types) {
						string classification = (string)(StringExpression)type.Type.Classification;
						if (string.IsNullOrEmpty(classification))
							classification = Strings.DefaultEvent;

						TreeNode child = node.Nodes.Add(classification);
						child.Tag = type;

						child.Checked = false;
					}
				}
			}

			_markerTypesTreeView.ExpandAll();
			// Guards against an empty tree when no non-scoring class exists.
			if (_markerTypesTreeView.Nodes.Count > 0)
				_markerTypesTreeView.Nodes[0].EnsureVisible();

			_markerTypesTreeView.ResumeLayout();
			_markerTypesTreeView.EndUpdate();

			_isInUpdate = false;
		}

		private void FillInSavedValues() {
			// Get height
			if (_properties.ValueExists(Schema.GraphHeight, typeof(int))) {
				int graphWidth = (int)_properties[Schema.GraphHeight];
				if (graphWidth > 10 && graphWidth < 2000)
					_graphHeightTextBox.Text = graphWidth.ToString();
			}

			// Get markerTypes
			if (_properties.ValueExists(Schema.MarkerTypes, typeof(string))) {
				string ids = (string)_properties[Schema.MarkerTypes];
				string[] idList = ids.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string id in idList) {
					if (id.StartsWith("class:")) {
						// Substring(6) strips the six-character "class:" prefix, leaving the class
						// name.
						IEventClass category = _workspace.Application.Events.Classes[id.Substring(6)];
						CheckNode(category);
					} else {
						IEventType info = _workspace.Application.Events.Types[MarkerType.Parse(id)];
						CheckNode(info);
					}
				}

				if (_selectedInfos.Count > 0)
					PopulateMarkerTypes();
			}
		}

		/// <summary>
		/// Matches top-level nodes by class name, ignoring case in the current culture. Checking a
		/// node fires AfterCheck, which greys its children.
		/// </summary>
		private void CheckNode(IEventClass mc) {
			foreach (TreeNode node in _markerTypesTreeView.Nodes) {
				IEventClass currentMc = node.Tag as IEventClass;
				if (currentMc != null && String.Compare(currentMc.Name, mc.Name, StringComparison.CurrentCultureIgnoreCase) == 0) {
					node.Checked = true;
				}
			}
		}

		/// <summary>
		/// Matches child nodes by reference to the same IEventType instance.
		/// </summary>
		private void CheckNode(IEventType info) {
			foreach (TreeNode node in _markerTypesTreeView.Nodes) {
				foreach (TreeNode child in node.Nodes) {
					IEventType markerTypeInfo = child.Tag as IEventType;
					if (markerTypeInfo != null && markerTypeInfo == info) {
						child.Checked = true;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Accepts 11 to 1999. Setting Cancel keeps focus in the box until the value is fixed.
		/// Example: 2000 is rejected with Strings.ValueRangeError formatted with 10 and 2000, and
		/// "abc" is rejected with Strings.InvalidValue.
		/// </summary>
		private void _graphHeightTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			Int32 height;
			if (Int32.TryParse(_graphHeightTextBox.Text, out height)) {
				if (height > 10 && height < 2000) {
					_errorProvider.Clear();
				} else {
					_errorProvider.SetError(_graphHeightTextBox, String.Format(null, Strings.ValueRangeError, 10, 2000));
					e.Cancel = true;
				}
			} else {
				_errorProvider.SetError(_graphHeightTextBox, Strings.InvalidValue);
				e.Cancel = true;
			}
		}

		private void _graphHeightTextBox_TextChanged(object sender, EventArgs e) {
			RaiseDataSourceChangedEvent();
		}

		/// <summary>
		/// A checked class greys its children because GetSelectedMarkerTypes then saves the class
		/// and ignores them. The children's own check states are left unchanged.
		/// </summary>
		private void _markerTypesTreeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			if (e.Node.Nodes.Count > 0) {
				foreach (TreeNode node in e.Node.Nodes) {
					node.ForeColor = (e.Node.Checked == false) ? SystemColors.ControlText : SystemColors.GrayText;
				}
			}
			RaiseDataSourceChangedEvent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerBarViewSubReportEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this._graphHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._markerTypesTreeView = new System.Windows.Forms.TreeView();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.flowLayoutPanel2);
			this.groupBox1.Controls.Add(this._markerTypesTreeView);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _searchTextBox
			// 
			resources.ApplyResources(this._searchTextBox, "_searchTextBox");
			this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
			this._searchTextBox.Name = "_searchTextBox";
			this._searchTextBox.SearchTerm = "";
			this._searchTextBox.TextChanged += new System.EventHandler(this._searchTextBox_TextChanged);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.flowLayoutPanel1);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.label1);
			this.flowLayoutPanel1.Controls.Add(this._graphHeightTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label2);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _graphHeightTextBox
			// 
			resources.ApplyResources(this._graphHeightTextBox, "_graphHeightTextBox");
			this._graphHeightTextBox.Name = "_graphHeightTextBox";
			this._graphHeightTextBox.TextChanged += new System.EventHandler(this._graphHeightTextBox_TextChanged);
			this._graphHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._graphHeightTextBox_Validating);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// _markerTypesTreeView
			// 
			this._markerTypesTreeView.CheckBoxes = true;
			resources.ApplyResources(this._markerTypesTreeView, "_markerTypesTreeView");
			this._markerTypesTreeView.Name = "_markerTypesTreeView";
			this._markerTypesTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this._markerTypesTreeView_AfterCheck);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this._searchTextBox);
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			// 
			// MarkerBarViewSubReportEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "MarkerBarViewSubReportEditor";
			this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
