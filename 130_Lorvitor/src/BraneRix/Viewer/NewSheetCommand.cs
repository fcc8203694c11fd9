using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer;
namespace BraneRix.Viewer
{			
	/// <summary>
	/// Implements a command that inserts new sheets.
	/// </summary>
	public class NewSheetCommand : BraneRix.UI.Core.Command
	{
        private ToolStripMenuItem _item;
        
        private ToolStripItem   _clickItem;

		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		public NewSheetCommand(
            ToolStripMenuItem menuItem) 
            
		{
            _item = menuItem;
			_item.DropDownOpening +=new EventHandler(OnDropDownOpening);
			_item.DropDownItemClicked +=new ToolStripItemClickedEventHandler(OnInsertNewSheet);
   			_item.DropDownClosed +=new EventHandler(OnDropDownClosed);
		}
				
		public override void Close()
		{
			_item.DropDownOpening -=new EventHandler(OnDropDownOpening);
			_item.DropDownItemClicked -=new ToolStripItemClickedEventHandler(OnInsertNewSheet);
   			_item.DropDownClosed -=new EventHandler(OnDropDownClosed);
		}

		/// <summary>
		/// The sheet is added here, after the menu has closed, rather than on click. Adding it
		/// while the menu is still open caused re-entrance into painting.
		/// </summary>
		private void OnDropDownClosed(object sender, EventArgs e)
		{
			// Perform laysheet change on the menu close event to
			// solve a problem on windows XP with re-entramce in
			// the paint cycle.
			if(_clickItem != null)
			{
				// Pending messages are processed first so that the menu finishes closing and
				// repainting before the new sheet is created.
				System.Windows.Forms.Application.DoEvents();

				// A Tag can be either a plugin or a template ID. The menu built below only sets
				// template IDs.
				if(_clickItem.Tag is ISheetPlugin)
				{
					ISheetPlugin plugin = (ISheetPlugin)_clickItem.Tag;
					Manager.Workspace.AddNewSheet(plugin, true);
				}

                if (_clickItem.Tag is Guid)
                {
                    Guid id = (Guid)_clickItem.Tag;
                    // A template removed since the menu opened is ignored.
                    ISheetTemplate t = Manager.Workspace.Application.Templates.FindTemplate(id);
                    ISheet sheet = t == null ? null : t.CreateSheet(Manager.Workspace);
                    if (sheet != null)
                    {
                        // The new sheet takes the template's name and remembers which template
                        // created it.
                        sheet.Name = t.Name;
                        sheet.CreateTemplate = t;
                        Manager.Workspace.Sheets.Add(sheet, true);
                    }
                }

				// The click is cleared so that closing the menu later without a click adds
				// nothing.
				_clickItem = null;
			}
		}

		private void OnDropDownOpening(object sender, EventArgs e)
		{
			// The dropdown is rebuilt each time it opens, so it always reflects the current
			// template list.
			_item.DropDownItems.Clear();
            foreach (ISheetTemplate t in Manager.Workspace.Application.Templates.SheetTemplates)
			{
                // Only system templates are listed.
                if (t.IsSystem)
                {
                    ToolStripMenuItem p = new ToolStripMenuItem(t.Name);

                    p.ShortcutKeys = t.ShortcutKeys;

                    // Templates remain visible while no recording is loaded but cannot be chosen.
                    if (Manager.Workspace.IsLoaded == false)
                    {
                        p.Enabled = false;
                    }

                    // The icon depends on the template type: a grid icon for overview grid sheets,
                    // a marker icon for other overview sheets, and a signal icon for everything
                    // else.
                    if (t.IsOverviewSheet)
                    {
                        if (t.IsGridSheet)
                        {
                            p.Image = global::BraneRix.Viewer.Properties.Resources.InsertGrid;
                        }
                        else
                        {
                            p.Image = global::BraneRix.Viewer.Properties.Resources.Markers;
                        }
                    }
                    else
                    {
                        p.Image = global::BraneRix.Viewer.Properties.Resources.Signals;
                    }
                    // The template ID is stored in Tag for OnDropDownClosed to look up.
                    p.Tag = t.ID;					

					_item.DropDownItems.Add(p);
				}
			}
		}

		/// <summary>
		/// This is left empty on purpose. ItemClicked fires after DropDownClosed, so the work is
		/// driven by the stored click instead.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			// We can not do this on the execute since called on item
			// clicked will be fired after dropdownclosed.
			//
		}

		/// <summary>
		/// The clicked item is stored here and acted on when the dropdown closes, or at once when it
		/// is already closed (a shortcut key clicks an entry with no close following).
		/// </summary>
		private void OnInsertNewSheet(object sender, ToolStripItemClickedEventArgs e)
		{
			_clickItem = e.ClickedItem;
			if (!_item.DropDown.Visible)
				OnDropDownClosed(_item, EventArgs.Empty);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
            Enabled = true;
		}

        public override bool Visible
        {
            get { return _item.Visible; }
            set { _item.Visible = value; }
        }
        
        public override bool Enabled
        {
            get { return _item.Enabled; }
            set { _item.Enabled = value; }
        }
        
        public override bool Checked
        {
            get { return false; }
            set { }
        }

        public override string Text
        {
            get { return _item.Text; }
            set { _item.Text = value; }
        }
	}
}
