/*
 * Holds a sensor state over a time period that write-only setters rebuild.
 */
using Lorvitor.ComponentModel;
using System;
namespace BraneRix.UI.Core
{
public class ImpedancePeriod
{
    public SensorState SensorState { get; set; }
    public Lorvitor.ComponentModel.Period TimePeriod { get; set; }
    public DateTime StopTime 
    {
        // TimePeriod must already exist here. StartTime creates it when null, so set StartTime
        // first.
        set => TimePeriod = new Lorvitor.ComponentModel.Period(TimePeriod.From,value);
    }
    public DateTime StartTime 
    {
        set => TimePeriod = TimePeriod == null ? new Lorvitor.ComponentModel.Period(value,value):new Lorvitor.ComponentModel.Period(value,TimePeriod.To);
    }
}
}
