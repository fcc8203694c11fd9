/*
 * Wires a menu item that exports the loaded recording through an export plugin. Execute puts the
 * workspace and its recording into an ExportBridge, shows the export dialog with it, and then
 * reads the bridge's Export, Signals and MayOverwrite values. It asks before overwriting, and only
 * then opens a progress dialog that takes the same bridge. UpdateUI enables the item only while a
 * workspace is loaded and at least one export-recording plugin is registered.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.Viewer;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Resources;

namespace BraneRix.UI.Forms.Commands
{
   public class ExportRecordingCommand : MenuCommand
   {
      public ExportRecordingCommand(ToolStripMenuItem menuItem) : base(menuItem)
      {      
      }      
      protected override void Execute(IWorkspace workspace)
      {
         // The bridge is the one object passed to both the export dialog and the progress dialog.
         // Whatever the dialog leaves in it decides whether anything starts.
         ExportBridge bridge = new ExportBridge();
         bridge.Workspace = workspace;
         bridge.Recording = workspace.Recording;
         if (workspace.Dialogs.Show(DialogID.Export, bridge) == DialogResult.OK)
         {
            IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            if (bridge.MayOverwrite)
            {
               // Answering No here ends the command before any progress dialog exists, so nothing
               // is exported.
               if (MessageBox.Show(owner, Strings.OverwriteWarning, Strings.ExportCaption, 
                  MessageBoxButtons.YesNo, 
                  MessageBoxIcon.Exclamation) == DialogResult.No)
               {
                  return;
               }
            }
            // Nothing starts when the bridge has no export or no signals. The progress dialog is
            // shown modelessly and kept on top, so Execute returns while it is still open.
            if ((bridge.Export != null) && 
               (bridge.Signals.Length > 0))
            {
               ExportProgressDialog dlg = new ExportProgressDialog(bridge)
               { 
                  TopMost = true
               };
               dlg.Show(owner);
            }
         }
      }

      void OnActionListChanged(Object sender, EventArgs e)
      {
         UpdateUI();
      }

      protected override void UpdateUI(IWorkspace workspace)
      {
          if (!workspace.IsLoaded)
          {
              Enabled = false;
              return;
          }

            IPlugin[] plugIns = workspace.Application.Plugins.FindByType(PluginType.ExportRecording);
            if (plugIns.Length > 0)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
      }
   }
}
