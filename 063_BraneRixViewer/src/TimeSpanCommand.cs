/*
 * Ties a toolbar combo box to the visible time window of the active signal sheet. Picking an
 * entry, or pressing Enter, parses the combo text into a time span and applies it while keeping
 * the window centred on the same moment. In the other direction, sheet changes, load completion
 * and axis span changes all call UpdateUI, which writes the current span back into the combo. The
 * InUpdate check in the combo handlers stops those writes from being applied to the sheet again.
 * Visible, Enabled and Text are passed straight through to the combo item.
 */
namespace BraneRix.Viewer
{
  using System;
  using System.Windows.Forms;
  using System.Resources;
  using BraneRix.Viewer.Resources;
  using BraneRix.Viewer.Dialogs;
  using BraneRix.UI.Core;
  using BraneRix.UI.Forms;
  using BraneRix.ComponentModel;
  using BraneRix.ApplicationModel;
  using TD.SandDock;

  /// <summary>
  /// Summary description for TimeSpanCommand.
  /// </summary>
  public class TimeSpanCommand : Command
  {
    /// <summary>
    /// The combo events are hooked only when the hosted ComboBox exists at construction time.
    /// </summary>
    public TimeSpanCommand(ToolStripComboBox comboItem)
      : base()
    {
      _comboItem = comboItem;

      // Sometimes the combo box is null, so check it first
      if (_comboItem.ComboBox != null)
      {
        _comboItem.ComboBox.SelectedValueChanged +=
          new EventHandler(OnTimeComboSelectionChanged);

        _comboItem.ComboBox.KeyDown += new KeyEventHandler(OnTimeComboKeyDown);
      }
    }

    public override void Close()
    {
      // Removing a new delegate instance works because delegates compare equal when their target
      // and method match.
      _comboItem.ComboBox.SelectedValueChanged -=
        new EventHandler(OnTimeComboSelectionChanged);

      _comboItem.ComboBox.KeyDown -= new KeyEventHandler(OnTimeComboKeyDown);
    }

    //---- Event Handlers -------------------
    #region Event Handlers

    void OnTimeSpanChanged(TimeSpan span)
    {
      // Don't call UpdateTimeSpan because an infinite loop will result,
      // call the base method to perform the regular updating.

      UpdateUI();
    }

    public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
    {
      ISignalSheet newSheet = newDocument as ISignalSheet;
      ISignalSheet oldSheet = oldDocument as ISignalSheet;

      // The old sheet's handlers are removed only if it is loaded and has a time axis.
      if (oldSheet != null && oldSheet.IsLoaded)
      {
        if (oldSheet.TimeAxis != null)
        {
          oldSheet.TimeAxis.AxisSpanChanged -=
            new EventHandler<AxisSpanArgs>(this.OnTimeAxisSpanChanged);

          oldSheet.LoadComplete -=
            new EventHandler<SignalSheetArgs>(OnSheetLoadComplete);
        }
      }

      if (newSheet != null)
      {
        // Hook up the load complete handler just
        // after checking for null new sheet.

        newSheet.LoadComplete +=
          new EventHandler<SignalSheetArgs>(OnSheetLoadComplete);

        if (newSheet.TimeAxis != null)
        {
          newSheet.TimeAxis.AxisSpanChanged +=
            new EventHandler<AxisSpanArgs>(this.OnTimeAxisSpanChanged);
        }
      }

      UpdateUI();
    }

    private void OnSheetLoadComplete(object sender, SignalSheetArgs args)
    {
      UpdateUI();
    }

    private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
    {
      UpdateUI();
    }

    private void OnTimeComboSelectionChanged(object sender, EventArgs args)
    {
      // Changes are ignored during UpdateUI and while the workspace is closing or not yet loaded.
      if (!InUpdate && !Manager.Workspace.IsClosing && Manager.Workspace.IsLoaded)
      {
        ISignalSheet signalSheet = Manager.Workspace.ActiveSignalSheet;
        if (signalSheet != null)
        {
          // The text is parsed against the current window span, which TextToTimeSpan receives as
          // its second argument.
          System.TimeSpan timeSpan = Utilities.TextToTimeSpan(
                    this._comboItem.ComboBox.Text, signalSheet.TimeAxis.WindowSpan);

          // The centre is saved before the span changes and restored after, so the zoom stays on
          // the same moment.
          System.DateTime center = signalSheet.TimeAxis.Center;
          signalSheet.TimeAxis.WindowSpan = timeSpan;
          signalSheet.TimeAxis.Center = center;

          // Send the focus back to the sheet after changing the window span
          ((ISheet)signalSheet).Control.Controls[2].Focus();

          // Runs the command's normal invoke path after the span has been applied.
          this.Invoke();
        }
      }
    }

    private void OnTimeComboKeyDown(object sneder, KeyEventArgs e)
    {
      if (!InUpdate)
      {
        // Only the Return key applies the typed text. The sheet is activated before its span
        // changes.
        if (e.KeyCode == System.Windows.Forms.Keys.Return)
        {
          ISignalSheet signalSheet = Manager.Workspace.ActiveSignalSheet;
          if (signalSheet != null)
          {
            System.TimeSpan timeSpan = Utilities.TextToTimeSpan(
                      this._comboItem.ComboBox.Text, signalSheet.TimeAxis.WindowSpan);

            ((ISheet)signalSheet).Activated();

            System.DateTime center = signalSheet.TimeAxis.Center;
            signalSheet.TimeAxis.WindowSpan = timeSpan;
            signalSheet.TimeAxis.Center = center;

            // Send the focus back to the sheet after changing the window span
            ((ISheet)signalSheet).Control.Controls[2].Focus();
          }
        }
      }
    }

    #endregion // Event Handlers

    //---- Internal Methods -----------------
    #region Internal Methods

    private void UpdateTimeSpan()
    {
    }

    #endregion

    //---- Command Interface ----------------
    #region Command Interface

    protected override void Execute(IWorkspace workspace)
    {
    }

    protected override void UpdateUI(IWorkspace workspace)
    {
      ISignalSheet sheet = workspace.ActiveSignalSheet;
      // With no loaded sheet, the combo is disabled and reset to the thirty-second text.
      if (sheet == null || sheet.IsLoaded == false)
      {
        this.Enabled = false;

        _comboItem.ComboBox.Text = Strings.Thirtyseconds;

        return;
      }

      // A sheet locked to the whole recording disables the combo and leaves its text as it was.
      if (sheet.LockToWholeRecording)
      {
        this.Enabled = false;
      }
      else
      {
        this.Enabled = true;

        string timeserivesValue =
          Utilities.TimeSpanToText(sheet.TimeAxis.WindowSpan);

        // The text is written only when it differs from the sheet's span, so matching values cause
        // no extra change events.
        if (_comboItem.ComboBox.Text != timeserivesValue)
          _comboItem.ComboBox.Text = timeserivesValue;
      }
    }

    #endregion 

    //---- Properties -----------------------
    #region Properties

    public override string Text
    {
      get { return _comboItem.ComboBox.Text; }
      set { _comboItem.ComboBox.Text = value; }
    }

    public override bool Visible
    {
      get { return _comboItem.Visible; }
      set { _comboItem.Visible = value; }
    }

    public override bool Enabled
    {
      get { return _comboItem.Enabled; }
      set { _comboItem.Enabled = value; }
    }

    public override bool Checked
    {
      // This command never shows as checked, and assignments to Checked are ignored.
      get { return false; }
      set { }
    }

    #endregion

    //---- Variables ------------------------
    #region Variables

    private ToolStripComboBox _comboItem;

    #endregion 
  }
}
