/*
 * Shows a modal list of report descriptions and returns the one the user picks. The array passed
 * to the constructor fills the list on Load; Select is enabled only while an item is selected, and
 * after the dialog closes the caller reads ReportDescription, which yields the selected item or
 * null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// A simple dialog for selecting a report.
  /// </summary>
  public class SelectReportDialog : Form
  {
    #region Private fields

    /// <summary>
    /// Kept from the constructor and read only at Load, so the list reflects the array's contents
    /// at that time.
    /// </summary>
    readonly IReportDescription[] reports;

    private System.ComponentModel.IContainer components = null;
    private Label label1;
    private ListBox reportSelector;
    private Button cancelButton;
    private Button selectButton;

    #endregion

    #region Contstruction

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectReportDialog" /> class.
    /// </summary>
    /// <param name="reports">The collection of reports, from which the user may choose, and the client may later query.</param>
    public SelectReportDialog(IReportDescription[] reports)
    {
      InitializeComponent();
      this.reports = reports;
    }

    #endregion

    private void SelectReportDescriptor_Load(object sender, EventArgs e)
    {
      // A null or empty array leaves the list empty, so Select stays disabled.
      if (reports != null && reports.Length > 0)
      {
        foreach (var rpt in reports)
        {
          reportSelector.Items.Add(rpt);
        }
      }
      // Called after filling so the Select button starts disabled, as no item is selected yet.
      SelectionChanged();
    }

    private void SelectionChanged()
    {
      // Select carries DialogResult.OK and is the AcceptButton; disabling it means neither
      // clicking it nor pressing Enter picks a report while nothing is chosen.
      selectButton.Enabled = reportSelector.SelectedIndex >= 0;
    }

    private void reportSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    #region Public properties

    /// <summary>
    /// Gets the user-selected report object.
    /// </summary>
    /// <value>The report base.</value>
    public IReportDescription ReportDescription { get { return (reportSelector.SelectedIndex >= 0 ? reportSelector.SelectedItem as IReportDescription : null); } }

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectReportDialog));
      this.label1 = new Label();
      this.reportSelector = new ListBox();
      this.cancelButton = new Button();
      this.selectButton = new Button();
      this.SuspendLayout();

      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";

      this.reportSelector.FormattingEnabled = true;
      resources.ApplyResources(this.reportSelector, "reportSelector");
      this.reportSelector.Name = "reportSelector";
      this.reportSelector.SelectedIndexChanged += new EventHandler(this.reportSelector_SelectedIndexChanged);

      this.cancelButton.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = true;

      this.selectButton.DialogResult = DialogResult.OK;
      resources.ApplyResources(this.selectButton, "selectButton");
      this.selectButton.Name = "selectButton";
      this.selectButton.UseVisualStyleBackColor = true;

      this.AcceptButton = this.selectButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.Controls.Add(this.selectButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.reportSelector);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectReportDialog";
      this.ShowInTaskbar = false;
      this.Load += new EventHandler(this.SelectReportDescriptor_Load);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
