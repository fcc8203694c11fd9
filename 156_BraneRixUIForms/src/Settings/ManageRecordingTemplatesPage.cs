/*
 * Settings page that edits a private working list of recording templates and writes it back to the
 * device manager only when the page is applied. On load it fills _recordingTemplates with clones
 * of the device manager's templates, so edits leave the manager's objects alone. OnApply then
 * clears the manager's collection, adds the working list and saves it. The list view is a
 * filtered, grouped view of that list: each item's Tag holds its template, groups are keyed by
 * device type, and the search box rebuilds the view after a pause in typing. Add, new-based-on and
 * edit all pass the editing to the workspace's IDeviceUIHandler service, along with a name check
 * for duplicates within the same device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;

namespace BraneRix.UI.Forms.Settings
{  
  using BraneRix.Devices;
  
#region ManageRecordingTemplatesPage
	public class ManageRecordingTemplatesPage : SettingsPage
	{
    /// <summary>
    /// Working copy of the templates. List view items reference these same objects through their
    /// Tag, so removing by reference keeps both in step.
    /// </summary>
    private readonly List<RecordingTemplate>    _recordingTemplates = new List<RecordingTemplate>();
		private readonly IWorkspace			            _workspace;
		private System.ComponentModel.IContainer    components;
		private System.Windows.Forms.ListView       _recordingTemplatesListView;
		private System.Windows.Forms.ColumnHeader   columnHeader1;
		private System.Windows.Forms.ColumnHeader   columnHeader2;
    private SearchBox searchBox1;
    private FlowLayoutPanel flowLayoutPanel1;
    private LinkLabel _removeButton;
    private LinkLabel _editButton;
    private LinkLabel _addButton;
    private LinkLabel _newBasedOnButton;
    private Timer _searchTimer;

  	public ManageRecordingTemplatesPage(IWorkspace workspace)
		{
			InitializeComponent();
			_workspace = workspace;
    }
    
    /// <summary>
    /// Replaces rather than merges: any template removed from the working list disappears from the
    /// device manager. Save is given both local and global data.
    /// </summary>
    public override async System.Threading.Tasks.Task OnApply()
    {
      // Apply the changes to the template list here, from the settings
      _workspace.Application.DeviceManager.Templates.Clear();
      foreach (RecordingTemplate template in _recordingTemplates) {
        _workspace.Application.DeviceManager.Templates.Add(template);
      }
      _workspace.Application.DeviceManager.Templates.Save(_workspace.Application.LocalData, _workspace.Application.GlobalData);
      base.OnApply();
    }
    
    private void ManageRecordingTemplates_Load(object sender, EventArgs e)
		{
      // Make sure our own templates have no relationship to those in our complex
      IEnumerable<RecordingTemplate> templates = (from template in _workspace.Application.DeviceManager.Templates.Items
                                                   select template.Clone()
                                                 ).Where(t => t != null);

      // Null clones were filtered out above, so the working list starts with no null entries.
      foreach (RecordingTemplate template in templates) {
        _recordingTemplates.Add(template);
      }

			PopulateTemplates();
			UpdateControlStatus();
		}

    private void PopulateTemplates()
    {
      _recordingTemplatesListView.BeginUpdate();
      _recordingTemplatesListView.Items.Clear();
      foreach (RecordingTemplate template in _recordingTemplates) {
        AddToListView(template);
      }

      
      // The view is rebuilt under the current filter, and the first visible item is selected, so
      // after each search the selection moves to the top match.
      if (_recordingTemplatesListView.Items.Count > 0) { _recordingTemplatesListView.Items[0].Selected = true; }
      _recordingTemplatesListView.EndUpdate();
    }
    
    private void AddToListView(RecordingTemplate template)
    {
      if (template == null) return;
      
      // Matching is a case-insensitive substring test on name, description or group heading. For
      // example, the filter "cam" keeps a template named "Studio" whose group heading is "Camera
      // 2".
      string filterText = searchBox1.Text.ToLower();
      
      // The group is looked up before filtering so the device's display name can match. This also
      // creates the group for templates the filter then drops.
      ListViewGroup   group = FindOrCreateGroup(template);
      string          groupHeading = (group != null) ? group.Header : string.Empty;
      
      if (!string.IsNullOrEmpty(filterText) && 
          !template.Name.ToLower().Contains(filterText) && 
          !template.Description.ToLower().Contains(filterText) &&
          !groupHeading.ToLower().Contains(filterText)) 
      {
        return;
      }
      
      ListViewItem item = _recordingTemplatesListView.Items.Add(template.Name);
      item.SubItems.Add(template.Description);
      item.Group = group;
      item.Tag = template;
    }
    
    private ListViewGroup FindOrCreateGroup(RecordingTemplate template)
    {
      ListViewGroup   group = null;      
      
      // Groups are keyed by DeviceType, so all templates for one device share a group. A null
      // result is treated as not yet created.
      group = _recordingTemplatesListView.Groups[template.DeviceType];      
      if (group != null) return group;
  
      IDevicePlugin device = _workspace.Application.Plugins.Find(template.DeviceType) as IDevicePlugin;
      // Templates whose device plugin cannot be found get no group and show with an empty heading.
      if (device != null) {
        group = _recordingTemplatesListView.Groups.Add(template.DeviceType, device.ToString());
      }      
      return group;
    }

    private void _recordingTemplatesListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateControlStatus();
    }
    
    private void UpdateControlStatus()
    {
      bool hasSelection = _recordingTemplatesListView.SelectedItems.Count > 0;
      if (hasSelection) {
        _newBasedOnButton.Enabled = true;
        RecordingTemplate selectedTemplate = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
        bool isGlobal = false;
        if (selectedTemplate != null) {
          isGlobal = selectedTemplate.IsGlobal;
        }
        // Global templates can only serve as a base for new templates; they cannot be edited or
        // removed.
        _editButton.Enabled = !isGlobal;
        _removeButton.Enabled = !isGlobal;
      } else {
        _newBasedOnButton.Enabled = false;
        _editButton.Enabled = false;
        _removeButton.Enabled = false;
      }
    }

    private void searchBox1_TextChanged(object sender, EventArgs e)
    {
      // Restarting the timer on every keystroke means the view is rebuilt only once typing pauses
      // for the 500 ms interval.
      _searchTimer.Stop();
      _searchTimer.Start();
    }

    private void _searchTimer_Tick(object sender, EventArgs e)
    {
      // Stopping first makes each pause trigger one rebuild rather than one per interval.
      _searchTimer.Stop();
      PopulateTemplates();
    }

    private void _addButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_workspace == null) return;
      
      // A null base makes the dialog produce a blank template for the chosen device.
      RecordingTemplate basedonTemplate = null;
      
      using (AddRecordingTemplateDialog dialog = new AddRecordingTemplateDialog( _workspace.Application, basedonTemplate)) {
        if (dialog.ShowDialog(this) == DialogResult.OK) {
          IDeviceUIHandler handler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
          if (handler == null) return;
       
          // The handler gets the chosen device and the dialog's template. A null return adds
          // nothing, and NameIsValid lets the handler reject duplicate names.
          RecordingTemplate template = handler.ManageDeviceRecordingTemplate(_workspace, dialog.DeviceId, dialog.Template, NameIsValid);
          if (template == null) return;
          
          _recordingTemplates.Add(template);
          // Appended without rebuilding, so it is shown only if it passes the current filter.
          AddToListView(template);
        }
      }
    }

    private void _removeButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_recordingTemplatesListView.SelectedItems.Count > 0) {
        RecordingTemplate template = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
        if (template == null) return;
        // Removal is by reference to the Tag object, which is the same instance held in the
        // working list.
        _recordingTemplates.Remove(template);
        _recordingTemplatesListView.SelectedItems[0].Remove();
      }
    }

    private void _editButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_recordingTemplatesListView.SelectedItems.Count <= 0) return;
      IDeviceUIHandler handler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
      if (handler == null) return;
      
      RecordingTemplate template = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
      if (template == null) return;
  
      // Unlike NameIsValid, this check also accepts the template's current name. For example,
      // editing "Default" and keeping the name "Default" passes even though a "Default" already
      // exists for that device.
      RecordingTemplate  newTemplate = handler.ManageDeviceRecordingTemplate(_workspace, template.DeviceType, template, (name, id) => 
                                                              _recordingTemplates.Where(x=> string.Equals(x.DeviceType, id, StringComparison.OrdinalIgnoreCase)).All(y => !string.Equals(name, y.Name))
                                                                              || string.Equals(name, template.Name));
      if (newTemplate == null) return;
      // The returned template replaces the original but is appended at the end, not kept at the
      // old position.
      _recordingTemplates.Remove(template);
      _recordingTemplatesListView.SelectedItems[0].Remove();
      
      _recordingTemplates.Add(newTemplate);
      AddToListView(newTemplate);
    }

    private void _newBasedOnButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_workspace == null) return;
      
      RecordingTemplate       basedonTemplate = _recordingTemplatesListView.SelectedItems[0].Tag as RecordingTemplate;
      IDeviceUIHandler        handler = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
      IDevicePlugin           device = _workspace.Application.Plugins.Find(basedonTemplate.DeviceType) as IDevicePlugin;

      if (basedonTemplate == null || device == null || handler == null) return;

      // A clone with an empty name is edited, so the selected template stays unchanged and the
      // copy needs a new name.
      basedonTemplate = basedonTemplate.Clone();
      basedonTemplate.Name = string.Empty;
      
      basedonTemplate = handler.ManageDeviceRecordingTemplate(_workspace, device.ID, basedonTemplate, NameIsValid);
      
      if (basedonTemplate == null) return;
      
      // The copy of a global template is made non-global so it can later be edited and removed.
      basedonTemplate.IsGlobal = false;
      _recordingTemplates.Add(basedonTemplate);
      AddToListView(basedonTemplate);
    }

    /// <summary>
    /// Returns true when no template of the same device already uses the name.
    /// </summary>
    private bool NameIsValid(string name, string deviceId)
    {
      // Device IDs are compared ignoring case, but names are compared exactly, so "Main" and
      // "main" can coexist for one device. When no template matches the device, any name is valid.
      return _recordingTemplates.Where(x => string.Equals(x.DeviceType, deviceId, StringComparison.OrdinalIgnoreCase))
                                .All(y => !string.Equals(name, y.Name));
    }

    /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Image and Heading supply the icon and title that SettingsPage exposes for this page.
		/// </summary>
		override public Image Image
		{ 
			get
			{
				return BraneRix.UI.Forms.Properties.Resources.T3Image;
			}
		}
		
	  override public string Heading
	  {
	    get { return Strings.RecordingTemplates; }
	  }
		
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageRecordingTemplatesPage));
      this._recordingTemplatesListView = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this._addButton = new System.Windows.Forms.LinkLabel();
      this._newBasedOnButton = new System.Windows.Forms.LinkLabel();
      this._editButton = new System.Windows.Forms.LinkLabel();
      this._removeButton = new System.Windows.Forms.LinkLabel();
      this._searchTimer = new System.Windows.Forms.Timer(this.components);
      this.searchBox1 = new BraneRix.UI.Forms.SearchBox();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // _recordingTemplatesListView
      // 
      resources.ApplyResources(this._recordingTemplatesListView, "_recordingTemplatesListView");
      this._recordingTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this._recordingTemplatesListView.FullRowSelect = true;
      this._recordingTemplatesListView.HideSelection = false;
      this._recordingTemplatesListView.MultiSelect = false;
      this._recordingTemplatesListView.Name = "_recordingTemplatesListView";
      this._recordingTemplatesListView.UseCompatibleStateImageBehavior = false;
      this._recordingTemplatesListView.View = System.Windows.Forms.View.Details;
      this._recordingTemplatesListView.SelectedIndexChanged += new System.EventHandler(this._recordingTemplatesListView_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // columnHeader2
      // 
      resources.ApplyResources(this.columnHeader2, "columnHeader2");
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
      this._addButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this._addButton.LinkColor = System.Drawing.Color.RoyalBlue;
      this._addButton.Name = "_addButton";
      this._addButton.TabStop = true;
      this._addButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addButton_LinkClicked);
      // 
      // _newBasedOnButton
      // 
      resources.ApplyResources(this._newBasedOnButton, "_newBasedOnButton");
      this._newBasedOnButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this._newBasedOnButton.LinkColor = System.Drawing.Color.RoyalBlue;
      this._newBasedOnButton.Name = "_newBasedOnButton";
      this._newBasedOnButton.TabStop = true;
      this._newBasedOnButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._newBasedOnButton_LinkClicked);
      // 
      // _editButton
      // 
      resources.ApplyResources(this._editButton, "_editButton");
      this._editButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this._editButton.LinkColor = System.Drawing.Color.SteelBlue;
      this._editButton.Name = "_editButton";
      this._editButton.TabStop = true;
      this._editButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._editButton_LinkClicked);
      // 
      // _removeButton
      // 
      resources.ApplyResources(this._removeButton, "_removeButton");
      this._removeButton.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this._removeButton.LinkColor = System.Drawing.Color.RoyalBlue;
      this._removeButton.Name = "_removeButton";
      this._removeButton.TabStop = true;
      this._removeButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._removeButton_LinkClicked);
      // 
      // _searchTimer
      // 
      this._searchTimer.Interval = 500;
      this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
      // 
      // searchBox1
      // 
      resources.ApplyResources(this.searchBox1, "searchBox1");
      this.searchBox1.BackColor = System.Drawing.Color.Transparent;
      this.searchBox1.Name = "searchBox1";
      this.searchBox1.SearchActive = false;
      this.searchBox1.SearchTerm = "";
      this.searchBox1.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
      // 
      // ManageRecordingTemplatesPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.searchBox1);
      this.Controls.Add(this._recordingTemplatesListView);
      this.Name = "ManageRecordingTemplatesPage";
      this.Load += new System.EventHandler(this.ManageRecordingTemplates_Load);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
	}
  #endregion
}
