using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Defines a command that increases the scaling of the active signal.
	/// </summary>
	public class IncreaseSignalScalingCommand : Command
	{   
        private ToolStripMenuItem		_item;

		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		/// <param name="item"></param>
		public IncreaseSignalScalingCommand(ToolStripMenuItem item)
		{
            _item = item;
			// The handler added here must be removed in Close, or the menu item keeps this command
			// alive.
			_item.Click +=new EventHandler(OnItemClick);
		}

		public override void Close()
		{
			_item.Click -=new EventHandler(OnItemClick);
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			// Execute is called directly with the manager's workspace and does not go through
			// Invoke.
			Execute(Manager.Workspace);
		}

		/// <summary>
		/// Invokes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
            // Call down to the CanvasView to update the Pen Deflation
            if (workspace.ActiveSignalSheet != null && workspace.ActiveSignalSheet.ActiveSignal != null)
            {
                // GetView is assumed to return a view for the active signal. A null view would
                // throw.
                BraneRix.ComponentModel.ISignalView view = workspace.ActiveSignalSheet.SignalCanvas.GetView(workspace.ActiveSignalSheet.ActiveSignal);
                // Increasing the scaling decreases the pen deflation, which mirrors the decrease
                // command.
                view.DecreasePenDeflation();
            }
		}

		/// <summary>
		/// Updates the command UI.
		/// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet signalSheet = workspace.ActiveSignalSheet;

            // The item is enabled only when a signal sheet is active and has an active signal.
            if (signalSheet == null || signalSheet.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }

		/// <summary>
		/// This command never shows a check state, and assignments are ignored.
		/// </summary>
		public override bool Checked
		{
			get {return false;}
			set {}
		}

		public override bool Enabled
		{
			get { return _item.Enabled; }
			set { _item.Enabled = value; }
		}

		public override bool Visible
		{
			get { return _item.Visible; }
			set { _item.Visible = value; }
		}

		public override string Text
		{
			get { return _item.Text; }
			set { _item.Text = value; }
		}

	}
}
