/*
 * Shows a scrolling stack of sheet templates that can be added to a workspace, leaving out system
 * templates and any whose plugin is switched off by the three exclude flags. Each item's AddItem
 * event makes AddSheet create a sheet from that item's template in the workspace. RemoveControl
 * drops an item and moves focus to the item that takes its place. The flags are read only while
 * SetSheetTemplates builds the items, so they must be set before that call to take effect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.StartPageSheet;


internal sealed class SheetTemplatePanel : UserControl
{
    List<ISheetTemplate> _templates = new List<ISheetTemplate> ();
    IWorkspace _workspace;
    private bool _disableCalculation;
    private bool _disableHeatmap;
    private bool _disableTable;

    public SheetTemplatePanel ()
    {
        InitializeComponent ();
    }

    /// <summary>
    /// The numbered filter accessors map as follows: first to the calculations plugin ID, second to
    /// heatmap and third to table.
    /// </summary>
    public bool GetExcludeSecondPluginFilter ()
    {
        return _disableHeatmap;
    }

    public void SetExcludeSecondPluginFilter (bool value)
    {
        _disableHeatmap = value;
    }

    public bool GetExcludeFirstPluginFilter ()
    {
        return _disableCalculation;
    }

    public void SetExcludeFirstPluginFilter (bool value)
    {
        _disableCalculation = value;
    }

    public bool GetExcludeThirdPluginFilter ()
    {
        return _disableTable;
    }

    public void SetExcludeThirdPluginFilter (bool value)
    {
        _disableTable = value;
    }

    public IWorkspace GetWorkspace ()
    {
        return _workspace;
    }

    public void SetWorkspace (IWorkspace workspace)
    {
        _workspace = workspace;
    }

    public ISheetTemplate[] GetSheetTemplates ()
    {
        return _templates.ToArray ();
    }

    public void SetSheetTemplates (ISheetTemplate[] value)
    {
        Controls.Clear ();
        if (value != null)
        {
            _templates = new List<ISheetTemplate> (value);
            foreach (ISheetTemplate template in _templates)
            {
                // System templates stay in the stored list but never get an item, and every other
                // template is cast to SignalSheetTemplate to read its plugin ID.
                if (!template.IsSystem)
                {
                    var signalTemplate = (BraneRix.UI.Core.SignalSheetTemplate)template;
                    // The calculations and table checks ignore case, while the heatmap check uses
                    // the two-argument Compare, which is case-sensitive.
                    if (_disableCalculation && string.Compare (signalTemplate.SheetModel.PluginID, "branerix.calculations", true) == 0)
                        continue;
                    else if (_disableHeatmap && string.Compare (signalTemplate.SheetModel.PluginID, "branerix.heatmap") == 0)
                        continue;
                    else if (_disableTable && string.Compare (signalTemplate.SheetModel.PluginID, "branerix.table", true) == 0)
                        continue;

                    SheetTemplateListItem control = new SheetTemplateListItem ();
                    control.Template = template;
                    control.AddItem += AddSheet;
                    AddControl (control, 0);
                }
            }
        }
        else
            _templates = null;
    }

    /// <summary>
    /// The sheet is added to the workspace before the template is applied and named, and a
    /// workspace must already be set for the Sheets access to succeed.
    /// </summary>
    void AddSheet (object sender, EventArgs e)
    {
        ISheetTemplate template = sender as ISheetTemplate;
        if (template != null)
        {
            ISheet sheet = template.CreateSheet (_workspace);
            _workspace.Sheets.Add (sheet, true);
            template.Apply (sheet);
            sheet.Name = template.Name;
        }
    }

    protected void AddControl (SheetTemplateListItem control, int index)
    {
        control.Dock = DockStyle.Top;
        Controls.Add (control);
        Controls.SetChildIndex (control, index);
    }

    public void RemoveControl (SheetTemplateListItem control)
    {
        _templates.Remove (control.Template);
        // The index is taken before disposal so that focus goes to the item that slides into the
        // freed slot. For example, removing the last of three items leaves two, so index 2 is
        // clamped to 1. Removing the only item gives -1, and nothing is focused.
        int index = Controls.IndexOf (control);
        control.Parent = null;
        control.Dispose ();
        if (index >= Controls.Count)
            index = Controls.Count - 1;
        if (index >= 0)
        {
            Control next = Controls[index];
            next.Focus ();
            next.Select ();
        }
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
