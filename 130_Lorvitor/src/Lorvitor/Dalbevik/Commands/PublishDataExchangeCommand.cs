/*
 * Menu command, enabled once a workspace is loaded, that hands the workspace to the application's
 * data exchange to publish results; with no data exchange present, Execute does nothing.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;

namespace Lorvitor.Dalbevik.Commands
{
    public class PublishDataExchangeCommand : MenuCommand
    {
        public PublishDataExchangeCommand(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace app)
        {
            Enabled = app.IsLoaded;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            workspace.Application.DataExchange?.PublishResults(workspace);
            return Task.CompletedTask;
        }
    }
}
