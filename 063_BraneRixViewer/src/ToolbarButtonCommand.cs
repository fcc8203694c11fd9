/*
 * Base for commands bound to a single toolbar button. A click invokes the command, and Visible,
 * Enabled, Checked and Text read and write the button's own properties, so subclasses supply only
 * Execute.
 */
using System;
using System.Windows.Forms;
using Strings = BraneRix.Viewer.Resources.Strings;

namespace BraneRix.Viewer
{
	public abstract class ToolbarButtonCommand : BraneRix.UI.Core.Command
	{
		private ToolStripButton _command;

		/// <summary>
		/// Subclasses implement the action that runs when the button's click leads to Invoke.
		/// </summary>
		protected abstract override System.Threading.Tasks.Task Execute(Lorvitor.ApplicationModel.IWorkspace workspace);

		public ToolbarButtonCommand(ToolStripButton command)	{ _command = command; _command.Click += new EventHandler(_command_Click); }

		private void _command_Click(object sender, EventArgs e) { this.Invoke(); }

		public override bool Visible	{ get { return _command.Visible; }	set	{ _command.Visible = value; } }
		public override bool Enabled	{ get { return _command.Enabled; }	set	{ _command.Enabled = value; } }
		public override bool Checked	{ get { return _command.Checked; }	set	{ _command.Checked = value; } }
		public override string Text		{ get { return _command.Text; }		set	{ _command.Text = value; } }
	}
}
