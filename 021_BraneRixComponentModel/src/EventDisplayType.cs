/*
 * Display styles for events; CapPulseWidth and NumberOfPulses implicitly take the values 4 and 5.
 */
namespace BraneRix.ComponentModel
{
    public enum EventDisplayType
    {
        Bar = 0,
        Box = 1,
        Note = 2,
        Label = 3,
        CapPulseWidth, NumberOfPulses
    }
}
