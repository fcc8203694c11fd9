/*
 * Provides an always-enabled menu command, labelled on construction, that asks the application's
 * data exchange, when one exists, to check for incoming data.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

using ScoringEngine;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class CheckIncomingDataExchangeCommand : MenuCommand
    {
        public CheckIncomingDataExchangeCommand(ToolStripMenuItem item) : base(item)
        {
            item.Text = Strings.CheckIncomingData;
        }

        protected override void UpdateUI(IWorkspace app)
        {
            Enabled = true;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            if (workspace != null)
            {
                // The null-conditional call makes the command do nothing when the application has
                // no data exchange; null is passed as the second argument.
                workspace.Application.DataExchange?.CheckIncoming(workspace.Application, null);
            }

            return Task.CompletedTask;
        }
    }
}
