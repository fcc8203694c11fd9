/*
 * Menu command that opens the virtual file format wizard modally over the main window. The item is
 * hidden when the command is built, and it is enabled only while no workspace is loaded.
 */
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
   public class CreateVirtualRecordingCommand : MenuCommand
   {
      public CreateVirtualRecordingCommand(ToolStripMenuItem item)
         : base(item)
      {
         item.Visible = false;
      }      

      protected override void UpdateUI(IWorkspace workspace)
      {
         Enabled = !workspace.IsLoaded;
      }

      protected override void  Execute(IWorkspace workspace)
      {
          VirtualFileFormatWizard wizard = new VirtualFileFormatWizard(workspace);
          // The owner comes from the workspace's IWin32Window service; if none is offered, the
          // cast yields null and the wizard is shown without an owner.
          IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
          wizard.ShowDialog(owner);
      }
   }
}
