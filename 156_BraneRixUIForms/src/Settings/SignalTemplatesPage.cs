/*
 * Shows the application's sheet templates in a SheetTemplatesListBox. InitializeSettings hands the
 * workspace's SheetTemplates to the list box when a workspace is present. OnApply writes nothing
 * back; templates removed in the list box are reported through DeletedTemplates rather than
 * applied by this page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
  public class SignalTemplatesPage : SettingsPage
  {
    #region Class Variables
    //Store the workspace
    private IWorkspace _workspace;

    private System.ComponentModel.IContainer components;
    private SheetTemplatesListBox _templateListBox;
    #endregion

    /// <summary>
    /// Initializes a new instance of the class
    /// </summary>
    public SignalTemplatesPage(IWorkspace workspace)
    {
      InitializeComponent();

      //Set the workspace reference
      _workspace = workspace;
    }

    #region SettingsPage Overrides
    public override string Heading
    {
      get { return Strings.Signal; }
    }

    public override Image Image
    {
      get { return Properties.Resources.Line_Graph_32_n_p; }
    }

    /// <summary>
    /// No settings are written here; deletions are read separately through DeletedTemplates.
    /// </summary>
    public override async System.Threading.Tasks.Task OnApply()
    {
    } 
    #endregion

    /// <summary>
    /// Reads directly through to the list box on each call, so the result reflects deletions made
    /// up to that moment.
    /// </summary>
    public ISheetTemplate[] DeletedTemplates
    {
      get {return _templateListBox.DeletedTemplates; }
    }

    #region SettingsPage Overrides
    protected override async System.Threading.Tasks.Task InitializeSettings()
    {
      //Get the application object from the workspace
      if (_workspace != null)
      {
        // Loads the templates only when a workspace was supplied; otherwise the list box stays as
        // built by InitializeComponent.
        _templateListBox.SetTemplates(_workspace.Application.Templates.SheetTemplates,false,false,null);
      }
    }
    #endregion

    #region Disposal
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalTemplatesPage));
      this._templateListBox = new SheetTemplatesListBox();
      this.SuspendLayout();
      // 
      // _templateListBox
      // 
      resources.ApplyResources(this._templateListBox, "_templateListBox");
      this._templateListBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this._templateListBox.Name = "_templateListBox";
      // 
      // SignalTemplatesPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._templateListBox);
      this.Name = "SignalTemplatesPage";
      this.ResumeLayout(false);

    }
    #endregion
  }
}
