using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Command to create a new sheet from a template
	/// </summary>
	public class AddSheetCommand : Command
	{
		/// <summary>
		/// The clicked item is kept until the drop-down closes, and the sheet is created then
		/// rather than in the click handler.
		/// </summary>
		private ToolStripItem _clickedItem;
		private ToolStripDropDownButton _item;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Drop down button to insert new plugins into.</param>
		/// <param name="app">Current instance of the BraneRix application.</param>
		public AddSheetCommand(IApplication app, ToolStripDropDownButton menuItem)
		{
			_clickedItem = null;
			_item = menuItem;

			// The drop-down is rebuilt on every opening so it reflects the current templates,
			// reports and loaded state.
			_item.DropDownOpening +=
				new EventHandler(OnDropDownOpening);
			_item.DropDownItemClicked +=
				new ToolStripItemClickedEventHandler(OnInsertNewSheet);
			_item.DropDownClosed +=
				new EventHandler(OnDropDownItemClosed);
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			_item.DropDownOpening -=
				new EventHandler(OnDropDownOpening);
			_item.DropDownItemClicked -=
				new ToolStripItemClickedEventHandler(OnInsertNewSheet);
			_item.DropDownClosed -=
				new EventHandler(OnDropDownItemClosed);
		}

		/// <summary>
		/// Called when the mouse is released over anything other than the drop down items.
		/// </summary>
		private void OnDropDownItemClosed(object sender, System.EventArgs e)
		{
			// Closing without a click leaves _clickedItem null, so nothing is created.
			if (_clickedItem != null)
			{
				if (_clickedItem.Tag is ISheetPlugin)
				{
					ISheetPlugin p = (ISheetPlugin)_clickedItem.Tag;

					Manager.Workspace.AddNewSheet(p, true);
				}
				// Template items are tagged with the template ID and looked up again on close; a
				// template removed meanwhile is ignored.
				if (_clickedItem.Tag is System.Guid)
				{
					Guid id = ((System.Guid)_clickedItem.Tag);
					ISheetTemplate template =
						Manager.Workspace.Application.Templates.FindTemplate(id);
					ISheet sheet = template == null ? null : template.CreateSheet(Manager.Workspace);
					// A template may return no sheet; the sheet then keeps the template name and a
					// link back to its template.
					if (sheet != null)
					{
						sheet.Name = template.Name;
						sheet.CreateTemplate = template;
						Manager.Workspace.Sheets.Add(sheet, true);
					}
				}
				if (_clickedItem.Tag is IReportDescription)
				{
					IReportDescription report = _clickedItem.Tag as IReportDescription;
					Manager.Workspace.DisplayReport(report, true);
				}
				// Reset so the next close without a click creates nothing.
				_clickedItem = null;
			}
		}

		private void OnDropDownOpening(object sender, EventArgs e)
		{
			// Clearing first keeps repeated openings from piling up duplicate entries.
			_item.DropDownItems.Clear();

			IWorkspace wkspc = Manager.Workspace;
			IApplication app = wkspc.Application;

			bool anySignalSheets = false;
			bool anyOverviewSheets = false;
			bool anyGridSheets = false;
			// Each template counts toward one group: grid first, then overview, otherwise signal;
			// a header is shown only for groups that have templates.
			foreach (ISheetTemplate template in app.Templates.SheetTemplates)
			{
				if (template.IsGridSheet)
					anyGridSheets = true;
				else if (template.IsOverviewSheet)
					anyOverviewSheets = true;
				else
					anySignalSheets = true;
			}

			int tempIndex = 0;

			if (anySignalSheets)
			{
				MenuDividerItem itm = new MenuDividerItem(Strings.SignalSheets);
				_item.DropDownItems.Add(itm);
				// System templates are inserted at the position just after the header, so they
				// come before user templates; each inserted system template goes above the one
				// inserted before it.
				tempIndex = _item.DropDownItems.Count;
				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					// Grid templates are listed only under data sheets.
					if (!template.IsOverviewSheet && !template.IsGridSheet)
					{
						ToolStripMenuItem item =
							new ToolStripMenuItem(template.Name);
						item.ShortcutKeys = template.ShortcutKeys;
						// Items are listed even without a loaded recording but cannot be chosen.
						if (!wkspc.IsLoaded)
							item.Enabled = false;

						item.Tag = template.ID;
						if (template.IsSystem)
						{
							item.Image = Properties.Resources.Signals;
							_item.DropDownItems.Insert(tempIndex, item);
						}
						else
						{
							_item.DropDownItems.Add(item);
						}
					}
				}
			}

			if (anyOverviewSheets)
			{
				MenuDividerItem itm =
					new MenuDividerItem(Strings.OverviewSheets);
				_item.DropDownItems.Add(itm);
				tempIndex = _item.DropDownItems.Count;
				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					// Grid templates are excluded here because they get their own section below.
					if (template.IsOverviewSheet && !template.IsGridSheet)
					{
						ToolStripMenuItem item =
							new ToolStripMenuItem(template.Name);
						if (!wkspc.IsLoaded)
							item.Enabled = false;

						item.Tag = template.ID;
						if (template.IsSystem)
						{
							if (template.IsGridSheet)
								item.Image = Properties.Resources.InsertGrid;
							else
								item.Image = Properties.Resources.Markers;
							_item.DropDownItems.Insert(tempIndex, item);
						}
						else
						{
							_item.DropDownItems.Add(item);
						}
					}
				}
			}

			if (anyGridSheets)
			{
				MenuDividerItem itm = new MenuDividerItem(Strings.DataSheets);
				_item.DropDownItems.Add(itm);
				tempIndex = _item.DropDownItems.Count;
				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					if (template.IsGridSheet)
					{
						ToolStripMenuItem item =
							new ToolStripMenuItem(template.Name);
						if (!wkspc.IsLoaded)
							item.Enabled = false;

						item.Tag = template.ID;
						if (template.IsSystem)
						{
							if (template.IsGridSheet)
								item.Image = Properties.Resources.InsertGrid;
							else
								item.Image = Properties.Resources.Markers;
							_item.DropDownItems.Insert(tempIndex, item);
						}
						else
						{
							_item.DropDownItems.Add(item);
						}
					}
				}
			}

			// The reports section appears only when at least one report exists, and its items are
			// tagged with the report itself.
			if (Manager.Workspace.Application.ReportManager.Reports.Length > 0)
			{
				ToolStripItem itm = new MenuDividerItem(Strings.Reports);
				_item.DropDownItems.Add(itm);
				itm.Image = Properties.Resources.Report;

				foreach (IReportDescription report in Manager.Workspace.Application.ReportManager.Reports)
				{
					ToolStripMenuItem item = new ToolStripMenuItem(report.Name);
					item.Tag = report;
					if (!wkspc.IsLoaded)
						item.Enabled = false;
					_item.DropDownItems.Add(item);
				}
			}
		}

		/// <summary>
		/// Execute the command
		/// </summary>
		/// <param name="workspace">Workspace to execute the command within.</param>
		protected override void Execute(IWorkspace workspace)
		{
		}

		// called when the an item is clicked
		// store the item for later
		private void OnInsertNewSheet(object sender,
			ToolStripItemClickedEventArgs e)
		{
			// Only records the item; the action runs on DropDownClosed.
			_clickedItem = e.ClickedItem;
		}

		/// <summary>
		/// Update the UI.
		/// </summary>
		/// <param name="workspace">The current workspace.</param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true;
		}

		/// <summary>
		/// Gets or sets if the command is visible.
		/// </summary>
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

		/// <summary>
		/// Gets or sets if the command is enabled.
		/// </summary>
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

		/// <summary>
		/// Gets or sets if the command is checked.
		/// </summary>
		public override bool Checked
		{
			get
			{
				// This drop-down never shows a check mark, so sets are ignored.
				return false;
			}
			set
			{
				// Always false
			}
		}

		/// <summary>
		/// Gets or sets the text of the associated tool strip move.
		/// </summary>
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
