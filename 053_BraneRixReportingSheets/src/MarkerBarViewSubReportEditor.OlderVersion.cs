/*
 * Lets the user pick a page duration and a set of marker types for a marker bar sub-report,
 * reading and writing both through a PropertyBag data source. On Load, when a workspace is set,
 * the marker type list is built from the workspace and then the stored values are loaded, which
 * may rebuild the list to show saved checks. The checked types live in selectedMarkerTypes rather
 * than in the list view, so they survive the list being cleared and refiltered as the filter text
 * changes. Apply writes the duration and the selection back under the Schema keys, and edits raise
 * DataSourceChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// A user control that provides UI for configuring filtering properties of a marker bar sub-report.
  /// </summary>
  public class MarkerBarViewSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
  {

    #region Nested Schema class

    /// <summary>
    /// Keys under which this editor keeps its values in the PropertyBag; Apply writes and
    /// LoadDataSource reads the same names.
    /// </summary>
    public class Schema
    {
      public const string PageDuration = "PageDuration";
      public const string MarkerTypes = "MarkerTypes";
    }

    #endregion

    #region Private fields

    IWorkspace workspace;
    PropertyBag dataSource;
    /// <summary>
    /// True while SetupMarkerTypeBox rebuilds the list, so typeList_ItemChecked ignores check
    /// events caused by repopulating rather than by the user.
    /// </summary>
    bool updating = false;

    /// <summary>
    /// The current selection, independent of which items the filter shows; AddMarkerTypeItem reads
    /// it to restore check marks and typeList_ItemChecked keeps it in step with the user's clicks.
    /// </summary>
    readonly List<IMarkerTypeInfo> selectedMarkerTypes;

    private System.ComponentModel.IContainer components = null;
    private GroupBox markersBox;
    private GroupBox pageBoundariesBox;
    private NumericTextBox pageBoundariesText;
    private Label label1;
    private Label unitLabel;
    private ErrorProvider errorProvider;
    private SearchTextBox filterText;
    private ListView typeList;
    private ColumnHeader labelColumn;
    private ColumnHeader typeColumn;
    private FlowLayoutPanel flowLayoutPanel;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkerBarViewSubReportEditor" /> class.
    /// </summary>
    public MarkerBarViewSubReportEditor()
    {
      dataSource = new PropertyBag();
      selectedMarkerTypes = new List<IMarkerTypeInfo>();
      InitializeComponent();
      pageBoundariesText.Text = Localizer.GetString(StringId.PageBoundaries, Localizer.SigOneScope);
    }

    /// <summary>
    /// Each change to the filter text rebuilds the whole list; check marks come back from
    /// selectedMarkerTypes.
    /// </summary>
    void filterText_TextChanged(object sender, EventArgs e)
    {
      SetupMarkerTypeBox();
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
      int pageDuration;
      // The duration is stored only when the text parses as an integer, with no range check here;
      // otherwise the data source keeps its previous value. The marker types are always written,
      // so an empty selection stores an empty string.
      if (int.TryParse(pageBoundariesText.Text, out pageDuration))
        dataSource[Schema.PageDuration] = pageDuration;
      dataSource[Schema.MarkerTypes] = GetSelectedMarkerTypesString();
    }

    /// <summary>
    /// Joins the selected types in selection order, each followed by a semicolon, so two selected
    /// types give "X;Y;" where X and Y are their Type strings; LoadDataSource splits this format
    /// back apart.
    /// </summary>
    string GetSelectedMarkerTypesString()
    {
      var builder = new StringBuilder();
      foreach (var type in selectedMarkerTypes)
      {
        builder.Append(type.Type.ToString());
        builder.Append(';');
      }
      return builder.ToString();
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
    /// LoadDataSource uses the workspace without its own null check, so it runs only inside this
    /// check; with no workspace the list stays empty and stored values are not shown.
    /// </summary>
    void HypnogramSubReportEditor_Load(object sender, EventArgs e)
    {
      if (workspace != null)
      {
        SuspendLayout();
        SetupMarkerTypeBox();
        ResumeLayout();
        LoadDataSource();
      }
    }

    private void SetupMarkerTypeBox()
    {
      // The list is emptied and refilled on every call; with filter text, a type is shown only if
      // its label or its Type string contains the text, compared in lower case, so "ab" matches a
      // label "Tabs".
      updating = true;
      typeList.SuspendLayout();
      typeList.Items.Clear();
      if (workspace != null)
      {
        foreach (var markerType in workspace.Application.MarkerTypes.Types)
        {
          bool add = false;
          if (!string.IsNullOrEmpty(filterText.Text))
          {
            if (markerType.Properties.Label.ToLower().Contains(filterText.Text.ToLower())
              || markerType.Type.ToString().ToLower().Contains(filterText.Text.ToLower()))
              add = true;
          }
          else
            add = true;

          if (add)
            AddMarkerTypeItem(markerType);
        }
      }
      updating = false;
      typeList.ResumeLayout();
    }

    private void AddMarkerTypeItem(IMarkerTypeInfo markerType)
    {
      var item = new ListViewItem();
      item.Text = markerType.Properties.Label;
      item.SubItems.Add(markerType.Type.ToString());
      item.Tag = markerType;

      if (selectedMarkerTypes.Contains(markerType))
        item.Checked = true;

      typeList.Items.Add(item);
    }

    void LoadDataSource()
    {
      // A stored duration is shown only if it lies strictly between 10 and 2000, the range the
      // validator accepts; otherwise the text box keeps the value set in the constructor.
      if (dataSource.ValueExists(Schema.PageDuration, typeof(Int32)))
      {
        int pageDuration = (int)dataSource[Schema.PageDuration];
        if (pageDuration > 10 && pageDuration < 2000)
          pageBoundariesText.Text = pageDuration.ToString();
      }
      if (dataSource.ValueExists(Schema.MarkerTypes, typeof(string)))
      {
        string typeStrings = (string)dataSource[Schema.MarkerTypes];
        // The empty token after the trailing semicolon is dropped; tokens for which FindType
        // returns null are skipped, and a repeated token adds its type again since this path does
        // not check Contains.
        var toks = typeStrings.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var tok in toks)
        {
          var markerType = workspace.Application.MarkerTypes.FindType(MarkerType.Parse(tok));
          if (markerType != null)
            selectedMarkerTypes.Add(markerType);
        }
        // The list was built before the selection was read, so it is rebuilt to show the restored
        // check marks.
        if (selectedMarkerTypes.Count > 0)
          SetupMarkerTypeBox();
      }
    }

    void pageBoundariesText_Validating(object sender, CancelEventArgs e)
    {
      int pageDuration;

      // Accepts 11 through 1999: 1999 clears the error, while 10 or 2000 show the range message
      // and cancel, keeping focus in the box; text that is not an integer gets the NaN message and
      // also cancels.
      if (int.TryParse(pageBoundariesText.Text, out pageDuration))
      {
        if (pageDuration > 10 && pageDuration < 2000)
          errorProvider.Clear();
        else
        {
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

    private void typeList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      // The Contains check keeps each type in the selection once, and Remove on uncheck drops it.
      if (!updating)
      {
        if (e.Item.Checked)
        {
          if (!selectedMarkerTypes.Contains(e.Item.Tag as IMarkerTypeInfo))
            selectedMarkerTypes.Add(e.Item.Tag as IMarkerTypeInfo);
        }
        else
          selectedMarkerTypes.Remove(e.Item.Tag as IMarkerTypeInfo);
        RaiseDataSourceChangedEvent();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerBarViewSubReportEditor));
      this.markersBox = new GroupBox();
      this.filterText = new SearchTextBox();
      this.typeList = new ListView();
      this.labelColumn = new ColumnHeader();
      this.typeColumn = new ColumnHeader();
      this.pageBoundariesBox = new GroupBox();
      this.unitLabel = new Label();
      this.pageBoundariesText = new NumericTextBox();
      this.label1 = new Label();
      this.errorProvider = new ErrorProvider(this.components);
      this.flowLayoutPanel = new FlowLayoutPanel();
      this.markersBox.SuspendLayout();
      this.pageBoundariesBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.flowLayoutPanel.SuspendLayout();
      this.SuspendLayout();

      this.markersBox.Controls.Add(this.filterText);
      this.markersBox.Controls.Add(this.typeList);
      resources.ApplyResources(this.markersBox, "markersBox");
      this.markersBox.Name = "markersBox";
      this.markersBox.TabStop = false;

      resources.ApplyResources(this.filterText, "filterText");
      this.filterText.BackColor = Color.Transparent;
      this.filterText.Name = "filterText";
      this.filterText.SearchTerm = string.Empty;
      this.filterText.TextChanged += new EventHandler(this.filterText_TextChanged);

      resources.ApplyResources(this.typeList, "typeList");
      this.typeList.CheckBoxes = true;
      this.typeList.Columns.AddRange(new ColumnHeader[] {
        this.labelColumn,
        this.typeColumn});
      this.typeList.Name = "typeList";
      this.typeList.UseCompatibleStateImageBehavior = false;
      this.typeList.View = View.Details;
      this.typeList.ItemChecked += new ItemCheckedEventHandler(this.typeList_ItemChecked);

      resources.ApplyResources(this.labelColumn, "labelColumn");
      resources.ApplyResources(this.typeColumn, "typeColumn");

      resources.ApplyResources(this.pageBoundariesBox, "pageBoundariesBox");
      this.pageBoundariesBox.Controls.Add(this.flowLayoutPanel);
      this.pageBoundariesBox.Name = "pageBoundariesBox";
      this.pageBoundariesBox.TabStop = false;

      resources.ApplyResources(this.unitLabel, "unitLabel");
      this.unitLabel.Name = "unitLabel";

      resources.ApplyResources(this.pageBoundariesText, "pageBoundariesText");
      this.pageBoundariesText.Name = "pageBoundariesText";
      this.pageBoundariesText.TextChanged += new EventHandler(this.control_Changed);
      this.pageBoundariesText.Validating += new CancelEventHandler(this.pageBoundariesText_Validating);

      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";

      this.errorProvider.ContainerControl = this;

      resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
      this.flowLayoutPanel.Controls.Add(this.label1);
      this.flowLayoutPanel.Controls.Add(this.pageBoundariesText);
      this.flowLayoutPanel.Controls.Add(this.unitLabel);
      this.flowLayoutPanel.Name = "flowLayoutPanel";

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.pageBoundariesBox);
      this.Controls.Add(this.markersBox);
      this.Name = "MarkerBarViewSubReportEditor";
      this.Load += new EventHandler(this.HypnogramSubReportEditor_Load);
      this.markersBox.ResumeLayout(false);
      this.pageBoundariesBox.ResumeLayout(false);
      this.pageBoundariesBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.flowLayoutPanel.ResumeLayout(false);
      this.flowLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
