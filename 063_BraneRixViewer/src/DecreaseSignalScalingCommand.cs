/*
 * Binds a menu item straight to the base Command class and wires its Click event itself. On click
 * it calls IncresePenDeflation on the view of the active signal in the active signal sheet.
 * Enabled, Visible and Text read and write the menu item, while Checked always reads false and
 * ignores writes. UpdateUI enables the item only when a signal sheet with an active signal exists.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using Command = BraneRix.UI.Core.Command;

namespace BraneRix.Viewer
{
    public class DecreaseSignalScalingCommand : Command
    {
        ToolStripMenuItem _item;

        public DecreaseSignalScalingCommand(ToolStripMenuItem item)
        {
            _item = item;
            // The handler is added here and removed in Close. It runs Execute on Manager.Workspace
            // rather than on a workspace passed in.
            _item.Click += new EventHandler(OnItemClick);
        }

        public override void Close()
        {
            // A new delegate over the same instance method compares equal to the one that was
            // added, so this removal detaches the handler.
            _item.Click -= new EventHandler(OnItemClick);
        }

        void OnItemClick(object sender, EventArgs e)
        {
            Execute(Manager.Workspace);
        }

        protected override void Execute(IWorkspace workspace)
        {
            // Both checks are repeated here because OnItemClick calls Execute directly, without
            // going through UpdateUI.
            if (workspace.ActiveSignalSheet != null && workspace.ActiveSignalSheet.ActiveSignal != null)
            {
                ISignalView view = workspace.ActiveSignalSheet.SignalCanvas.GetView(workspace.ActiveSignalSheet.ActiveSignal);
                view.IncresePenDeflation();
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet == null || sheet.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }

        public override bool Checked
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public override bool Enabled
        {
            get
            {
                return _item.Enabled;
            }
            set
            {
                _item.Enabled = value;
            }
        }

        public override bool Visible
        {
            get
            {
                return _item.Visible;
            }
            set
            {
                _item.Visible = value;
            }
        }

        public override string Text
        {
            get
            {
                return _item.Text;
            }
            set
            {
                _item.Text = value;
            }
        }
    }
}
