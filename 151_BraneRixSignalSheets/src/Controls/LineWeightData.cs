namespace BraneRix.SignalSheets.Controls
{
  /// <summary>
  /// Wrapped data for Syncline Weight ComboBox.
  /// </summary>
  class LineWeightData
  {
    /// <summary>
    /// Bound by name through DisplayMember and ValueMember, so renaming breaks the binding.
    /// </summary>
    public LineWeight LineWeight { get; set; }

    public string Name { get; set; }
  }
}
