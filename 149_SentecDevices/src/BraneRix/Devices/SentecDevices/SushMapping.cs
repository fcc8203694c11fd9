// Written from its callers: SenTec's labels and the template's signal numbers mapped to signal types.
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Maps SenTec labels and template signal numbers to signal types through the Signals table.
    /// </summary>
    public static class SushMapping
    {
        public class Signal
        {
            public int XmlSignalNumber; public string Label; public string Unit; public SignalType Type;
        }

        /// <summary>
        /// Each entry pairs a signal number and a label; GetRecordingTemplate makes one channel per
        /// entry, in this order.
        /// </summary>
        public static readonly Signal[] Signals =
        {
            new Signal { XmlSignalNumber = 1, Label = "PCO2", Unit = "mmHg", Type = SignalTypes.TcCO2 },
            new Signal { XmlSignalNumber = 2, Label = "SpO2", Unit = "%", Type = SignalTypes.Saturation_CO2 },
            new Signal { XmlSignalNumber = 3, Label = "PR", Unit = "bpm", Type = SignalTypes.Pulse_CO2 },
            new Signal { XmlSignalNumber = 4, Label = "HP", Unit = "mW", Type = SignalTypes.CO2_Power },
        };

        /// <summary>
        /// Returns null when no entry has this number.
        /// </summary>
        public static SignalType GetSpecificSignalTypeFromXmlSignalNumber(string deviceName, int xmlSignalNumber, string deviceTypeId)
        {
            return Signals.FirstOrDefault(s => s.XmlSignalNumber == xmlSignalNumber)?.Type;
        }

        /// <summary>
        /// The label match is case-sensitive, so "spo2" finds no entry and gives null.
        /// </summary>
        public static SignalType GetSpecificSignalTypeFromString(string deviceName, string label, string deviceTypeId)
        {
            return Signals.FirstOrDefault(s => s.Label == label)?.Type;
        }
    }
}
