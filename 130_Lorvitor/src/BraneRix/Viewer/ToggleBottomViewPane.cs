/*
 * Toolbar toggle that opens or closes the bottom dock of the active signal sheet's canvas, with a
 * separator that is shown and hidden together with the button. When the active document changes,
 * the command subscribes to ToolDockStatusChanged on the new sheet's canvas and unsubscribes from
 * the old one. A dock status change on that canvas therefore refreshes the button. UpdateUI
 * recomputes visibility, enabled and checked state from the workspace each time. Checked, Enabled,
 * Visible and Text are read from the button.
 */
using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Properties;
using BraneRix.Viewer;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
   public class ToggleBottomViewPane : Command
   {
       private ToolStripButton _button;
       /// <summary>
       /// The separator placed next to the button; it is shown or hidden together with the button.
       /// </summary>
       private ToolStripSeparator _seperator;

      public ToggleBottomViewPane(IWorkspace workspace,  ToolStripButton button, ToolStripSeparator seperator)
      {
          _seperator = seperator;
          _button = button;
          // Padding takes left, top, right and bottom, so this leaves 15 pixels of space to the
          // right of the button.
          _button.Margin = new Padding(0, 1, 15, 2);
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
          // The dock flag is flipped first, and then UpdateUI copies the new state into the
          // button's Checked value.
          workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen = !workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen;
            UpdateUI(Manager.Workspace);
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
          // The separator copies the button's visibility, so both disappear when no signal sheet
          // is active.
          _seperator.Visible = _button.Visible;
          // Enabling needs a loaded workspace, a loaded active sheet and a canvas.
          if (isSignalSheet && workspace.IsLoaded &&
            workspace.ActiveSignalSheet.IsLoaded && workspace.ActiveSignalSheet.SignalCanvas != null)
         {
            Enabled = true;
         }
         else
         {
            Enabled = false;
         }
          // The checked state needs only a sheet and a canvas, so the button can show the dock as
          // open even while it is disabled.
          if (isSignalSheet && workspace.ActiveSignalSheet.SignalCanvas != null &&
              workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen)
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
