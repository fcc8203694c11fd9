using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;

namespace BraneRix.ReportingSheets
{
  /// <summary>
  /// Sheet that creates or edits one report template; the template is copied or referenced in
  /// CreateUI depending on Action, so Action must be set before the UI is built.
  /// </summary>
  public class ReportEditorSheet : SavableSheet
  {
    /// <summary>
    /// Specifies which report template to create.
    /// </summary>
    public enum EditAction
    {
      /// <summary>
      /// Create a new report template
      /// </summary>
      CreateNew = 0x00,
      /// <summary>
      /// Create a new report template from an old one
      /// </summary>
      CreateNewFrom = 0x01,
      /// <summary>
      /// Edit an existing report template
      /// </summary>
      Edit = 0x02,
    }

    /// <summary>
    /// Template passed to the constructor; null when the sheet comes from the plugin, which only
    /// works with CreateNew since Edit would then reference null.
    /// </summary>
    private readonly IReportDescription _originalReport;
    /// <summary>
    /// Working template bound to the editor; replaced by a fresh copy after every save.
    /// </summary>
    private IReportDescription _reportDescription;
    private EditAction            _editAction;

    /// <summary>
    /// <see cref="SavableSheet"/>
    /// </summary>
    /// <param name="workspace"><see cref="SavableSheet"/></param>
    /// <param name="name"><see cref="SavableSheet"/></param>
    /// <param name="reportDescription"></param>
    public ReportEditorSheet(IWorkspace workspace, string name, IReportDescription reportDescription)
        : base(workspace, (String.IsNullOrEmpty(name) ? Strings.EmptyReportTemplate : name))
    {
      this.SheetTabColor = Color.Khaki;
      _originalReport = reportDescription;
    }

    /// <summary>
    /// <see cref="ISheet.HelpID"/>
    /// </summary>
    public override int HelpID
    {
      get { return 1049; }
    }

    /// <summary>
    /// Returns/Sets the value that indicates whether a new sheet should be created, or the existing sheet should be edited.
    /// </summary>
    public EditAction Action
    {
      get { return _editAction; }
      set { _editAction = value; }
    }

    /// <summary>
    /// Clears the modification flag (status bit) of the sheet.
    /// </summary>
    public void ClearDirtyFlag()
    {
      base.ClearDirtyFlag();
    }

    public override ISheetPlugin Plugin {
      get { return new ReportEditorSheetPlugin(); }
    }

    /// <summary>
    /// Creates the user interface for this sheet.
    /// </summary>
    public override Control CreateUI()
    {
      // The name stays read-only only when editing an existing template, so a stored template
      // cannot be renamed from here.
      bool readOnly = true;
      switch (_editAction)
      {
        case EditAction.CreateNew:

          _reportDescription = new ReportDescription();
          readOnly = false;
          break;

        case EditAction.CreateNewFrom:

          // A copy, so edits never touch the source template until saved as a separate entry.
          _reportDescription = new ReportDescription(_originalReport);
          readOnly = false;
          break;

        case EditAction.Edit:

          // Edits go straight into the stored object; the manager only sees them once SaveTemplate
          // re-adds it.
          _reportDescription = _originalReport;
          break;
      }

      var control = new ReportEditorControl(this, this.Workspace);
      control.NameReadOnly = readOnly;
      control.StatusChanged += control_StatusChanged;
      Control = control;
      return control;
    }

    /// <summary>
    /// Any change in the editor marks the sheet dirty and refreshes the tab, which appends an
    /// asterisk while dirty.
    /// </summary>
    private void control_StatusChanged(object sender, EventArgs e)
    {
      MarkDirty();
      RaiseNameChanged();
    }
    
    /// <summary>
    /// Returns/Sets the <see cref="ReportDescription"/> that this sheet is referencing.
    /// </summary>
    public IReportDescription ReportDescription
    {
      get { return _reportDescription; }
      set { _reportDescription = value; }
    }

    /// <summary>
    /// <see cref="ISheetTab.DisplayName"/>
    /// </summary>
    public override string DisplayName
    {
      get
      {
        string name = string.Empty;
        if (_reportDescription != null)
        {
          name = Strings.Report + " - " + _reportDescription.Name;
        } else {
          name = Strings.Report + " - " + Name;
        }

        // if the sheet was modified, we append an asterisk sign at the end of the tab
        if (IsDirty)
          return name + "*";
        else
          return name;
      }
    }

    /// <summary>
    /// Editor changes are applied only once CreateUI has run; before that there is nothing to save.
    /// </summary>
    protected override void OnSave()
    {
      if (Control != null)
        ((ReportEditorControl)Control).ApplyChanges();

      if (_reportDescription != null && Control != null)
      {
        // An unnamed template asks for a name first; cancelling the dialog leaves nothing saved
        // and the dirty state unchanged.
        if (string.IsNullOrEmpty(_reportDescription.Name))
        {
          // The dialog receives all existing templates so it can check the chosen name against
          // them.
          using (var dialog = new NameReportTemplateDialog(Workspace.Application.ReportManager.Reports.Select(Workspace.Application.ReportManager.GetReportTemplate).ToArray()))
          {
            dialog.Name = _reportDescription.Name;
            if (dialog.ShowDialog(Control) == DialogResult.OK)
            {
              _reportDescription.Name = dialog.Name;
              SaveTemplate();
            }
          }
        }
        else
        {
          SaveTemplate();
        }
      }
    }

    /// <summary>
    /// Remove then Add replaces any stored entry for this template; the sheet then keeps working on
    /// a copy, so later edits do not alter the stored one until saved again.
    /// </summary>
    private void SaveTemplate()
    {
      // the new manager saves under the template's name and category, replacing the one stored there
      Workspace.Application.ReportManager.Save(_reportDescription);
      _reportDescription = new ReportDescription(_reportDescription);
    }

    /// <summary>
    /// Tells the application whether this sheet is always visible or not.
    /// </summary>
    public override bool IsLoaded
    {
      get { return true; }
    }

    public override int GroupCategory
    {
      get { return 400; }
    }
  }
}
