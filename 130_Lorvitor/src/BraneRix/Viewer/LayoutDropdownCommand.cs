/*
 * Drives a toolbar drop-down that holds fixed layout items plus items the active signal sheet
 * contributes each time it opens. On opening, every item already in the list is tagged with this
 * command to mark it as permanent, and then a separator and the sheet's context items are
 * appended. On closing, every untagged item is removed, so the list returns to its permanent
 * items. UpdateUI shows the drop-down and its neighbouring separator only while a signal sheet is
 * active, and it picks the icon from the sheet's LockLayout flag. Checked always reads false.
 * Close detaches both drop-down handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.UI.Core;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ApplicationModel;
using System.Resources;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
	public class LayoutDropDownCommand : Command
	{
		private ToolStripDropDownButton _command = null;
		/// <summary>
		/// Separator that is shown and hidden together with the drop-down.
		/// </summary>
		private ToolStripSeparator _seperator = null;

		public LayoutDropDownCommand(ToolStripDropDownButton item, ToolStripSeparator seperator)
        {
			_command = item;
			_seperator = seperator;
			_command.DropDownOpening += OnDropDownOpening;
			_command.DropDownClosed += OnDropDownClosing;
			item.Text = Strings.Sheets;
       	}

		private void OnDropDownOpening(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in _command.DropDownItems)
			{
				// Tags the items present before the sheet adds its own, which marks them as the
				// ones to keep when the menu closes.
				item.Tag = this;
			}
			// This separator is added untagged, so closing removes it along with the sheet's
			// items.
			_command.DropDownItems.Add(new ToolStripSeparator());
			// Relies on an active signal sheet; UpdateUI hides and disables the drop-down when
			// there is none.
			Manager.Workspace.ActiveSignalSheet.AddContextMenuItems(_command.DropDownItems);
		}

		private void OnDropDownClosing(object sender, EventArgs e)
		{
			// Items are collected first and removed afterwards because a collection can't be
			// changed while it is being enumerated.
			List<ToolStripItem> remove = new List<ToolStripItem>();
			foreach (ToolStripItem item in _command.DropDownItems)
			{
				if (item.Tag != this)
				{
					remove.Add(item);
				}
			}
			foreach (ToolStripItem item in remove)
			{
				_command.DropDownItems.Remove(item);
			}
		}
		protected override void Execute(IWorkspace workspace)
        {
        }
 
        protected override void UpdateUI(IWorkspace workspace)
        {
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			_command.Visible = sheet != null;
			// The separator follows the drop-down, so neither is left visible without a sheet.
			_seperator.Visible = _command.Visible;

			if (sheet != null)
            {
                _command.Enabled = true;
				// A locked layout shows the locked icon; otherwise the normal layout icon is
				// shown.
				if (sheet.LockLayout)
					_command.Image = Resources.LockedLayout;
				else
					_command.Image = Resources.sheetlayout;
			}
            else
            {
                _command.Enabled = false;
            }
		}
        public override void Close()
		{
			_command.DropDownOpening -= OnDropDownOpening;
			_command.DropDownClosed -= OnDropDownClosing;
		}
        public override bool Checked
        {
            get
            {
                // Always reports unchecked, and ignores any value that is set.
                return false;
            }
            set
            {
            }
        }

        public override string Text
        {
            get
            {
                return _command.Text;
            }
            set
            {
                _command.Text = value;
            }
        }
        public override bool Enabled
        {
            get
            {
                return _command.Enabled;
            }
            set
            {
                _command.Enabled = value;
            }
        }
		public override bool Visible
        {
            get
            {
                return _command.Visible;
            }
            set
            {
                _command.Visible = value;
            }
        }
	}
}
