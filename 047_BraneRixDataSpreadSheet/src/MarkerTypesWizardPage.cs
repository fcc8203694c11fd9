/*
 * Lists marker types as checkable items, taken either from the active scoring of a loaded
 * recording or from every type the application defines. The list is narrowed by a search text.
 * Search edits restart a one-second timer whose tick rebuilds the list. Relation radio buttons
 * update a description control as they change. OnApply writes the chosen relation and the checked
 * types into the shared MarkerFormat. The page is valid only while at least one item is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.DataSpreadSheet
{
	public class MarkerTypesWizardPage : WizardPage
	{
		IWorkspace _workspace;
		MarkerFormat _markerFormat;

		private IContainer components;
		private ListView _markerListView;
		private Label label1;
		private GroupBox group;
		private System.Windows.Forms.RadioButton _endsinCheckBox;
		private System.Windows.Forms.RadioButton _overlapsCheckbox;
		private System.Windows.Forms.RadioButton _startsinCheckBox;
		private System.Windows.Forms.RadioButton _lieswithingCheckbox;
		private System.Windows.Forms.ColumnHeader _labelColumnHeader;
		private System.Windows.Forms.ColumnHeader _typeColumnHeader;
		private System.Windows.Forms.RadioButton _touchesChenckBox;
		private MarkerFilterDescriptionUI markerFilterDescriptionUI1;
		private System.Windows.Forms.CheckBox _showAllMarkersCheckBox;
		private SearchBox _searchTextBox;
		private System.Windows.Forms.Timer _searchTimer;

		public MarkerTypesWizardPage( IWorkspace workspace, MarkerFormat markerFormat )
		{
			InitializeComponent();

			_workspace = workspace;
			_markerFormat = markerFormat;

			Title = Strings.EventTypesWizardPageTitle;
			Description = Strings.EventTypesWizardPageDescription;

			markerFilterDescriptionUI1.Label = Strings.Events;
		}

		public override void OnApply()
		{
			_markerFormat.Relation = GetRelation();

			var types = new List<MarkerType>();
			// Tag holds the MarkerType stored by AddMarkerTypes.
			foreach( ListViewItem item in _markerListView.CheckedItems )
				types.Add( item.Tag as MarkerType );
			
			_markerFormat.MarkerTypes = types.ToArray();
		}

		private Relation GetRelation()
		{
			// Buttons are tested in a fixed order. Touches is the fallback when none of the other
			// four is checked; the designer starts with Overlaps checked.
			if( _overlapsCheckbox.Checked )
				return Relation.Overlaps;
			if( _startsinCheckBox.Checked )
				return Relation.StartsIn;
			if( _endsinCheckBox.Checked )
				return Relation.EndsIn;
			if( _lieswithingCheckbox.Checked )
				return Relation.LiesWithin;

			return Relation.Touches;
		}

		public override bool IsValid
		{
			get { return MarkersAreSelected(); }
		}

		private bool MarkersAreSelected()
		{
			return _markerListView.CheckedItems.Count > 0;
		}

		void MarkerTypesWizardPage_Load( object sender, EventArgs e )
		{
			if( _workspace != null )
			{
				// Show-all is chosen when nothing is loaded or the active scoring has no marker
				// keys. Setting it to true from the initial unchecked state raises CheckedChanged,
				// which fills the list. Setting it to false changes nothing and raises no event,
				// so the handler is called directly.
				_showAllMarkersCheckBox.Checked = !_workspace.IsLoaded || _workspace.Recording.Scorings.Active.MarkerKeys.Length == 0;
				if( !_showAllMarkersCheckBox.Checked )
					_showAllMarkersCheckBox_CheckedChanged( this, EventArgs.Empty );
			}
			else
				_showAllMarkersCheckBox.Checked = true;

			Done = false;
		}

		private void AddMarkerTypes( List<MarkerType> types )
		{
			// The list is cleared and rebuilt with new items, so checks are lost on every search
			// or show-all change.
			_markerListView.BeginUpdate();
			_markerListView.Items.Clear();
			foreach( var symbol in types )
			{
				var item = new ListViewItem();
				var markerDescriptor = _workspace.Application.Events.Types[ symbol ];
                string filterText = _searchTextBox.Text.ToLower();
                // The filter is matched case-insensitively against the label or the type text.
                // Types without a descriptor appear only when the filter is empty, and their text
                // then comes from the classification.
                if( string.IsNullOrEmpty( filterText ) || ( markerDescriptor != null && ( markerDescriptor.Properties.Label.ToLower().Contains( filterText ) || markerDescriptor.Type.ToString().ToLower().Contains( filterText ) ) ) )
                {
                    item.Name = symbol.ToString();
                    if( markerDescriptor != null )
                        item.Text = markerDescriptor.Properties.Label;
                    else
                        item.Text = (string)(StringExpression)symbol.Classification;
                    item.SubItems.Add( symbol.ToString() );
                    item.Tag = symbol;
                    // An exception while adding an item is ignored, and that item is left out.
                    try
                    {
                        _markerListView.Items.Add( item );
                    }
					catch
					{}
				}
			}
			_markerListView.EndUpdate();
		}

		void _markerListView_ItemChecked( object sender, ItemCheckedEventArgs e )
		{
			// A check change can flip IsValid, so the wizard is told to re-evaluate.
			RaiseStatusChanged();
		}

		void CheckedChanged( object sender, EventArgs e )
		{
			// All five relation buttons share this handler.
			markerFilterDescriptionUI1.Relation = GetRelation();
		}

		private void _showAllMarkersCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			UpdateEvents();
		}

        private void UpdateEvents()
        {
            // With no workspace, nothing happens and the list stays as it was.
            if( _workspace != null )
            {
                var types = new List<MarkerType>();
                if( _workspace.IsLoaded && !_showAllMarkersCheckBox.Checked )
                {
                    // Types are deduplicated with IsTheSameTypeAs. For example, keys of types A, A
                    // and B give the list A, B.
                    foreach( MarkerKey key in _workspace.Recording.Scorings.Active.MarkerKeys )
                        if( types.Find( tt => key.Type.IsTheSameTypeAs( tt ) ) == null )
                            types.Add( key.Type );
                }
                else
                    foreach (var eventDescription in _workspace.Application.Events.Types)
                        types.Add(eventDescription.Type);

                AddMarkerTypes(types);
            }
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerTypesWizardPage));
            this._markerListView = new System.Windows.Forms.ListView();
            this._labelColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._typeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.group = new System.Windows.Forms.GroupBox();
            this._touchesChenckBox = new System.Windows.Forms.RadioButton();
            this._lieswithingCheckbox = new System.Windows.Forms.RadioButton();
            this._endsinCheckBox = new System.Windows.Forms.RadioButton();
            this._overlapsCheckbox = new System.Windows.Forms.RadioButton();
            this._startsinCheckBox = new System.Windows.Forms.RadioButton();
            this.markerFilterDescriptionUI1 = new BraneRix.UI.Forms.Controls.MarkerFilterDescriptionUI();
            this._showAllMarkersCheckBox = new System.Windows.Forms.CheckBox();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.group.SuspendLayout();
            this.SuspendLayout();
            // 
            // _markerListView
            // 
            resources.ApplyResources(this._markerListView, "_markerListView");
            this._markerListView.CheckBoxes = true;
            this._markerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelColumnHeader,
            this._typeColumnHeader});
            this._markerListView.FullRowSelect = true;
            this._markerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._markerListView.Name = "_markerListView";
            this._markerListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._markerListView.UseCompatibleStateImageBehavior = false;
            this._markerListView.View = System.Windows.Forms.View.Details;
            this._markerListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._markerListView_ItemChecked);
            // 
            // _labelColumnHeader
            // 
            resources.ApplyResources(this._labelColumnHeader, "_labelColumnHeader");
            // 
            // _typeColumnHeader
            // 
            resources.ApplyResources(this._typeColumnHeader, "_typeColumnHeader");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // group
            // 
            resources.ApplyResources(this.group, "group");
            this.group.Controls.Add(this._touchesChenckBox);
            this.group.Controls.Add(this._lieswithingCheckbox);
            this.group.Controls.Add(this._endsinCheckBox);
            this.group.Controls.Add(this._overlapsCheckbox);
            this.group.Controls.Add(this._startsinCheckBox);
            this.group.Name = "group";
            this.group.TabStop = false;
            // 
            // _touchesChenckBox
            // 
            resources.ApplyResources(this._touchesChenckBox, "_touchesChenckBox");
            this._touchesChenckBox.Name = "_touchesChenckBox";
            this._touchesChenckBox.UseVisualStyleBackColor = true;
            this._touchesChenckBox.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // _lieswithingCheckbox
            // 
            resources.ApplyResources(this._lieswithingCheckbox, "_lieswithingCheckbox");
            this._lieswithingCheckbox.Name = "_lieswithingCheckbox";
            this._lieswithingCheckbox.UseVisualStyleBackColor = true;
            this._lieswithingCheckbox.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // _endsinCheckBox
            // 
            resources.ApplyResources(this._endsinCheckBox, "_endsinCheckBox");
            this._endsinCheckBox.Name = "_endsinCheckBox";
            this._endsinCheckBox.UseVisualStyleBackColor = true;
            this._endsinCheckBox.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // _overlapsCheckbox
            // 
            resources.ApplyResources(this._overlapsCheckbox, "_overlapsCheckbox");
            this._overlapsCheckbox.Checked = true;
            this._overlapsCheckbox.Name = "_overlapsCheckbox";
            this._overlapsCheckbox.TabStop = true;
            this._overlapsCheckbox.UseVisualStyleBackColor = true;
            this._overlapsCheckbox.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // _startsinCheckBox
            // 
            resources.ApplyResources(this._startsinCheckBox, "_startsinCheckBox");
            this._startsinCheckBox.Name = "_startsinCheckBox";
            this._startsinCheckBox.UseVisualStyleBackColor = true;
            this._startsinCheckBox.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // markerFilterDescriptionUI1
            // 
            resources.ApplyResources(this.markerFilterDescriptionUI1, "markerFilterDescriptionUI1");
            this.markerFilterDescriptionUI1.Label = "Events:";
            this.markerFilterDescriptionUI1.Name = "markerFilterDescriptionUI1";
            this.markerFilterDescriptionUI1.Relation = Lorvitor.ComponentModel.Period.Relation.Overlaps;
            // 
            // _showAllMarkersCheckBox
            // 
            resources.ApplyResources(this._showAllMarkersCheckBox, "_showAllMarkersCheckBox");
            this._showAllMarkersCheckBox.Name = "_showAllMarkersCheckBox";
            this._showAllMarkersCheckBox.UseVisualStyleBackColor = true;
            this._showAllMarkersCheckBox.CheckedChanged += new System.EventHandler(this._showAllMarkersCheckBox_CheckedChanged);
            // 
            // _searchTextBox
            // 
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._searchTextBox, "_searchTextBox");
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchActive = false;
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 1000;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // MarkerTypesWizardPage
            // 
            this.Controls.Add(this._searchTextBox);
            this.Controls.Add(this._showAllMarkersCheckBox);
            this.Controls.Add(this.markerFilterDescriptionUI1);
            this.Controls.Add(this.group);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._markerListView);
            this.Name = "MarkerTypesWizardPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.MarkerTypesWizardPage_Load);
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private void searchBox1_TextChanged( object sender, EventArgs e )
        {
            // Each keystroke restarts the 1000 ms interval, so the list is rebuilt only after
            // typing pauses for a second.
            _searchTimer.Stop();
            _searchTimer.Start();
        }
        private void _searchTimer_Tick( object sender, EventArgs e )
        {
            // Stopping makes each pause trigger a single rebuild.
            _searchTimer.Stop();
            UpdateEvents();
        }
    }
}
