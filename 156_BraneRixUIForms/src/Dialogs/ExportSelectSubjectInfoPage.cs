/*
 * Wizard page that decides the subject information written with the export; the page is always
 * valid. OnApply clones the workspace recording's info into the bridge and, unless the existing
 * info is kept, replaces its SubjectInfo with an empty one or with one built from the name and ID
 * boxes.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine;

namespace BraneRix.UI.Forms.Dialogs
{
  public partial class ExportSelectSubjectInfoPage : WizardPage
  {
    private readonly ExportBridge _bridge;
    private readonly IWorkspace _workspace;

    public ExportSelectSubjectInfoPage(IWorkspace workspace, ExportBridge bridge)
    {
      InitializeComponent();

      _bridge = bridge;
      _workspace = workspace;

      base.Title = Strings.ExportSelectSubjectInfo;
      base.Description = Strings.ExportSelectSubjectInfoDescription;
    }

    public override bool IsValid => true;

    public override void OnApply()
    {
      if (_useExistingSubjectInfoButton.Checked)
      {
        _bridge.RecordingInfo = _workspace.Recording.Info.Clone();
      }
      else if (_noSubjectInfoButton.Checked)
      {
        var info = new SubjectInfo();             
        _bridge.RecordingInfo = _workspace.Recording.Info.Clone();
        _bridge.RecordingInfo.SubjectInfo = info;
      }
      else
      {
        var info = new SubjectInfo(_nameTextBox.Text, _idTextBox.Text);
        _bridge.RecordingInfo = _workspace.Recording.Info.Clone();
        _bridge.RecordingInfo.SubjectInfo = info;
      }
    }

    /// <summary>
    /// The name and ID boxes are enabled only while the create-new option is checked; all three
    /// radio buttons share this handler.
    /// </summary>
    private void OnCheckedChanged(object sender, System.EventArgs e)
    {
      _nameTextBox.Enabled = _createNewSubjectInfoButton.Checked;
      _idTextBox.Enabled = _createNewSubjectInfoButton.Checked;
    }
  }
}
