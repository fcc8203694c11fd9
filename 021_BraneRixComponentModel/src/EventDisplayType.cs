namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Numbered 0 to 3 explicitly.
    /// </summary>
    public enum EventDisplayType
    {
        Bar = 0,
        Box = 1,
        Note = 2,
        Label = 3,
        CapPulseWidth, NumberOfPulses // 008's legacy MarkerTemplate: pulse markers shown by pulse width or by pulse count
    }
}
