using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// A user control that provides UI for configuring filtering properties of an hypnogram sub-report.
  /// </summary>
  public class HypnogramSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
  {
    #region Private fields

    IWorkspace workspace;
    PropertyBag dataSource;

    private System.ComponentModel.IContainer components = null;
    private GroupBox markersBox;
    private GroupBox pageBoundariesBox;
    private NumericTextBox pageBoundariesText;
    private Label label1;
    private Label unitLabel;
    private ErrorProvider errorProvider;
    private Label markerSetLabel;
    private ComboBox markerSetList;
    private FlowLayoutPanel flowLayoutPanel;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="HypnogramSubReportEditor" /> class.
    /// </summary>
    public HypnogramSubReportEditor()
    {
      // The bag is created before InitializeComponent, so no designer-time handler finds it null.
      dataSource = new PropertyBag();
      InitializeComponent();
      // Sets a localized default page length. Load replaces it only with a stored value inside the
      // accepted range.
      pageBoundariesText.Text = Localizer.GetString(StringId.PageBoundaries, Localizer.SigOneScope);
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

    // the newer ITaskPaneActions' members, as the other editors answer them
    public bool ShowNumber { get { return true; } }

    public bool CanCollapse { get { return true; } }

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
      int pageDuration;
      // Text that does not parse leaves any stored PageDuration unchanged. A value that parses is
      // stored even when it is outside the range that Validating enforces.
      if (int.TryParse(pageBoundariesText.Text, out pageDuration))
        dataSource["GraphHeight"] = pageDuration;
      // The marker set is stored by name and found again by name in LoadDataSource.
      if (markerSetList.SelectedItem != null)
        dataSource["MarkerGroup"] = (markerSetList.SelectedItem as IEventGroup).Name;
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
    /// Without a workspace, nothing is filled or loaded and the controls keep their defaults.
    /// </summary>
    void HypnogramSubReportEditor_Load(object sender, EventArgs e)
    {
      if (workspace != null)
      {
        SuspendLayout();
        // The combo box must be filled before LoadDataSource, because the selection there picks
        // from its items.
        SetupMarkerSetBox();
        ResumeLayout();
        LoadDataSource();
      }
    }

    private void SetupMarkerSetBox()
    {
      markerSetList.SuspendLayout();
      markerSetList.Items.Clear();
      if (workspace != null)
      {
        foreach (var markerSet in workspace.Application.Events.Groups)
          markerSetList.Items.Add(markerSet);
      }
      markerSetList.ResumeLayout();
    }

    /// <summary>
    /// Choosing a marker set: the stored name first, then the application's default group, then the
    /// first item. With no stored name, it goes straight to the first item.
    /// </summary>
    void LoadDataSource()
    {
      // page duration
      if (dataSource.ValueExists("GraphHeight", typeof(Int32)))
      {
        int pageDuration = (int)dataSource["GraphHeight"];
        // Only 11 to 1999 is accepted. For example, 10 or 2000 leaves the default text in place,
        // the same bounds Validating applies.
        if (pageDuration > 10 && pageDuration < 2000)

          pageBoundariesText.Text = pageDuration.ToString();
      }

      // marker set
      if (dataSource.ValueExists("MarkerGroup", typeof(string)))
      {
        string markerSetName = (string)dataSource["MarkerGroup"];
        var set = workspace.Application.Events.Groups[markerSetName];
        if (set != null)
        {
          markerSetList.SelectedItem = set;
          // Returning early keeps the fallbacks below from overriding a match that was found.
          return;
        }
        var defName = workspace.Application.Settings.GetStringValue(ComponentModel.Constants.SettingsKeys.DefaultMarkerGroup, ComponentModel.Constants.Settings.DefaultMarkerGroup);
        set = workspace.Application.Events.Groups[defName];
        if (set != null)
        {
          markerSetList.SelectedItem = set;
          return;
        }
        if (markerSetList.Items.Count > 0)
          markerSetList.SelectedIndex = 0;
      }
      else if (markerSetList.Items.Count > 0)
        markerSetList.SelectedIndex = 0;
    }

    /// <summary>
    /// Range check with strict bounds: 11 to 1999 passes, while 10, 2000 and text that is not a
    /// number keep the focus here through e.Cancel.
    /// </summary>
    void pageBoundariesText_Validating(object sender, CancelEventArgs e)
    {
      int pageDuration;

      if (int.TryParse(pageBoundariesText.Text, out pageDuration))
      {
        if (pageDuration > 10 && pageDuration < 2000)
          errorProvider.Clear();
        else
        {
          // The message shows the bounds 10 and 2000, which are excluded.
          errorProvider.SetError(pageBoundariesText, string.Format(StringRepository.DurationRangeError, 10, 2000));
          e.Cancel = true;
        }
      }
      else
      {
        errorProvider.SetError(pageBoundariesText, StringRepository.NaN);
        e.Cancel = true;
      }
    }

    void control_Changed(object sender, EventArgs e)
    {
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HypnogramSubReportEditor));
      this.markersBox = new GroupBox();
      this.markerSetLabel = new Label();
      this.markerSetList = new ComboBox();
      this.pageBoundariesBox = new GroupBox();
      this.flowLayoutPanel = new FlowLayoutPanel();
      this.label1 = new Label();
      this.pageBoundariesText = new NumericTextBox();
      this.unitLabel = new Label();
      this.errorProvider = new ErrorProvider(this.components);
      this.markersBox.SuspendLayout();
      this.pageBoundariesBox.SuspendLayout();
      this.flowLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();

      this.markersBox.Controls.Add(this.markerSetLabel);
      this.markersBox.Controls.Add(this.markerSetList);
      resources.ApplyResources(this.markersBox, "markersBox");
      this.markersBox.Name = "markersBox";
      this.markersBox.TabStop = false;

      resources.ApplyResources(this.markerSetLabel, "markerSetLabel");
      this.markerSetLabel.Name = "markerSetLabel";

      this.markerSetList.DropDownStyle = ComboBoxStyle.DropDownList;
      this.markerSetList.FormattingEnabled = true;
      resources.ApplyResources(this.markerSetList, "markerSetList");
      this.markerSetList.Name = "markerSetList";

      this.pageBoundariesBox.Controls.Add(this.flowLayoutPanel);
      resources.ApplyResources(this.pageBoundariesBox, "pageBoundariesBox");
      this.pageBoundariesBox.Name = "pageBoundariesBox";
      this.pageBoundariesBox.TabStop = false;

      this.flowLayoutPanel.Controls.Add(this.label1);
      this.flowLayoutPanel.Controls.Add(this.pageBoundariesText);
      this.flowLayoutPanel.Controls.Add(this.unitLabel);
      resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
      this.flowLayoutPanel.Name = "flowLayoutPanel";

      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";

      resources.ApplyResources(this.pageBoundariesText, "pageBoundariesText");
      this.pageBoundariesText.Name = "pageBoundariesText";
      this.pageBoundariesText.TextChanged += new EventHandler(this.control_Changed);
      this.pageBoundariesText.Validating += new CancelEventHandler(this.pageBoundariesText_Validating);

      resources.ApplyResources(this.unitLabel, "unitLabel");
      this.unitLabel.Name = "unitLabel";

      this.errorProvider.ContainerControl = this;

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.pageBoundariesBox);
      this.Controls.Add(this.markersBox);
      this.Name = "HypnogramSubReportEditor";
      this.Load += new EventHandler(this.HypnogramSubReportEditor_Load);
      this.markersBox.ResumeLayout(false);
      this.markersBox.PerformLayout();
      this.pageBoundariesBox.ResumeLayout(false);
      this.flowLayoutPanel.ResumeLayout(false);
      this.flowLayoutPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
