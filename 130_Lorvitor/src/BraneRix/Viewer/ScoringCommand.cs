/*
 * Ties a toolbar drop-down button and a separator to the active signal sheet's single-click
 * scoring mode. Execute toggles that mode on the active sheet and refreshes the UI. UpdateUI shows
 * the button only while the workspace is loaded. ActiveDocumentChanged moves the subscription to
 * the sheet's change event from the old active sheet to the new one, so changes made elsewhere
 * also refresh the button. Visible, Enabled and Text pass straight through to the button, while
 * Checked is always false.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;


namespace BraneRix.Viewer
{
	public class ScoringCommand : Command
	{
		private ToolStripDropDownButton _button;
        private ToolStripSeparator _seperator;

		public ScoringCommand(ToolStripDropDownButton button, ToolStripSeparator seperator)
		{
			_seperator = seperator;
			_button = button;
			// Sets the left margin to 15 and widens the right margin by 15, keeping top and
			// bottom. For example, a margin of (0,1,0,2) becomes (15,1,15,2).
			_button.Margin = new Padding(15, _button.Margin.Top, _button.Margin.Right + 15, _button.Margin.Bottom);			
			_button.Click+=new EventHandler(OnButtonClick);
			_button.MouseHover += new EventHandler(OnButtonMouseHover);
		}

		void OnButtonMouseHover(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds a tooltip with one line per scoring key of the active scoring group, taking each
		/// line from the key's ScoringRepresentation.
		/// </summary>
		void OnButtonTextChanged(object sender, EventArgs e)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			BraneRix.UI.Core.ScoringRepresentation rep;
			foreach (ScoringKey key in Manager.Workspace.Recording.Scorings.Active.Group.ScoringKeys)
			{
				rep = new BraneRix.UI.Core.ScoringRepresentation(key);
				sb.AppendLine(rep.ToolTip);
			}
			_button.ToolTipText = sb.ToString();
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
		}

		public override void Close()
		{
			_button.MouseHover -= new EventHandler(OnButtonMouseHover);
			_button.Click -= new EventHandler(OnButtonClick);
		}

		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;

			// With no active signal sheet nothing is toggled, but the UI is still refreshed.
			if (sheet != null)
			{
				sheet.SingleClickScoring = !sheet.SingleClickScoring;
			}
			UpdateUI(Manager.Workspace);
			return System.Threading.Tasks.Task.CompletedTask;
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			// Any exception while reading the workspace is swallowed, leaving whatever properties
			// were already set.
			try
			{
				ISignalSheet sheet = workspace.ActiveSignalSheet;
				this.Visible = workspace.IsLoaded;
				_seperator.Visible = _button.Visible;
				_seperator.Visible = false;
				this.Enabled = true;
			}
			catch
			{ 
			}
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
				return _button.Enabled;
			}
			set
			{
				_button.Enabled = value;
			}
		}

		public override bool Visible
		{
			get
			{
				return _button.Visible;
			}
			set
			{
				_button.Visible = value;
			}
		}

		public override string Text
		{
			get
			{
				return _button.Text;
			}
			set
			{
				_button.Text = value;
			}
		}


		#region ActiveDocumentChanged 

		public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			ISignalSheet newSheet = oldDocument as ISignalSheet;
			ISignalSheet analysis = newDocument as ISignalSheet;
			if (analysis != null)
			{
				analysis.SingleClickScoringChanged += new EventHandler(OnSingleClickScoringChanged);
			}
			// Detaching from the previously active sheet keeps a sheet that is no longer active
			// from refreshing this command.
			if (newSheet != null)
			{
				newSheet.SingleClickScoringChanged -= new EventHandler(OnSingleClickScoringChanged);
			}
			// The parameterless base UpdateUI refreshes the button for the newly active sheet.
			base.UpdateUI();
		}
        #endregion

        void OnSingleClickScoringChanged(object sender, EventArgs e)
		{
			this.UpdateUI(Manager.Workspace);
		}
	}
}
