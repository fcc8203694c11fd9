/*
 * Moves the active signal sheet's canvas to its previous signal. Deriving from Command rather than
 * MenuCommand, it hooks the menu item's Click itself and stores Enabled, Visible and Text on that
 * item. Checked is fixed at false and setting it has no effect. UpdateUI enables the item only
 * when a signal sheet with an active signal exists.
 */
using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class GotoPreviousSignalMenuItem : Command
    {
		private ToolStripMenuItem _item;

		public GotoPreviousSignalMenuItem(ToolStripMenuItem item)
		{
			_item = item;
			_item.Click += new EventHandler(OnItemClick);
		}

		/// <summary>
		/// Removes the click handler only; the item itself is not disposed here.
		/// </summary>
		public override void Close()
		{
			_item.Click -= new EventHandler(OnItemClick);
		}

		/// <summary>
		/// Executes against the manager's current workspace directly, skipping Invoke.
		/// </summary>
		private void OnItemClick(object sender, EventArgs e)
		{
			this.Execute(Manager.Workspace);
		}

		protected override void Execute(IWorkspace workspace)
		{
			if(workspace.ActiveSignalSheet != null)
				workspace.ActiveSignalSheet.SignalCanvas.GotoPreviousSignal();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if(sheet == null || sheet.ActiveSignal == null)
				this.Enabled = false;
			else
				this.Enabled = true;
		}

		#region ICommand Members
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
		#endregion

	}
}
