/*
 * A toolstrip drop-down button that lists the workspace's recording periods, checks the active
 * one, makes a clicked period active, and shows the active period's name as its text. Setting
 * Workspace unhooks the old workspace. For a workspace that is not yet loaded, subscribing to
 * ActivePeriodChanged is put off until LoadingFinished fires, and that handler then unsubscribes
 * itself. The menu items are rebuilt each time the drop-down opens.
 */
namespace Lorvitor.Dalbevik.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Lorvitor.ApplicationModel;
	using Lorvitor.ComponentModel;

	public class PeriodDropdownButton : ToolStripDropDownButton
	{
		private IWorkspace      _workspace;
		private System.ComponentModel.IContainer components;

		public PeriodDropdownButton()
		{
			InitializeComponent();

			DropDownOpening += OnOpening;
		}

		private void OnOpening(object sender, EventArgs e)
		{
			// Without a workspace, the previous item list is left as it is.
			if (_workspace == null)
			{
				return;
			}

			// Clearing and refilling on every open means the list always matches the current
			// periods, with the active one checked.
			DropDown.Items.Clear();

			List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
			
			foreach (RecordingPeriod period in _workspace.Periods.Periods)
			{
				// The Tag carries the period to OnItemClick.
				ToolStripMenuItem item = new ToolStripMenuItem(period.Name) { Tag = period };
				
				if (_workspace.Periods.IsActive(period))
				{
					item.Checked = true;
				}

				item.Click += OnItemClick;
				items.Add(item);
			}

			DropDown.Items.AddRange(items.ToArray());
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item == null)
			{
				return;
			}

			RecordingPeriod period = item.Tag as RecordingPeriod;
			// A null Tag or a missing workspace makes the click do nothing.
			if (period != null && _workspace != null)
			{
				_workspace.Periods.SetActivePeriod( period );
			};
		}

		public IWorkspace Workspace
		{
			get {return _workspace;}
			set
			{
				// Assigning the same workspace again does nothing, so handlers are not added
				// twice.
				if (_workspace != value)
				{
					if (_workspace != null)
					{
						_workspace.Periods.ActivePeriodChanged -= new EventHandler( _workspace_ActivePeriodChanged );
						_workspace.LoadingFinished -= new EventHandler<RecordingArgs>( _workspace_LoadingFinished );
					}

					_workspace = value;

					if (_workspace != null)
					{
						// The period list is read only once loading has finished; until then just
						// LoadingFinished is hooked and the text is left unchanged.
						if (_workspace.IsLoaded == false)
						{
							_workspace.LoadingFinished += new EventHandler<Lorvitor.ApplicationModel.RecordingArgs>( _workspace_LoadingFinished );
						}
						else
						{
							_workspace.Periods.ActivePeriodChanged += new EventHandler( _workspace_ActivePeriodChanged );
						
							if (_workspace.Periods.Active != null)
							{
								this.Text = _workspace.Periods.Active.Name;
							}
							else
							{
								this.Text = string.Empty;
							}
						}
					}
				}
			}
		}

		private void _workspace_LoadingFinished(object sender, RecordingArgs e)
		{
			// Loading is treated as happening once: the handler removes itself and then starts
			// tracking active-period changes.
			_workspace.LoadingFinished -= new EventHandler<RecordingArgs>( _workspace_LoadingFinished );
			_workspace.Periods.ActivePeriodChanged += new EventHandler( _workspace_ActivePeriodChanged );

			if (_workspace.Periods.Active != null)
			{
				this.Text = _workspace.Periods.Active.Name;
			}
			else
			{
				this.Text = string.Empty;
			}
		}

		private void _workspace_ActivePeriodChanged(object sender, EventArgs e)
		{
			// Text falls back to empty when there is no workspace or no active period.
			if (_workspace != null && _workspace.Periods.Active != null)
			{
				this.Text = _workspace.Periods.Active.Name;
			}
			else
			{
				this.Text = string.Empty;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
