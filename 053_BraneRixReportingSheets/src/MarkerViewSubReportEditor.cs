/*
 * Edits the settings of the marker-view report part. The form has a searchable, checkable list of
 * the workspace's event types plus fields for graph height, value-axis top and legend. On Load
 * with a workspace set, it fills the list and then restores the values saved in the property bag.
 * Apply writes them back into that same bag under the Schema keys, storing marker types as a
 * semicolon-terminated list that the report part splits again. Each user edit raises
 * DataSourceChanged. _isInUpdate stops list rebuilds from counting as edits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.CommonStrings;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
	public class MarkerViewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
	{
		IWorkspace _workspace = null;
		PropertyBag _properties = new PropertyBag();
		/// <summary>
		/// The selection lives here rather than in the list, because the list is rebuilt on every
		/// search change. AddToListView re-checks items from this list.
		/// </summary>
		readonly System.Collections.Generic.List<IEventType> _selectedInfos = new System.Collections.Generic.List<IEventType>();
		/// <summary>
		/// True while PopulateMarkerTypes rebuilds the list, so that ItemChecked events raised by
		/// adding pre-checked items neither change the selection nor raise DataSourceChanged.
		/// </summary>
		bool _isInUpdate;
		
		public MarkerViewSubReportEditor() 
		{
			InitializeComponent();
			
			// These texts appear only in the editor; until Apply stores them, the report part uses
			// its own defaults.
			_graphHeightTextBox.Text = "100";
			_valueAxisHighTextBox.Text = "120";
			_showLegendCheckBox.Checked = true;
		}

		/// <summary>
		/// Every text change rebuilds the whole list with the new filter while keeping checked
		/// types.
		/// </summary>
		private void _searchTextBox_TextChanged(object sender, System.EventArgs e) {
			PopulateMarkerTypes();		
		}

		#region ITaskControl
        private EventHandler _dataSourceChanged;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private NumericTextBox _graphHeightTextBox;
        private Label label1;
        private Label label2;
        private ErrorProvider _errorProvider;
        private Label label4;
        private NumericTextBox _valueAxisHighTextBox;
        private Label label5;
        private CheckBox _showLegendCheckBox;
        private BraneRix.UI.Forms.SearchBox _searchTextBox;
        private ListView _markersListView;
        private ColumnHeader _labelHeader;
        private ColumnHeader _typeHeader;
        private TableLayoutPanel tableLayoutPanel1;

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

		public event System.EventHandler DataSourceChanged {
			add {
				_dataSourceChanged += value;
			}
			remove {
				_dataSourceChanged -= value;
			}
		}

		bool ITaskControl.Closing() {
			return true;
		}

		/// <summary>
		/// A field whose text fails to parse leaves its previously stored value in the bag. Range
		/// limits are enforced only by the Validating handlers, not here.
		/// </summary>
		void ITaskControl.Apply() {
        	// basic properties first
            int graphHeightTestValue;
            if (Int32.TryParse(_graphHeightTextBox.Text, out graphHeightTestValue))               
            {
                _properties[Schema.GraphHeight] = graphHeightTestValue;
			}

            double valueAxisHighTestValue;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out valueAxisHighTestValue))
            {
                _properties[Schema.AxisHigh] = valueAxisHighTestValue;
            }
			
			// The legend flag is always written, so a saved bag carries it after the first Apply.
			_properties[Schema.ShowLegend] = _showLegendCheckBox.Checked;

			// now do selection
			_properties[Schema.MarkerTypes] = GetSelectedMarkerTypes();
		}

		/// <summary>
		/// Every type is followed by ';', in selection order, so two types give "A;B;". No
		/// selection gives an empty string, which loads as no markers.
		/// </summary>
		private string GetSelectedMarkerTypes() {
			System.Text.StringBuilder result = new System.Text.StringBuilder();

			foreach (IEventType info in _selectedInfos) {
                result.Append(info.Type.ToString());
				result.Append(';');
			}

			return result.ToString();
		}

		/// <summary>
		/// Values that are not a PropertyBag are ignored and the previous bag is kept. Because
		/// PropertyBag is a reference type, Apply writes straight into the object the host passed
		/// in.
		/// </summary>
		public object DataSource {
			get {
				return _properties;
			}
			set {
				if (value is PropertyBag) {
					_properties = value as PropertyBag;
				}
			}
		}

		public IWorkspace Workspace {
			get { return _workspace; }
			set {
				_workspace = value;
			}
		}

		public void RaiseDataSourceChangedEvent ()
		{
			if(_dataSourceChanged != null)
				_dataSourceChanged( this, EventArgs.Empty );
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Without a workspace nothing is filled or restored. The list is built before the saved
		/// values are read, so FillInSavedValues has to rebuild it for the restored checks to show.
		/// </summary>
		private void SignalOverviewSubReportEditor_Load(object sender, System.EventArgs e) {
            if (_workspace != null) {
				SuspendLayout();
				PopulateMarkerTypes();				
				ResumeLayout();

				FillInSavedValues();
			}		
        }

		private void PopulateMarkerTypes() {
			_markersListView.SuspendLayout();
			_isInUpdate = true;

			_markersListView.Items.Clear();

			if (_workspace != null) {
				foreach (IEventType info in _workspace.Application.Events.Types) {

					// The filter is a case-insensitive substring match on either the label or the
					// type text. For example, "arou" matches a label "Arousal".
					if (!String.IsNullOrEmpty(_searchTextBox.Text)) {
						if (info.Properties.Label.ToLower().Contains(_searchTextBox.Text.ToLower()) || info.Type.ToString().ToLower().Contains(_searchTextBox.Text.ToLower())) {
							// matches
							AddToListView(info);
						}
					}
					else {
						AddToListView(info);
					}
				}
			}		
				
			_isInUpdate = false;
			_markersListView.ResumeLayout();
		}

		private void AddToListView(IEventType info) {
			ListViewItem item = new ListViewItem();
			
			item.Text = info.Properties.Label;
			item.SubItems.Add(info.Type.ToString());
			// The Tag carries the event type back to _markersListView_ItemChecked.
			item.Tag = info;

			if (_selectedInfos.Contains(info)) {
				item.Checked = true;
			}

			_markersListView.Items.Add(item);
		}

		private void FillInSavedValues() {
			if (_properties.ValueExists(Schema.ShowLegend, typeof(bool))) {
                _showLegendCheckBox.Checked = (bool)_properties[Schema.ShowLegend];
			}
			if (_properties.ValueExists(Schema.GraphHeight, typeof(int))) {
				int value = (int)_properties[Schema.GraphHeight];
				// A saved height outside 11 to 1999 is not shown, and the box keeps "100". This
				// matches the bounds in _graphHeightTextBox_Validating.
				if (value > 10 && value < 2000)
				{
					_graphHeightTextBox.Text = value.ToString();
				}
			}
			if (_properties.ValueExists(Schema.AxisHigh, typeof(double))) {
				double value = (double)_properties[Schema.AxisHigh];
				// The axis value is shown without a range check.
				_valueAxisHighTextBox.Text = value.ToString();
			}

			if (_properties.ValueExists(Schema.MarkerTypes, typeof(string))) {

				string markerTypesString = (string)_properties[Schema.MarkerTypes];

				// This uses the same parsing as the report part's LoadProperties. Unknown types
				// are dropped there as well.
				string[] parts = markerTypesString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string part in parts) {
					// Only reached from the Load handler after _workspace has been checked for
					// null.
					IEventType matchingInfo = _workspace.Application.Events.Types[MarkerType.Parse(part)];
					if (matchingInfo != null) {
						_selectedInfos.Add(matchingInfo);
					}
				}

				// The list is rebuilt only when at least one saved type matched, which is the only
				// case that changes any checkbox.
				if (_selectedInfos.Count > 0)
					PopulateMarkerTypes();
			}
		}

		#endregion

		private void _graphHeightTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			int graphHeightTestValue;
			if (Int32.TryParse(_graphHeightTextBox.Text, out graphHeightTestValue)) {
				// Accepts 11 to 1999, since both bounds are exclusive: 10 and 2000 are rejected.
				// Setting Cancel keeps focus in the box until the value is fixed.
				if (graphHeightTestValue > 10 && graphHeightTestValue < 2000) {
					_errorProvider.Clear();
				}
				else {
					_errorProvider.SetError(_graphHeightTextBox, string.Format(Strings.ValueRangeError, 10, 2000));
					e.Cancel = true;
				}
			}
			else {
				_errorProvider.SetError(_graphHeightTextBox, Strings.InvalidValue);
				e.Cancel = true;
			}
		}

		private void _markersListView_ItemChecked(object sender, ItemCheckedEventArgs e) {
			if (!_isInUpdate) {
				if (e.Item.Checked) {
					// The guard keeps each type in the selection only once, even if the same item
					// is checked again.
					if (!_selectedInfos.Contains(e.Item.Tag as IEventType)) {
						_selectedInfos.Add(e.Item.Tag as IEventType);
					}
				}
				else {
					_selectedInfos.Remove(e.Item.Tag as IEventType);
				}
				RaiseDataSourceChangedEvent();
			}
		}

		private void _showLegendCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			RaiseDataSourceChangedEvent();
		}

		private void _valueAxisHighTextBox_TextChanged(object sender, System.EventArgs e) {
			RaiseDataSourceChangedEvent();	
		}

		private void _graphHeightTextBox_TextChanged(object sender, System.EventArgs e) {
			RaiseDataSourceChangedEvent();
		}

		private void _valueAxisHighTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            double valueAxisHighTestValue;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out valueAxisHighTestValue))
            {
                // Both bounds are exclusive: 0 and 2000 are rejected, while 0.5 and 1999.9 pass.
                if (valueAxisHighTestValue > 0 && valueAxisHighTestValue < 2000)
                {
                    _errorProvider.Clear();
                }
                else
                {
                    _errorProvider.SetError(_valueAxisHighTextBox, string.Format(Strings.ValueRangeError, 0, 2000));
                    e.Cancel = true;
                }
            }
            else {
                _errorProvider.SetError(_valueAxisHighTextBox, Strings.InvalidValue);
                e.Cancel = true;				
            }
		}

        /// <summary>
        /// Property keys shared by the editor and MarkerViewSubReport. GraphHeightValue and
        /// AxisHighValue match the texts the constructor puts in the fields.
        /// </summary>
        public class Schema
        {
            public const string MarkerTypes = "MarkerTypes";
            public const string GraphHeight = "GraphHeight";
            public const string AxisHigh = "AxisHigh";
            public const string ShowLegend = "ShowLegend";
            public const string GraphHeightValue = "100";
            public const string AxisHighValue = "120";
        }

        #region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerViewSubReportEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._markersListView = new System.Windows.Forms.ListView();
            this._labelHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._typeHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._showLegendCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this._valueAxisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._graphHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._searchTextBox);
            this.groupBox1.Controls.Add(this._markersListView);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _searchTextBox
            // 
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._searchTextBox, "_searchTextBox");
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.TextChanged += new System.EventHandler(this._searchTextBox_TextChanged);
            // 
            // _markersListView
            // 
            resources.ApplyResources(this._markersListView, "_markersListView");
            this._markersListView.CheckBoxes = true;
            this._markersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader});
            this._markersListView.Name = "_markersListView";
            this._markersListView.UseCompatibleStateImageBehavior = false;
            this._markersListView.View = System.Windows.Forms.View.Details;
            this._markersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._markersListView_ItemChecked);
            // 
            // _labelHeader
            // 
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            // 
            // _typeHeader
            // 
            resources.ApplyResources(this._typeHeader, "_typeHeader");
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _showLegendCheckBox
            // 
            resources.ApplyResources(this._showLegendCheckBox, "_showLegendCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this._showLegendCheckBox, 2);
            this._showLegendCheckBox.Name = "_showLegendCheckBox";
            this._showLegendCheckBox.UseVisualStyleBackColor = true;
            this._showLegendCheckBox.CheckedChanged += new System.EventHandler(this._showLegendCheckBox_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _valueAxisHighTextBox
            // 
            resources.ApplyResources(this._valueAxisHighTextBox, "_valueAxisHighTextBox");
            this._valueAxisHighTextBox.Name = "_valueAxisHighTextBox";
            this._valueAxisHighTextBox.TextChanged += new System.EventHandler(this._valueAxisHighTextBox_TextChanged);
            this._valueAxisHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisHighTextBox_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _graphHeightTextBox
            // 
            resources.ApplyResources(this._graphHeightTextBox, "_graphHeightTextBox");
            this._graphHeightTextBox.Name = "_graphHeightTextBox";
            this._graphHeightTextBox.TextChanged += new System.EventHandler(this._graphHeightTextBox_TextChanged);
            this._graphHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._graphHeightTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._showLegendCheckBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._valueAxisHighTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._graphHeightTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // MarkerViewSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MarkerViewSubReportEditor";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
    }
}
