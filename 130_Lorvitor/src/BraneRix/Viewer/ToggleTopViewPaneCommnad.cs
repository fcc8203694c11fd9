/*
 * Toolbar toggle that opens or closes the top dock of the active signal sheet's canvas. When the
 * active document changes, the command subscribes to ToolDockStatusChanged on the new sheet's
 * canvas and unsubscribes from the old one, so a dock status change on that canvas refreshes the
 * button. UpdateUI shows the button only while a signal sheet is active and sets its enabled and
 * checked state. Checked, Enabled, Visible and Text are read from the button.
 */
using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Properties;
using BraneRix.Viewer;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
   public class ToggleTopViewPaneCommnad : Command
   {
        private ToolStripButton _button = null;


        public ToggleTopViewPaneCommnad(IWorkspace workspace, ToolStripButton button)
      {
          _button = button;
          // Padding takes left, top, right and bottom, so this leaves 15 pixels of space to the
          // left of the button.
          _button.Margin = new Padding(15, 1, 0, 2);
          _button.Click += new EventHandler(OnButtonClick);
      }

      private void OnButtonClick(Object sender, EventArgs e)
      {
          Invoke();
      }

      public override void Close()
      {
          _button.Click -= new EventHandler(OnButtonClick);
      }

      protected override void Execute(IWorkspace workspace)
      {
         ISignalSheet sheet = workspace.ActiveSignalSheet;
         // Without an active signal sheet and canvas, nothing is toggled and the UI is not
         // refreshed.
         if (sheet != null && sheet.SignalCanvas != null)
         {
             // The dock flag is flipped, and UpdateUI then copies the new state into the button's
             // Checked value.
             workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen = !workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen;
             UpdateUI(Manager.Workspace);
         }
      }

      /// <summary>
      /// The new sheet is hooked before the old one is unhooked. Removal works with a fresh
      /// delegate because delegates to the same method on the same instance compare equal.
      /// </summary>
      public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
      {
          if (newDocument is ISignalSheet)
          {
              ISignalSheet signalSheet = (ISignalSheet)newDocument;
              if (signalSheet.SignalCanvas != null)
              {
                  signalSheet.SignalCanvas.ToolDockStatusChanged += new EventHandler(OnToolDockStatusChanged);
              }
          }

          if (oldDocument is ISignalSheet)
          {
              ISignalSheet signalSheet = (ISignalSheet)oldDocument;
           if (signalSheet.SignalCanvas != null)
           {
               signalSheet.SignalCanvas.ToolDockStatusChanged -= new EventHandler(OnToolDockStatusChanged);
           }
          }
         // Refreshes the UI after the switch, so the button's visibility follows whether the new
         // document is a signal sheet.
         UpdateUI(); 
      }

      private void OnToolDockStatusChanged(Object sender, EventArgs e)
      {
         UpdateUI();
      }

      protected override void UpdateUI(IWorkspace workspace)
      {
          Boolean isSignalSheet = (workspace.ActiveSignalSheet != null);
          _button.Visible = isSignalSheet;
          // Enabling needs a loaded workspace and a loaded active sheet, but, unlike the checked
          // state, no canvas.
          if (isSignalSheet && workspace.IsLoaded &&
            workspace.ActiveSignalSheet.IsLoaded)
         {
            Enabled = true;
         }
         else
         {
            Enabled = false;
         }
         // The checked state needs a sheet and a canvas, so the button can show the dock as open
         // even while it is disabled.
         if (isSignalSheet && workspace.ActiveSignalSheet.SignalCanvas != null &&
             workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen)
         {
            Checked = true;;
         }
         else
         {
            Checked = false;
         }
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
             _button.Visible = false;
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
