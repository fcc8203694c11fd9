/*
 * Drives a toolbar drop-down titled Strings.Sheets. Each time it opens, its menu is extended with
 * the active signal sheet's context-menu items, and each time it closes it is trimmed back to its
 * fixed items. Opening tags every item already present with this command, and closing removes each
 * item that lacks that tag. UpdateUI shows the button and its separator only when a signal sheet
 * is active, and picks a locked or normal layout image.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class LayoutDropDownCommand : Command
    {
        private readonly ToolStripDropDownButton _command;
        private readonly ToolStripSeparator _seperator;

        public LayoutDropDownCommand(ToolStripDropDownButton item, ToolStripSeparator seperator)
        {
            _command = item;
            _seperator = seperator;
            _command.DropDownOpening += OnDropDownOpening;
            _command.DropDownClosed += OnDropDownClosing;
            item.Text = Strings.Sheets;
        }

        private void OnDropDownOpening(object sender, System.EventArgs e)
        {
            // Marks the fixed items so OnDropDownClosing can tell them apart from the ones added
            // below.
            foreach (ToolStripItem item in _command.DropDownItems)
            {
                item.Tag = this;
            }
            _command.DropDownItems.Add(new ToolStripSeparator());
            // Needs an active signal sheet; the button is visible only while one exists.
            Manager.Workspace.ActiveSignalSheet.AddContextMenuItems(_command.DropDownItems);
        }
        private void OnDropDownClosing(object sender, System.EventArgs e)
        {
            // Items to drop are collected first, because removing from DropDownItems inside its
            // own foreach would invalidate the enumerator.
            var list = new List<ToolStripItem>();
            foreach (ToolStripItem item in _command.DropDownItems)
            {
                // Anything not tagged at opening, meaning the separator and the sheet's items, is
                // removed.
                if (item.Tag != this)
                {
                    list.Add(item);
                }
            }
            foreach (var item in list)
            {
                _command.DropDownItems.Remove(item);
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var ss = workspace.ActiveSignalSheet;
            _command.Visible = (ss != null);
            _seperator.Visible = _command.Visible;
            if (ss != null)
            {
                _command.Enabled = true;
                // A locked layout shows Images.LockedLayout; otherwise Images.Sheet_Layout is
                // used.
                if (ss.LockLayout)
                {
                    _command.Image = Images.LockedLayout;
                    return;
                }
                _command.Image = Images.Sheet_Layout;
                return;
            }
            _command.Enabled = false;
        }
        // the Command asks these of every command: the drop-down button's own state (a drop-down has no
        // checked state, so Checked is only kept).
        public override bool Visible { get => _command.Visible; set => _command.Visible = value; }
        public override bool Enabled { get => _command.Enabled; set => _command.Enabled = value; }
        public override bool Checked { get; set; }
        public override string Text { get => _command.Text; set => _command.Text = value; }

        public override void Close()
        {
            _command.DropDownOpening -= OnDropDownOpening;
            _command.DropDownClosed -= OnDropDownClosing;
        }
    }
}
