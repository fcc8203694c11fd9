/*
 * Rebuilds the new-tab button's drop-down each time it opens, and acts on the chosen entry only
 * after the drop-down closes. Opening clears the menu and creates one "add sheet" submenu. That
 * submenu is filled from the application's sheet templates in up to three separator-led groups:
 * regular, overview and grid, with each item tagged with its template ID. A click only records the
 * item in _clickedItem; on close, the tag's runtime type picks the action. The command has no
 * text, and it reports itself as always visible and enabled. The constructor subscribes to the
 * menu events and Close removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using Docking;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
	public class AddNewSheetCommand : Command
	{
		/// <summary>
		/// The item clicked during the current drop-down session. It is reset to null when the menu
		/// opens and again after it closes.
		/// </summary>
		private ToolStripItem _clickedItem = null;
		private TabPanel _panel;

		public AddNewSheetCommand(IApplication app, TabPanel panel)
		{
			// The app argument is not stored; the workspace and application are read later through
			// Manager.Workspace.
			this._panel = panel;
			_panel.NewTabButton.HitMenuItem.DropDownOpening += new EventHandler(OnMenuDropDownOpening);
			_panel.NewTabButton.HitMenuItem.DropDownClosed += new EventHandler(OnMenuDropDownClosing);
			_panel.NewTabButton.HitMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnMenuDropDownItemClicked);
		}

		void OnMenuDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			this._clickedItem = e.ClickedItem;
		}

		public override void Close()
		{
			// Removing with new delegate instances works because delegates for the same method and
			// target compare equal.
			_panel.NewTabButton.HitMenuItem.DropDownOpening -= new EventHandler(OnMenuDropDownOpening);
			_panel.NewTabButton.HitMenuItem.DropDownClosed -= new EventHandler(OnMenuDropDownClosing);
			_panel.NewTabButton.HitMenuItem.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnMenuDropDownItemClicked);
		}

		void OnMenuDropDownOpening(object sender, EventArgs e)
		{
			this._clickedItem = null;

			ToolStripItemCollection items = _panel.NewTabButton.HitMenuItem.DropDownItems;			
			// Clearing and refilling on every opening means the menu reflects the templates as
			// they are at that moment.
			items.Clear();

			ToolStripMenuItem addSheet = new ToolStripMenuItem(Strings.AddSheet);
			// Clicks inside the submenu are raised on addSheet, not on the top menu item, so the
			// same recording handler is attached here as well.
			addSheet.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnMenuDropDownItemClicked);
			// From here on, items refers to the submenu, so every template entry goes into "add
			// sheet" rather than the top-level menu.
			items = addSheet.DropDownItems;		
	
			IWorkspace workspace = Manager.Workspace;
			IApplication app = workspace.Application;
		
			bool hasRegularSheetTemplates = false;
			bool hasOverviewSheetTemplates = false;
			bool hasGridSheetTemplates = false;

			// This first pass only finds which groups will have entries, so a separator is added
			// only for those groups. A template flagged both grid and overview counts as grid.
			foreach (ISheetTemplate template in app.Templates.SheetTemplates)
			{
				if(template.IsGridSheet)
				{
					hasGridSheetTemplates = true;
				}
				else if(template.IsOverviewSheet)
				{
					hasOverviewSheetTemplates = true;
				}
				else 
				{
					hasRegularSheetTemplates = true;
				}
			}

			if(hasRegularSheetTemplates)
			{
				items.Add(new ToolStripSeparator());
				// ndx is the position just after this group's separator. System templates are
				// inserted there while the others are appended, so system entries lead the group
				// in reverse order of enumeration. For example, templates S1, U1, S2 (S for
				// system) end up as S2, S1, U1.
				int ndx = items.Count;

				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					// Grid templates are listed only in the grid group below.
					if(template.IsOverviewSheet == false && template.IsGridSheet == false)
					{
						ToolStripMenuItem regularItem = new ToolStripMenuItem(template.Name);
						regularItem.ShortcutKeys = template.ShortcutKeys;
						// Entries still appear while no workspace is loaded, but they are
						// disabled.
						if(workspace.IsLoaded == false) regularItem.Enabled = false;
						// The tag holds the template's Guid, which OnMenuDropDownClosing uses to
						// look the template up again.
						regularItem.Tag = template.ID;

						if(template.IsSystem)
						{
							regularItem.Image = Viewer.Properties.Resources.Signals;
							items.Insert(ndx, regularItem);
						}
						else 
						{
							items.Add(regularItem);
						}
					}
				}
			}

			if(hasOverviewSheetTemplates)
			{
				items.Add(new ToolStripSeparator());
				// Same placement rule as the regular group: system overview templates go directly
				// after this separator.
				int ndx = items.Count;
				
				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					if(template.IsOverviewSheet && template.IsGridSheet == false)
					{				
						ToolStripMenuItem overviewItem = new ToolStripMenuItem(template.Name);
						if(workspace.IsLoaded == false) overviewItem.Enabled = false;
						overviewItem.Tag = template.ID;
						if(template.IsSystem)
						{
							if(template.IsGridSheet)
							{
								overviewItem.Image = Viewer.Properties.Resources.InsertGrid;
							}
							else 
							{
								overviewItem.Image = Viewer.Properties.Resources.Markers;
							}
							items.Insert(ndx, overviewItem);
						}
						else
						{
							items.Add(overviewItem);
						}
					}
				}
			}

			if(hasGridSheetTemplates)
			{
				items.Add(new ToolStripSeparator());
				// Same placement rule again, for the grid templates.
				int ndx = items.Count;
			
				foreach (ISheetTemplate template in app.Templates.SheetTemplates)
				{
					if(template.IsGridSheet)
					{				
						ToolStripMenuItem gridItem = new ToolStripMenuItem(template.Name);
						if(workspace.IsLoaded == false) gridItem.Enabled = false;
						gridItem.Tag = template.ID;
						if(template.IsSystem)
						{
							if(template.IsGridSheet)
							{
								gridItem.Image = Viewer.Properties.Resources.InsertGrid;
							}
							else 
							{
								gridItem.Image = Viewer.Properties.Resources.Markers;
							}
							items.Insert(ndx, gridItem);
						}
						else
						{
							items.Add(gridItem);
						}
					}
				}
			}
	
			int reportCount = Manager.Workspace.Application.ReportManager.AllReports.Length;

			addSheet.Image = Viewer.Properties.Resources.sheetlayout;
			// The submenu is attached to the top menu item only after all of its groups are
			// filled.
			_panel.NewTabButton.HitMenuItem.DropDownItems.Add(addSheet);
		}

		void AddReportItems(ToolStripItemCollection items)
		{
		}

		/// <summary>
		/// Sorts reports into per-category entries, matching category names case-insensitively
		/// under the current culture. A report with a null or empty category matches nothing and
		/// gets a new entry of its own. For example, categories "Sleep", "sleep" and "" yield two
		/// entries. Each report becomes a menu item tagged with its description, enabled only while
		/// the workspace is loaded.
		/// </summary>
		void AddReports(List<ReportMenuEntry> menuEntries, BraneRix.ComponentModel.IReportDescription[] reports)
		{
			IWorkspace ws = Manager.Workspace;
			foreach (IReportDescription rdesc in reports)
			{
				ReportMenuEntry entry = null;
				if(!string.IsNullOrEmpty(rdesc.Category))
				{
					foreach (ReportMenuEntry e in menuEntries)
					{
						if(string.Compare(rdesc.Category, e._category, StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							entry = e;
							break;
						}
					}
				}
				if(entry == null)
				{
					entry = new ReportMenuEntry();
					entry._category = rdesc.Category;
					menuEntries.Add(entry);
				}
				
				ToolStripMenuItem reportItem = new ToolStripMenuItem(rdesc.Name);
				reportItem.Tag = rdesc;
				reportItem.Enabled = ws.IsLoaded;
				entry._items.Add(reportItem);
			}
		}

		/// <summary>
		/// Runs once the drop-down has closed, so sheets and reports are created with the menu
		/// already gone. Each branch tests the recorded item's tag type separately.
		/// </summary>
		void OnMenuDropDownClosing(object sender, EventArgs e)
		{
			if(this._clickedItem != null)
			{
				// A sheet plugin tag adds a new sheet of that plugin to the workspace.
				if(_clickedItem.Tag is ISheetPlugin)
				{
					ISheetPlugin plugin = (ISheetPlugin)_clickedItem.Tag;
					Manager.Workspace.AddNewSheet(plugin, true);
				}
				if(_clickedItem.Tag is Guid)
				{
					Guid templateID = (Guid)_clickedItem.Tag;
					ISheetTemplate template = Manager.Workspace.Application.Templates.FindTemplate(templateID);
					// A template removed since the menu was built is ignored; CreateSheet may return
					// null too, and then nothing is added.
					ISheet sheet = template == null ? null : template.CreateSheet(Manager.Workspace);
					if (sheet != null)
					{
						// The new sheet takes its template's name and keeps a reference to the
						// template before it is added to the workspace's sheets.
						sheet.Name = template.Name;
						sheet.CreateTemplate = template;
						Manager.Workspace.Sheets.Add(sheet, true);
					}
				}
				if(_clickedItem.Tag is IReportDescription)
				{
					IReportDescription report = _clickedItem.Tag as IReportDescription;
					Manager.Workspace.DisplayReport(report, true);
				}
			}

			// Cleared whether or not any action ran, so a later close without a click does
			// nothing.
			_clickedItem = null;
		}

		void OnMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			this._clickedItem = e.ClickedItem;
		}

		protected override void Execute(IWorkspace workspace)
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true;
		}

		/// <summary>
		/// Visible and Enabled always return true and ignore assignments, so the new-tab button
		/// stays shown and usable whatever the command framework sets.
		/// </summary>
		public override bool Visible
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public override bool Enabled
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public override bool Checked
		{
			get { return false; }
			set
			{
				//ignored
			}
		}

		public override string Text
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// One report category and the menu items collected for it by AddReports.
		/// </summary>
		class ReportMenuEntry
		{
			public string _category;
			public List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();
		}
	}
}
