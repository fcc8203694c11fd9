/*
 * Toggles the active signal sheet's bordered layout from either a menu item or a toolbar button,
 * and both route to the same Invoke. Checked and Enabled are mirrored onto the toolbar button, and
 * UpdateUI keeps them in line with the active sheet.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Timers;
using BraneRix.Viewer;

namespace BraneRix.Viewer
{
   public class BorderedSignalLayoutCommand : SignalSheetPropertiesCommand
   {
      ToolStripButton _toolbarButton;

      public BorderedSignalLayoutCommand(ToolStripMenuItem menuItem, ToolStripButton button)
         : base(menuItem)
      {
         _toolbarButton = button;
         // The toolbar click takes the same path as the menu item's click, so both sources run
         // Execute through Invoke.
         _toolbarButton.Click += new EventHandler(_toolbarButton_Click);
      }

      void _toolbarButton_Click(object sender, EventArgs e)
      {
         Invoke();
      }

      public override void Close()
      {
         base.Close();
         _toolbarButton.Click -= new EventHandler(_toolbarButton_Click);
      }

      protected override void Execute(IWorkspace workspace)
      {
         ISignalSheet sheet = base.Manager.Workspace.ActiveSignalSheet;
         if (sheet != null)
         {
            sheet.IsBordered = !sheet.IsBordered;

            // Signals are re-arranged whenever the sheet ends up bordered or arranges itself
            // automatically. Turning borders off on a manually arranged sheet skips re-arranging.
            if (sheet.IsBordered || sheet.AutoArrangeSignals)
            {
               sheet.SignalCanvas.ArrangeSignals();
            }

            sheet.Control.Refresh();
            sheet.Workspace.UpdateStatus();
         }
      }

      protected override void UpdateUI(IWorkspace workspace)
      {
         ISignalSheet sheet = base.Manager.Workspace.ActiveSignalSheet;
         // The command is disabled when no recording is loaded or no signal sheet is active.
         // Otherwise the check mark shows the sheet's current border state.
         if (!workspace.IsLoaded || sheet == null)
         {
            Enabled = false;
            return;
         }

         Enabled = true;
         this.Checked = sheet.IsBordered;
      }

      /// <summary>
      /// The getter reads only the button, while the setter writes both the button and the menu
      /// item.
      /// </summary>
      public override bool Checked
      {
         get
         {
            return _toolbarButton.Checked;
         }
         set
         {
            _toolbarButton.Checked = value;
            base.Checked = value;
         }
      }

      /// <summary>
      /// Enabled is held on the toolbar button alone; both the getter and the setter go to it.
      /// </summary>
      public override bool Enabled
      {
         get
         {
            return _toolbarButton.Enabled;
         }
         set
         {
            _toolbarButton.Enabled = value;
         }
      }
   }

}
