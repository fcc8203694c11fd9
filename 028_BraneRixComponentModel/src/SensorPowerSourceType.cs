namespace BraneRix.ComponentModel
{
    /// <summary>Functions that are external to the AdÃ¾ system.</summary>
    public enum SensorPowerSourceType
    {
        /// <summary>Nothing is connected to the signal, or is combustion only dependant.</summary>
        None = 0,
        /// <summary>AC is applied on the signal for sensor combustion.</summary>
        AC = 1,
        /// <summary>DC is applied on the signal for sensor combustion.</summary>
        DC = 2,
        ConstantCurrent, ConstantVoltage
    }
}
