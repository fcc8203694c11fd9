/*
 * Shows the connection-status tool menu only when the settings select online cloud mode and the
 * workspace is loaded; running the command does nothing.
 */
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using Lorvitor.Dalbevik.Controls;
namespace Lorvitor.Dalbevik.Commands
{
    public class ConnectionStatusCommand : Command
    {
        private readonly ConnectionStatusToolMenu _connectionStatusToolMenu;
        public override string Text { get; set; } = string.Empty;
        public ConnectionStatusCommand(ConnectionStatusToolMenu connectionStatusToolMenu)
        {
            _connectionStatusToolMenu = connectionStatusToolMenu;
        }
        protected override void UpdateUI(IWorkspace workspace)
        {
            // Sets the tool menu's own Visible rather than this command's Visible.
            _connectionStatusToolMenu.Visible = Constants.Settings.CloudMode == Mode.CloudMode.OnlineMode &&
                                        workspace.IsLoaded;
        }
        /// <summary>
        /// Visible, Enabled and Checked are plain stored values and are not linked to any control.
        /// </summary>
        public override bool Visible { get; set; }
        public override bool Enabled { get; set; }
        public override bool Checked { get; set; }
        public override void Close()
        {
            //no resources to close up...
        }

        protected override Task Execute(IWorkspace workspace)
        {
            //nothing to do...
            return Task.FromResult(0);
        }

    }
}
