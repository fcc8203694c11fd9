/*
 * Copies from the active signal sheet. When a signal is selected, only that signal's view is
 * copied; otherwise the whole sheet is copied. The command is enabled whenever a signal sheet is
 * active.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using ViewerConstants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.Viewer
{
    // Command for the menu command 'Copy' from the sheet collection in the workspace
    public class CopyCommand : MenuCommand
    {
        public CopyCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        /// <summary>
        /// ActiveSignalSheet must be non-null here, because it is read without a check. UpdateUI
        /// disables the command when no signal sheet is active.
        /// </summary>
        protected override void Execute(IWorkspace workspace)
        {
            ISignal signal = workspace.ActiveSignalSheet.ActiveSignal;
            if (signal != null)
            {
                workspace.ActiveSignalSheet.SignalCanvas.GetView(signal).Copy();
            }
            else
            {
                workspace.ActiveSignalSheet.Copy();
            }
        }

        /// <summary>
        /// Enabled does not depend on whether a signal is selected, since Execute falls back to
        /// copying the whole sheet.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
    }
}
