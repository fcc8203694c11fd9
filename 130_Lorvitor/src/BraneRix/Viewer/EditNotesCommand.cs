/*
 * Ties a menu item and a toolbar button to one command that opens the notes editor sheet. A button
 * click is routed through Invoke, the same entry point the menu uses. The Enabled, Checked,
 * Visible and Text overrides read from the button, and the Enabled setter also passes its value to
 * the base MenuCommand. UpdateUI enables the command while a workspace is loaded. Close detaches
 * the button handler after the base class has closed.
 */
using System;
using BraneRix.UI;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.Viewer.Properties;
using BraneRix.Viewer;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
   public class EditNotesCommand : MenuCommand
   {
        /// <summary>
        /// The toolbar button that holds this command's visible state; it must be non-null, since
        /// the constructor subscribes to it directly.
        /// </summary>
        private ToolStripButton _button;

      public EditNotesCommand(IWorkspace workspace, ToolStripMenuItem menuItem, ToolStripButton button) : base(menuItem)
      {
          _button = button;
          _button.Click += new EventHandler(OnButtonClick);
      }

      private void OnButtonClick(Object sender, EventArgs e)
      {
          Invoke();
      }

      public override void Close()
      {
         base.Close();
         _button.Click -= new EventHandler(OnButtonClick);
      }

      protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
      {
          // The sheet plugin is looked up by that string ID. If no such plugin is registered, no
          // sheet is added, but the UI is still refreshed.
          ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.TXNotesEditorSheet");
          if (plugin != null)
          {
              // The plugin is passed with true, and the new sheet is added to the workspace that
              // Execute received.
              workspace.AddNewSheet(plugin, true);
          }
          UpdateUI(Manager.Workspace);
          return System.Threading.Tasks.Task.CompletedTask;
      }

      private void OnToolDockStatusChanged(Object sender, EventArgs e)
      {
         UpdateUI();
      }

      /// <summary>
      /// Enabled follows only whether a workspace is loaded; with no workspace, both the menu
      /// command and the button are disabled.
      /// </summary>
      protected override void UpdateUI(IWorkspace workspace)
      {
         if (workspace.IsLoaded)
         {
            Enabled = true;
         }
         else
         {
            Enabled = false;
         }
         _button.Enabled = Enabled;
      }

      public override bool Checked
      {
         get
         {
             return _button.Checked;
         }
         set
         {
            _button.Checked = value;
         }
      }

      /// <summary>
      /// The getter reads only the button. After a set, the button and the base command have been
      /// given the same value.
      /// </summary>
      public override bool Enabled
      {
         get
         {
            return _button.Enabled;
         }
         set
         {
            _button.Enabled = value;
            base.Enabled = value;
         }
      }

      private void OnPlaymodeChanged(Object sender, EventArgs e)
      {
         UpdateUI(Manager.Workspace);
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
   }
}
