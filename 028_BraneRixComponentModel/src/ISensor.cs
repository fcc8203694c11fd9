/*
 * Describes one sensor: naming and type strings, sampling rate limits, electrical and role flags
 * and external power, with cloning and XML export.
 */
namespace BraneRix.ComponentModel
{
    public interface ISensor
    {
        string Name { get; set; }
        string Label { get; set; }
        string Category { get; set; }
        string Description { get; set; }
        string MainType { get; set; }
        string SubType { get; set; }
        string Unit { get; set; }
        string Function { get; set; }

        double DefaultSamplingRate { get; set; }
        double MinimumSamplingRate { get; set; }
        double MaximumSamplingRate { get; set; }

        bool IsBipolar { get; set; }
        bool ImpedanceCheck { get; set; }

        /// <summary>
        /// The power value goes with ExternalPowerType, a SensorPowerSourceType such as None, AC,
        /// DC, ConstantCurrent or ConstantVoltage.
        /// </summary>
        double ExternalPowerValue { get; set; }
        SensorPowerSourceType ExternalPowerType { get; set; }

        bool IsDC { get; set; }
        bool IsAuxilary { get; set; }
        bool IsRespiratory { get; set; }
        bool IsGlobal { get; set; }

        ISensor Clone();
        string ToXML();
    }
}
