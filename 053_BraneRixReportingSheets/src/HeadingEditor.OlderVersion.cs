using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// A user control that provides UI for configuring the title of a heading.
  /// </summary>
  public class HeadingEditor : UserControl, ITaskControl, ITaskPaneActions
  {
    #region Private fields

    /// <summary>
    /// Stays a PropertyBag, because the DataSource setter accepts nothing else.
    /// </summary>
    PropertyBag dataSource;
    IWorkspace workspace;

    private System.ComponentModel.IContainer components = null;
    private Label label1;
    private TextBox titleText;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="HeadingEditor" /> class.
    /// </summary>
    public HeadingEditor()
    {
      InitializeComponent();
      dataSource = new PropertyBag();
      // Seeds an empty title, so Load finds a value even when no data source is supplied.
      dataSource["Title"] = string.Empty;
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
      // The title is stored only on Apply; typing only raises DataSourceChanged.
      dataSource["Title"] = titleText.Text;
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
        // Non-PropertyBag values, including null, leave the current bag in place.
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
    /// Runs on Load, so a DataSource set after the constructor but before the control is shown is
    /// still picked up.
    /// </summary>
    void EditDataControl_Load(object sender, EventArgs e)
    {
      // The value is cast to string, so a stored Title of another type would throw here.
      if (dataSource.ValueExists("Title"))
      {
        titleText.Text = (string)dataSource["Title"];
      }
    }

    /// <summary>
    /// Wired to TextChanged, so listeners are told on every keystroke.
    /// </summary>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeadingEditor));
      this.label1 = new Label();
      this.titleText = new TextBox();
      this.SuspendLayout();

      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";

      resources.ApplyResources(this.titleText, "titleText");
      this.titleText.Name = "titleText";
      this.titleText.TextChanged += new EventHandler(this.control_Changed);

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.titleText);
      this.Controls.Add(this.label1);
      this.Name = "HeadingEditor";
      this.Load += new EventHandler(this.EditDataControl_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
