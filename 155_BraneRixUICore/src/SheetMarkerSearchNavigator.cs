using System;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
  /// <summary>
  /// Similar to <see cref="RecordingMarkerSearchNavigator"/>, but takes a <see cref="ISignalSheet"/>
  /// in the constructor and organizes the markers based on the active period.
  /// </summary>
  public class SheetMarkerSearchNavigator : MarkerSearchNavigator
  {
    private ISignalSheet _sheet;

    /// <summary>
    /// Initializes a new instance of the <see cref="SheetMarkerSearchNavigator"/> class.
    /// </summary>
    /// <param name="sheet">The sheet.</param>
    public SheetMarkerSearchNavigator(ISignalSheet sheet)        
    {
      _sheet = sheet;
    }

    /// <summary>
    /// Jumps to first.
    /// </summary>
    public override void JumpToFirst()
    {
      // Each jump moves Current in the base class and then reselects it on the sheet.
      base.JumpToFirst();
      // Should force a Selfedit
      JumpToCurrent();
    }

    /// <summary>
    /// Jumps to last.
    /// </summary>
    public override void JumpToLast()
    {
      base.JumpToLast();
      // Should force a Selfedit
      JumpToCurrent();
    }

    /// <summary>
    /// Gets the current location.  Setting it has no effect.
    /// </summary>
    /// <value>The current location.</value>
    public override DateTime CurrentLocation
    {
      // Location follows the sheet's visible time axis, so the base class steps from what is on
      // screen, not from a stored value.
      get { return _sheet.TimeAxis.Low; }
      set { /* do nothing*/ }
    }        

    /// <summary>
    /// Jumps to the next marker.
    /// </summary>
    public override void JumpToNext()
    {
      base.JumpToNext();
      // Should force a Selfedit
      JumpToCurrent();
    }

    /// <summary>
    /// Jumps to the previous marker.
    /// </summary>
    public override void JumpToPrevious()
    {
      base.JumpToPrevious();
      JumpToCurrent();
    }

    /// <summary>
    /// Jumps to current position
    /// </summary>
    private void JumpToCurrent()
    {
      if (Current != null)
      {
        // Copy Current before clearing the selection so the same marker can be put back.
        Marker temp = Current;
        // Clearing first makes the next assignment a real change, so the sheet reacts even when
        // the marker was already selected.
        _sheet.SelectedMarker = null;
        _sheet.SelectedMarker = temp;
      }
    }

    /// <summary>
    /// Min date used to calculate collection of markers
    /// </summary>
    /// <value>The min date.</value>
    protected override DateTime MinDate
    {
      get 
      {
        // With no sheet, workspace or active period the marker range is left unbounded.
        if (_sheet != null && _sheet.Workspace != null && _sheet.Workspace.Periods.Active != null)
          return _sheet.Workspace.Periods.Active.From;
        return DateTime.MinValue;
      }
    }

    /// <summary>
    /// Max date used to calculate collection of markers
    /// </summary>
    /// <value>The max date.</value>
    protected override DateTime MaxDate
    {
      get 
      {
        if (_sheet != null && _sheet.Workspace != null && _sheet.Workspace.Periods.Active != null)
          return _sheet.Workspace.Periods.Active.To;
        return DateTime.MaxValue;
      }
    }
  }
}
