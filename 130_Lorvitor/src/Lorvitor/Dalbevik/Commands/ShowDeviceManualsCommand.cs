using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    /// <summary>
    /// Help menu entry "Device manuals": opens the device manuals page in the default browser; the toolbar button is optional.
    /// Written from its callers (no copy came with the parts) from its caller, the main window, and its siblings
    /// ShowOnlineHelpCommand / ShowOnlineTutorialsCommand, whose vendor support pages it sits beside.
    /// </summary>
    public class ShowDeviceManualsCommand : MenuCommand
    {
        private const string DeviceManualsPage = "http://www.vendor.example/support/device-manuals";
        private readonly ToolStripButton _button;

        public ShowDeviceManualsCommand(IWorkspace workspace, Control parent, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
            Enabled = true;
            _button = button;
            if (_button != null)
            {
                _button.Click += OnButtonClick;
            }
        }

        private async void OnButtonClick(object sender, EventArgs e)
        {
            await Invoke();
        }

        /// <summary>
        /// Failures to start the browser are swallowed, as in the sibling help commands.
        /// </summary>
        protected override Task Execute(IWorkspace workspace)
        {
            try
            {
                Process.Start(DeviceManualsPage);
            }
            catch
            {
            }
            return Task.CompletedTask;
        }

        public override void Close()
        {
            base.Close();
            if (_button != null)
            {
                _button.Click -= OnButtonClick;
            }
        }
    }
}
