using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// A user control that provides UI for configuring filtering properties of an analysis protocol sub-report.
  /// </summary>
  public partial class AnalysisProtocolSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
  {
    #region Private fields

    /// <summary>
    /// Starts as an empty bag, so Load and Apply can run even if DataSource is never set. The
    /// setter ignores anything that is not a PropertyBag.
    /// </summary>
    PropertyBag dataSource;
    IWorkspace workspace;

    private System.ComponentModel.IContainer components = null;
    private CheckBox filterCheck;
    private CheckedListBox detectorList;
    private CheckBox markersCheck;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="AnalysisProtocolSubReportEditor" /> class.
    /// </summary>
    public AnalysisProtocolSubReportEditor()
    {
      InitializeComponent();
      // ItemCheck fires before the checked state changes, so listeners that read the list at once
      // still see the old state.
      detectorList.ItemCheck += new ItemCheckEventHandler(detectorList_ItemCheck);
      dataSource = new PropertyBag();
    }

    void detectorList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      RaiseDataSourceChangedEvent();
    }

    #endregion

    #region ITaskControl Members

    /// <summary>
    /// Gets a value indicating whether there are any concerns about possibly losing data by closing this task.
    /// </summary>
    public bool CanClose { get { return true; } }

    /// <summary>
    /// Gets a value indicating whether this instance of <see cref="T:System.Windows.Forms.UserControl" /> has something to say.
    /// </summary>
    /// <value><c>true</c> if this instance has info; otherwise, <c>false</c>.</value>
    public bool HasInfo { get { return false; } }

    /// <summary>
    /// Gets the ID of the help topic to display to the user.
    /// </summary>
    public int HelpID { get { return 0; } }

    /// <summary>
    /// This event is signaled when the values of the Data Source properties get changed.
    /// </summary>
    public event EventHandler DataSourceChanged;

    /// <summary>
    /// Validates the current state of the control. Called before this instance is closed.
    /// </summary>
    /// <returns>
    /// False if the control contains invalid values, otherwise true.
    /// </returns>
    bool ITaskControl.Closing()
    {
      return true;
    }

    /// <summary>
    /// Tells the control to persist any value changes in its UI back to the data source. Called when this instance is being closed.
    /// </summary>
    void ITaskControl.Apply()
    {
      // Values go to the bag only here; checking boxes only raises DataSourceChanged and writes
      // nothing.
      dataSource["FilterByDetection"] = filterCheck.Checked;
      dataSource["DetectorIDs"] = GetDetectorStringList();
      dataSource["FilterByMarkers"] = markersCheck.Checked;
    }

    /// <summary>
    /// Gets or sets the data source for this instance. These can ba anything appropriate to the context, e.g a row view, a class instance, or an IDictionary with string-keys.
    /// </summary>
    public object DataSource
    {
      get
      {
        return dataSource;
      }
      set
      {
        // A value that is not a PropertyBag, including null, is ignored and the current bag is
        // kept.
        if (value is PropertyBag)
          dataSource = value as PropertyBag;
      }
    }

    /// <summary>
    /// Sets a reference to the workspace of this instance.
    /// </summary>
    public IWorkspace Workspace
    {
      set { workspace = value; }
      get { return workspace; }
    }

    /// <summary>
    /// Raises the data source changed event.
    /// </summary>
    public void RaiseDataSourceChangedEvent()
    {
      if (DataSourceChanged != null)
        DataSourceChanged(this, EventArgs.Empty);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Detectors are added before the stored IDs are applied, because SelectDetectors can only
    /// check items already in the list. Setting filterCheck here runs anyChecked_Changed, which
    /// also enables or disables the list.
    /// </summary>
    void AnalysisProtocolSubReportEditor_Load(object sender, EventArgs e)
    {
      // Expects Workspace to be set before the control loads.
      foreach (var detector in workspace.Application.AnalysisProtocolManager.Detectors)
        detectorList.Items.Add(detector);

      if (dataSource.ValueExists("FilterByDetection", typeof(bool)))
        filterCheck.Checked = (bool)dataSource["FilterByDetection"];

      if (dataSource.ValueExists("FilterByMarkers", typeof(bool)))
        markersCheck.Checked = (bool)dataSource["FilterByMarkers"];

      if (dataSource.ValueExists("DetectorIDs", typeof(string)))
        SelectDetectors(dataSource["DetectorIDs"] as string);
    }

    /// <summary>
    /// Converts the UI state to a delimited string, with the detectors' IDs.
    /// </summary>
    /// <returns>System.String.</returns>
    private object GetDetectorStringList()
    {
      // Each checked detector ID goes on its own line, so an empty selection gives an empty
      // string.
      var builder = new StringBuilder();
      foreach (var item in detectorList.CheckedItems)
      {
        if (item is IDetectorPlugin)
          builder.AppendLine((item as IDetectorPlugin).ID);
      }
      return builder.ToString();
    }

    /// <summary>
    /// Apply an amalgamated list of detectors indicated by the string's tokens to the detector list box.
    /// </summary>
    /// <param name="ids">System.String.</param>
    void SelectDetectors(string ids)
    {
      // Empty tokens are dropped, so repeated separators add nothing. IDs that do not resolve to a
      // detector in the list are skipped.
      string[] delim = { CheckboxListSeparator };
      string[] toks = ids.Split(delim, StringSplitOptions.RemoveEmptyEntries);
      // BeginUpdate and EndUpdate keep the list from repainting once per checked item.
      detectorList.BeginUpdate();
      foreach (string id in toks)
      {
        var detector = workspace.Application.Plugins.Find(id) as IDetectorPlugin;
        if (detector != null)
        {
          int index = detectorList.Items.IndexOf(detector);
          if (index >= 0)
            detectorList.SetItemChecked(index, true);
        }
      }
      detectorList.EndUpdate();
    }

    void control_Changed(object sender, EventArgs e)
    {
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// The detector list is usable only while filtering by detection is on. Both check boxes share
    /// this handler, so the list state is refreshed whichever one changes.
    /// </summary>
    void anyChecked_Changed(object sender, EventArgs e)
    {
      detectorList.Enabled = filterCheck.Checked;
      RaiseDataSourceChangedEvent();
    }

    #endregion

    #region Designer code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisProtocolSubReportEditor));
      this.filterCheck = new CheckBox();
      this.detectorList = new CheckedListBox();
      this.markersCheck = new CheckBox();
      this.SuspendLayout();

      resources.ApplyResources(this.filterCheck, "filterCheck");
      this.filterCheck.Name = "filterCheck";
      this.filterCheck.UseVisualStyleBackColor = true;
      this.filterCheck.CheckedChanged += new EventHandler(this.anyChecked_Changed);

      resources.ApplyResources(this.detectorList, "detectorList");
      this.detectorList.FormattingEnabled = true;
      this.detectorList.Name = "detectorList";

      resources.ApplyResources(this.markersCheck, "markersCheck");
      this.markersCheck.Checked = true;
      this.markersCheck.CheckState = CheckState.Checked;
      this.markersCheck.Name = "markersCheck";
      this.markersCheck.UseVisualStyleBackColor = true;
      this.markersCheck.CheckedChanged += new EventHandler(this.anyChecked_Changed);

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.markersCheck);
      this.Controls.Add(this.detectorList);
      this.Controls.Add(this.filterCheck);
      this.Name = "AnalysisProtocolSubReportEditor";
      this.Load += new EventHandler(this.AnalysisProtocolSubReportEditor_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
