/*
 * Two commands that ask the active signal sheet's canvas to go to the previous or the next signal.
 * Each is bound straight to a menu item instead of deriving from MenuCommand. The constructor
 * subscribes to the item's Click, and Close unsubscribes. A click runs Execute against the
 * manager's current workspace, and Enabled, Visible and Text are read from and written to the
 * item. Both enable the item only when a signal sheet is active and has an active signal, and
 * neither ever reports itself as checked.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
   public class GotoPreviousSignalMenuItem : Command
   {
      /// <summary>
      /// The menu item this command drives; all of its state except Checked is stored on this item,
      /// not in the command.
      /// </summary>
      private ToolStripMenuItem _item;

      public GotoPreviousSignalMenuItem(ToolStripMenuItem item)
      {
         _item = item;
         _item.Click += new EventHandler(OnItemClick);
      }

      public override void Close()
      {
         _item.Click -= new EventHandler(OnItemClick);
      }

      private void OnItemClick(Object sender, EventArgs e)
      {
         // Clicks call Execute directly with the manager's workspace, not through Invoke.
         Execute(Manager.Workspace);
      }

      /// <summary>
      /// Has no effect when no signal sheet is active, for example after the last sheet has closed.
      /// </summary>
      protected override void Execute(IWorkspace app)
      {
          if (app.ActiveSignalSheet != null)
          {
              app.ActiveSignalSheet.SignalCanvas.GotoPreviousSignal();
          }
      }
      protected override void UpdateUI(IWorkspace workspace)
      {
          ISignalSheet sheet = workspace.ActiveSignalSheet;
          // Both a sheet and an active signal are needed; a sheet with signals but none selected
          // still disables the item.
          if (sheet == null || sheet.ActiveSignal == null)
          {
              Enabled = false;
              return;
          }
          Enabled = true;
      }

      /// <summary>
      /// Always false, and writes are ignored, so this command never puts a check mark on the item.
      /// </summary>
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
            return _item.Enabled;
         }
         set
         {
            _item.Enabled = value;
         }
      }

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

   /// <summary>
   /// Same structure as the previous command; only the canvas call in Execute differs.
   /// </summary>
   public class GotoNextSignalMenuItem : Command
   {
      private ToolStripMenuItem _item;

      /// <summary>
      /// The constructor must be paired with Close, which removes the Click handler it adds here.
      /// </summary>
      public GotoNextSignalMenuItem(ToolStripMenuItem item)
      {
         _item = item;
         _item.Click += new EventHandler(OnItemClick);
      }

      public override void Close()
      {
         _item.Click -= new EventHandler(OnItemClick);
      }

      private void OnItemClick(Object sender, EventArgs e)
      {
         Execute(Manager.Workspace);
      }

      /// <summary>
      /// Has no effect when no signal sheet is active.
      /// </summary>
      protected override void Execute(IWorkspace workspace)
      {
          if (workspace.ActiveSignalSheet != null)
          {
              workspace.ActiveSignalSheet.SignalCanvas.GotoNextSignal();
          }
      }
      protected override void UpdateUI(IWorkspace workspace)
      {
          ISignalSheet sheet = workspace.ActiveSignalSheet;
          if (sheet == null || sheet.ActiveSignal == null)
          {
              Enabled = false;
              return;
          }
          Enabled = true;
      }

      /// <summary>
      /// Always false; writes are ignored.
      /// </summary>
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
            return _item.Enabled;
         }
         set
         {
            _item.Enabled = value;
         }
      }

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
