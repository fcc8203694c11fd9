namespace BraneRix.UI.BatchProcessing {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using BraneRix.ComponentModel;
  using BraneRix.UI.BatchProcessing.Resources;
  using BraneRix.ComponentModel.Properties;
  using System.ComponentModel;
  using BraneRix.Licensing;
  using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
  using AppSheet = Lorvitor.ApplicationModel.AppSheet;
  using ISheetPlugin = Lorvitor.ApplicationModel.ISheetPlugin;

  /// <summary>
  /// Workflow sheet that contains the Analysis Protocol UI
  /// </summary>
  [LicenseProvider(typeof(BasicLicenseProvider))]
  public class WorkflowSheet : AppSheet, IDisposable
  {
    #region Data Members

    // Variables
    private License _license = null;
    #endregion

    #region Constructors

    /// <summary>
    /// Analysis Protocol Sheet constructor that is used for deserialization.
    /// </summary>
    private WorkflowSheet() {
        //Initialize the license.
        this._license =
          LicenseManager.Validate(typeof(BatchRunnerSheet), this);
    }

    /// <summary>
    /// Protocol sheet constructor.
    /// </summary>
    /// <param name="workspace"></param>
    /// <param name="name"></param>
    public WorkflowSheet( IWorkspace workspace, string name ) 
      : base(workspace, name) {
      //Initialize the license.
      this._license =
        LicenseManager.Validate(typeof(WorkflowSheet), this);
      // This is set only in the public constructor. The deserialization constructor leaves the tab
      // colour unchanged.
      SheetTabColor = Color.BurlyWood;
    }
    #endregion

    #region ISheet Implementation

    public override Control CreateUI( ) {
      WorkflowWizard workflowWizard = new WorkflowWizard();
      workflowWizard.Workspace = base.Workspace;
      // There may be no workflow yet. An empty workflow name falls back to the default workflow
      // title.
      if (Workspace.WorkflowInstance != null) {
        if (Workspace.WorkflowInstance.Name == string.Empty)
          Name = Strings.WorkflowName;
        else
          Name = Workspace.WorkflowInstance.Name;
      }
      // This keeps the sheet name in step with any workflow the workspace sets later, using the
      // same empty-name fallback. Each CreateUI call adds another handler.
      Workspace.WorkflowSet += new EventHandler((sender, args) => { if (Workspace.WorkflowInstance.Name == string.Empty) Name = Strings.WorkflowName; else Name = Workspace.WorkflowInstance.Name; });
      base.Control = workflowWizard;

      return workflowWizard;
    }

    public override bool IsLoaded {
      get { return true; }
    }

    public override int GroupCategory { get { return new WorkflowSheetPlugin().GroupCategory; } }

    public override ISheetPlugin Plugin {
      get {
        // Each read returns a new plugin instance.
        return new WorkflowSheetPlugin();
      }
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or
    /// resetting unmanaged resources.
    /// </summary>
    public void Dispose() {
      // This releases the license obtained in the constructor, if validation returned one.
      if (this._license != null) {
        this._license.Dispose();
      }
    }

    #endregion
  }

}
