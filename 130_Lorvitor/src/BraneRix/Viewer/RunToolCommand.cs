/*
 * Fills a menu's dropdown with one item per registered tool plugin and runs the tool that is
 * picked from it. Each time the dropdown opens, tools not marked LicenseIsInvalid are added once,
 * just after the anchor item, and every tool item is re-enabled according to whether it needs a
 * loaded workspace. A click only records the clicked item. The tool runs when the dropdown closes,
 * after pending messages are processed, and Execute repeats the same run-and-clear step. The item
 * is cleared after each run, so one click runs its tool only once.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer
{
   public class RunToolCommand : MenuCommand
   {
      /// <summary>
      /// The dropdown item clicked last, kept until a run uses it; null means no run is pending.
      /// </summary>
      private System.Windows.Forms.ToolStripItem _clickItem;
      /// <summary>
      /// Marks where tool items are inserted, and is hidden when no tool plugin is registered.
      /// </summary>
      private System.Windows.Forms.ToolStripItem _anchorItem;

      public RunToolCommand(ToolStripMenuItem item, System.Windows.Forms.ToolStripItem anchor)
         : base(item)
      {
         _anchorItem = anchor;
         item.DropDownOpening += new EventHandler(OnDropDownOpening);
         item.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
         item.DropDownClosed += new EventHandler(OnDropDownClosed);
      }

      public override void Close()
      {
         _menuItem.DropDownOpening -= new EventHandler(OnDropDownOpening);
         _menuItem.DropDownItemClicked -= new ToolStripItemClickedEventHandler(OnDropDownItemClicked);
         _menuItem.DropDownClosed -= new EventHandler(OnDropDownClosed);
         base.Close();
      }

      void OnDropDownClosed(object sender, EventArgs e)
      {
         if (_clickItem != null)
         {
            // allow down event to finish
            System.Windows.Forms.Application.DoEvents();

            IToolPlugin tool = _clickItem.Tag as IToolPlugin;
            if (tool != null)
            {
               tool.RunTool(Manager.Workspace);
            }

            // Cleared so that a later close or Execute without a new click does not run the same
            // tool again.
            _clickItem = null;
         }
      }

      void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
      {
         _clickItem = e.ClickedItem;
      }

      void OnDropDownOpening(object sender, EventArgs e)
      {
         IPlugin[] plugins = Manager.Workspace.Application.Plugins.FindByType(PluginType.Tool);
         // When there are no tools, the anchor is hidden, and tool items added earlier are left in
         // place.
         if (plugins.Length == 0)
         {
            _anchorItem.Visible = false;
            return;
         }

         foreach (IPlugin p in plugins)
         {
            IToolPlugin tool = (IToolPlugin)p;
            // Any exception from reading a plugin's licensing or adding its item skips only that
            // plugin; the loop goes on with the rest.
            try
            {
                if (tool.Licensing != LicensingStatus.LicenseIsInvalid)
                {
                    if (!ItemExists(tool))
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(tool.Name);
                        item.Tag = tool;
                        // The anchor's index is looked up for each insertion, and each new item
                        // goes directly after the anchor. Tools added in one pass therefore appear
                        // in reverse order: for plugins A then B, the menu reads anchor, B, A.
                        int index = _menuItem.DropDownItems.IndexOf(_anchorItem);
                        _menuItem.DropDownItems.Insert(index + 1, item);
                    }
                }
            }
            catch
            {

            }
         }
         // Runs on every opening, including for items added earlier. Workspace tools follow
         // whether a workspace is loaded, and all other tools are always enabled.
         foreach (ToolStripItem item in _menuItem.DropDownItems)
         {
            IToolPlugin tool = item.Tag as IToolPlugin;
            if (tool != null)
            {
               if (tool.IsWorkspacePlugin)
               {
                  item.Enabled = Manager.Workspace.IsLoaded;
               }
               else
               {
                  item.Enabled = true;
               }
            }
         }
      }

      /// <summary>
      /// Compares plugin IDs ignoring case under the current culture, so reopening the dropdown
      /// adds no second item for a tool already listed. Items whose Tag is not a tool plugin are
      /// skipped.
      /// </summary>
      bool ItemExists(IToolPlugin tool)
      {
         foreach (ToolStripItem item in _menuItem.DropDownItems)
         {
            IToolPlugin t = item.Tag as IToolPlugin;
            if (t != null && string.Compare(tool.ID, t.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
               return true;
            }
         }

         return false;
      }

      protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
      {
         // Same run-and-clear step as OnDropDownClosed. Whichever path runs first takes
         // _clickItem, so the other finds null and does nothing.
         if (_clickItem != null)
         {
            // first shutdown any closing actions
            System.Windows.Forms.Application.DoEvents();

            IToolPlugin tool = _clickItem.Tag as IToolPlugin;
            if (tool != null)
            {
               tool.RunTool(Manager.Workspace);
            }

            _clickItem = null;
         }
          return System.Threading.Tasks.Task.CompletedTask;
      }
   }
}
