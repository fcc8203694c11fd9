using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Center the traces vertically.
    /// </summary>
    public class CenterSignalsCommand : SignalSheetPropertiesCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="menuItem">Menu item to insert.</param>
        public CenterSignalsCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute(IWorkspace workspace)
        {
            // Relies on UpdateUI having disabled the command when there is no active signal sheet
            // or it has no signals.
            workspace.ActiveSignalSheet.SignalCanvas.CenterSignals();
        }
        /// <summary>
        /// Updates the UI according to current application workspace state.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            // Disabled when no sheet is open or the sheet has no signals, since centring would
            // have no effect.
            if (sheet == null || sheet.Signals.Length == 0)
            {
                //sheet can be null when a sheet is not opened.
                base.Enabled = false;
                return;
            }

            Enabled = true;
        }
    }
}
