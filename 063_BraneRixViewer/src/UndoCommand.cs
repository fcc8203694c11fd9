/*
 * Drives the Undo menu item and a toolbar button from the workspace's action manager. Button
 * clicks go through the same Invoke path as the menu item. Every change to the action list
 * refreshes the caption and enabled state.
 */
namespace BraneRix.Viewer
{
  using System;
  using System.Windows.Forms;
  using BraneRix.UI.Core;
  using BraneRix.ComponentModel;
  using BraneRix.Viewer.Resources;
  using TD.SandDock;


  public class UndoCommand : MenuCommand
  {
      public UndoCommand(ToolStripMenuItem menuItem, ToolStripButton button, BraneRix.ComponentModel.IWorkspace workspace)
        : base(menuItem)
    {
      _button = button;

      // Each change to the undo list refreshes the caption and enabled state through UpdateUI.
      workspace.ActionManager.ActionListChanged += new EventHandler(OnActionListChanged);

      _button.Click += new EventHandler(OnButtonClick);
    }

    void OnButtonClick(object sender, EventArgs e)
    {
      Invoke();
    }

    public override void Close()
    {
      // base was getting called twice hence closed was also being called twice. This was
      // causing the program to crash
      base.Close();
      // The button handler is removed after the base close, using an equal delegate.
      _button.Click -= new EventHandler(OnButtonClick);
    }

    //---- Event Handlers -------------------
    #region Event Handlers
    void OnActionListChanged(object sender, EventArgs e)
    {
      UpdateUI();
    }
    #endregion

    //---- Command Interface ----------------
    #region Command Interface

    protected override void Execute(IWorkspace workspace)
    {
      workspace.ActionManager.Undo();
    }

    protected override void UpdateUI(IWorkspace workspace)
    {
      if (workspace.ActionManager.UndoAvailable)
      {
        // The caption is the Undo text, a space, then the action's description. For example, a
        // description of "Delete event" is shown right after the Undo text.
        this.Text =  Resources.Strings.Undo + " " + 
          workspace.ActionManager.UndoDescription;
      }
      else
      {
        this.Text = Resources.Strings.Undo;
      }

      if (workspace.ActionManager.UndoAvailable)
      {
        Enabled = true;
      }
      else
      {
        Enabled = false;
      }

    }

    #endregion

    //---- Properties -----------------------
    #region Properties

    public override bool Enabled
    {
      get { return base.Enabled; }
      // Setting Enabled updates both the menu item and the button, so the two always match.
      set 
      {
        base.Enabled = value;
        _button.Enabled = value;
      }
    }

    #endregion

    //---- Variables ------------------------
    #region Variables

    private ToolStripButton _button;

    #endregion
  }
}
