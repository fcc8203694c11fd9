namespace Lorvitor.ComponentModel;

/// <summary>
/// Container for data to be displayed directly usable in our event lines - such as Position and AutoSCOreLine 
/// </summary>
/// <param name="Period">Period at where the value was detected</param>
/// <param name="Value">Value of the line at that period</param>
/// <param name="NextValue">[OPTIONAL] next value. Can be used to draw steps</param>
public record EventLineData(Period Period, float Value, float? NextValue = null);
