/*
 * Lists the chain of derived signals behind the editor's signal view and shows the one picked in
 * the list in a property grid. On load it starts at the viewed signal and follows each derived
 * signal's first source until it reaches a signal that is not derived.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Designers
{
  [DesignTimeVisible(false)]
  public partial class DerivedSignalFormattingControl : UserControl
  {
    #region Private Members and Initialization
    private SignalSheets.Core.DerivedSignalsFormattingEditor _editor;

    public DerivedSignalFormattingControl(SignalSheets.Core.DerivedSignalsFormattingEditor editor)
    {
      InitializeComponent();

      _editor = editor;
    }
    #endregion

    #region Overridden Methods

    private void DerivedSignalFormattingControl_Load(object sender, EventArgs e)
    {
      if (_editor != null && _editor.SignalView != null)
      {
        ProcessSignal(_editor.SignalView.Signal);
      }
    }

    private void ProcessSignal(ISignal signal)
    {
      if (signal is IDerivedSignal)
      {
        _derivedSignals.Items.Add(signal);
        ISourceSignal source = signal as ISourceSignal;
        // Only the first source is followed, and an empty source array ends the walk.
        if (source != null && source.Sources.Length > 0)
        {
          ProcessSignal(source.Sources[0]);
        }
      }
    }

    #endregion

    private void _derivedSignals_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Index -1 is skipped, so clearing the selection leaves the grid showing its last object.
      if (_derivedSignals.SelectedIndex >= 0)
      {
        _derivedSignalPropertyGrid.SelectedObject = _derivedSignals.SelectedItem;
      }
    }

  }
}
