/*
 * Undoes the last action of the active sheet from a menu item and a toolbar button. The state is
 * refreshed whenever the action list of the workspace passed in changes. The button and separator
 * are shown only when the active sheet supports undo/redo and the workspace is loaded. The caption
 * adds the pending undo description for signal sheets. The Enabled setter keeps the menu item and
 * the button in the same state.
 */
using System;
using System.Windows.Forms;
using log4net;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	public class UndoCommand : MenuCommand
	{
		ToolStripButton _button;
		ToolStripSeparator _seperator;

		public UndoCommand(
			ToolStripMenuItem menuItem,
			ToolStripButton button,
			ToolStripSeparator sperator,
			IWorkspace workspace)
			: base(menuItem)
		{
			_button = button;
			// The 15-pixel right margin leaves a gap after the button.
			_button.Margin = new Padding(0, 1, 15, 2);
			_seperator = sperator;

			// The command listens to the workspace passed to the constructor, not to whichever
			// workspace is later active.
			workspace.ActionManager.ActionListChanged += new EventHandler(OnActionListChanged);
			_button.Click += new EventHandler(OnButtonClick);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			Invoke();
		}

		public override void Close()
		{
			base.Close();
			_button.Click -= new EventHandler(OnButtonClick);
		}

		private void OnActionListChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		protected override void Execute(IWorkspace workspace)
		{
			IUndoRedoSheet sheet = workspace.ActiveSheet as IUndoRedoSheet;
			// The active sheet must implement IUndoRedoSheet here; otherwise sheet is null and the
			// call throws.
			sheet.UndoAction();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			IUndoRedoSheet sheet = workspace.ActiveSheet as IUndoRedoSheet;
			if (sheet != null && workspace.IsLoaded)
			{
				_button.Visible = true;
				_seperator.Visible = true;

				// The caption is the Undo string, a space, then the action manager's
				// UndoDescription. Other sheets get the plain Undo string.
				if (sheet.UndoAvailable && sheet is ISignalSheet)
					Text = Strings.Undo + " " + workspace.ActionManager.UndoDescription;
				else
					Text = Strings.Undo;

				if (sheet.UndoAvailable)
					Enabled = true;
				else
					Enabled = false;
			}
			else
			{
				Enabled = false;
				_button.Visible = false;
				_seperator.Visible = false;
			}
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
				_button.Enabled = value;
			}
		}
	}
}
