/*
 * Menu command that hands the workspace to the application's data exchange to publish its results.
 * The item is enabled while a workspace is loaded, and Execute does nothing when the application
 * has no data exchange.
 */
using BraneRix.Viewer;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
   public class PublishDataExchangeCommand : MenuCommand
   {
      public PublishDataExchangeCommand(ToolStripMenuItem item) : base(item)
      {         
      }      

      protected override void UpdateUI(IWorkspace app)
      {
          Enabled = app.IsLoaded;
      }

      protected override void Execute(IWorkspace workspace)
      {
          if (workspace.Application.DataExchange != null)
          {
              workspace.Application.DataExchange.PublishResults(workspace);
          }
      }
   }
}
