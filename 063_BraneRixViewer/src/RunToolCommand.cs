/*
 * Fills a tools submenu with entries for tool plugins, placed just after an anchor item, and runs
 * the tool behind the entry the user picks. Entries are added on each opening but never removed;
 * ItemExists keeps one entry per plugin ID. Workspace plugins are enabled only while a workspace
 * is loaded. A click stores the entry in _clickItem, and the tool runs in OnDropDownClosed or in
 * Execute, whichever finds the entry first, since both clear it.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;

namespace BraneRix.Viewer
{
    public class RunToolCommand : MenuCommand
    {
        /// <summary>
        /// Entry picked in the drop-down. It is set on click and cleared once the tool has run.
        /// </summary>
        ToolStripItem _clickItem;
        /// <summary>
        /// Existing menu item after which tool entries are inserted. It is hidden when no tool
        /// plugins are found.
        /// </summary>
        ToolStripItem _anchorItem;
        public RunToolCommand(ToolStripMenuItem item, ToolStripItem anchor) : base(item)
        {
            _anchorItem = anchor;
            item.DropDownOpening += new EventHandler(OnDropDownOpening);
            item.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
            item.DropDownClosed += new EventHandler(OnDropDownClosed);
        }

        public override void Close()
        {
            // Handlers are detached before base.Close runs.
            _menuItem.DropDownOpening -= new EventHandler(OnDropDownOpening);
            _menuItem.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
            _menuItem.DropDownClosed -= new EventHandler(OnDropDownClosed);

            base.Close();
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (_clickItem != null)
            {
                // Processes pending window messages so the closing menu is handled before the tool
                // starts running.
                Application.DoEvents();

                IToolPlugin tool = _clickItem.Tag as IToolPlugin;
                if (tool != null)
                {
                    tool.RunTool(Manager.Workspace);
                }
                _clickItem = null;
            }
        }

        private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _clickItem = e.ClickedItem;
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // When no tool plugins are found, the anchor is hidden and no entries are added or
            // re-enabled.
            IPlugin[] items = Manager.Workspace.Application.Plugins.FindByType(PluginType.Tool);
            if (items.Length == 0)
            {
                _anchorItem.Visible = false;
                return;
            }
            foreach (IToolPlugin toolPlugin in items)
            {
                // An exception for one plugin, such as one thrown while reading Licensing or Name,
                // is swallowed so the remaining plugins are still processed.
                try
                {
                    // Plugins whose licensing is Disabled get no entry. Others are added only if
                    // no entry with the same ID exists, since entries persist between openings.
                    if (toolPlugin.Licensing != LicensingStatus.Disabled)
                    {
                        if (!ItemExists(toolPlugin))
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem(toolPlugin.Name);
                            item.Tag = toolPlugin;
                            // The anchor index is looked up for each insert and the entry goes
                            // right after it, so later plugins land above earlier ones. With the
                            // anchor at 2, A goes to 3; then B goes to 3 and pushes A to 4, giving
                            // the order B, A.
                            int anchorIndex = _menuItem.DropDownItems.IndexOf(_anchorItem);
                            _menuItem.DropDownItems.Insert(anchorIndex + 1, item);
                        }
                    }
                }
                catch
                {
                }
            }

            // Make any plugin menu item that is a workspace plugin, click-able only if we have a loaded workspace
            foreach (ToolStripItem item in _menuItem.DropDownItems)
            {
                // This pass covers every tool entry, including those added on earlier openings, so
                // each one follows the current loaded state. Items with non-tool tags are left
                // alone.
                IToolPlugin plugin = item.Tag as IToolPlugin;
                if (plugin != null)
                {
                    if (plugin.IsWorkspacePlugin)
                        item.Enabled = Manager.Workspace.IsLoaded;
                    else
                        item.Enabled = true;
                }
            }
        }

        bool ItemExists(IToolPlugin tool)
        {
            foreach (ToolStripItem item in _menuItem.DropDownItems)
            {
                IToolPlugin menuTool = item.Tag as IToolPlugin;
                // IDs are compared ignoring case under the current culture, so two IDs that differ
                // only in letter case count as the same tool.
                if (menuTool != null && String.Compare(tool.ID, menuTool.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        protected override void Execute(IWorkspace workspace)
        {
            // Start the tool associated with this menu command
            if (_clickItem != null)
            {
                // Runs the same steps as OnDropDownClosed. With no stored click, Execute does
                // nothing.
                Application.DoEvents();

                IToolPlugin tool = _clickItem.Tag as IToolPlugin;
                if (tool != null)
                {
                    tool.RunTool(Manager.Workspace);
                }
                _clickItem = null;
            }
        }
    }
}
