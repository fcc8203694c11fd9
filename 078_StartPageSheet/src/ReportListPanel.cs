/*
 * Shows a scrolling stack of report entries, one list item per IReportDescription passed to
 * SetReports, and routes each item's AddItem event to the workspace given to SetWorkspace. The
 * items are rebuilt from scratch on every SetReports call. AddReport reads the workspace only when
 * an event fires, so the workspace may be set before or after the reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.StartPageSheet;


internal sealed class ReportListPanel : UserControl
{
    List<IReportDescription> _reports = new List<IReportDescription> ();
    IWorkspace _workspace;

    public ReportListPanel ()
    {
        InitializeComponent ();
    }

    public IWorkspace GetWorkspace ()
    {
        return _workspace;
    }

    public void SetWorkspace (IWorkspace workspace)
    {
        _workspace = workspace;
    }

    public IReportDescription[] GetReports ()
    {
        return _reports.ToArray ();
    }

    /// <summary>
    /// Replaces every existing item; a null array clears the panel and leaves the stored list null
    /// rather than empty.
    /// </summary>
    public void SetReports (IReportDescription[] value)
    {
        Controls.Clear ();
        if (value != null)
        {
            _reports = new List<IReportDescription> (value);
            foreach (IReportDescription report in _reports)
            {
                ReportTemplateListItem control = new ReportTemplateListItem ();
                control.Report = report;
                control.AddItem += AddReport;
                // Docking is applied from the last child to the first, so inserting each new item
                // at index 0 stacks the items top to bottom in array order.
                AddReportItem (control, 0);
            }
        }
        else
            _reports = null;
    }

    /// <summary>
    /// Does nothing unless a workspace is set and the sender itself is an IReportDescription.
    /// </summary>
    void AddReport (object sender, EventArgs e)
    {
        IReportDescription report = sender as IReportDescription;
        if (_workspace != null && report != null)
            _workspace.DisplayReport (report, true);
    }

    protected void AddReportItem (ReportTemplateListItem control, int index)
    {
        control.Dock = DockStyle.Top;
        Controls.Add (control);
        Controls.SetChildIndex (control, index);
    }

    private void InitializeComponent ()
    {
        this.SuspendLayout ();
        // 
        // SheetTemplateListView
        // 
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.Transparent;
        this.DoubleBuffered = true;
        this.Name = "SheetTemplateListView";
        this.Size = new System.Drawing.Size (411, 220);
        this.ResumeLayout (false);
    }
}
