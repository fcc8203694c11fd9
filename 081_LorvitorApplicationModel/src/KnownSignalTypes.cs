/*
 * Static catalogue of signal type lists, each naming the alternative types that can stand for one
 * kind of signal, plus a shared cross-reference table. Every list property is expression-bodied,
 * so each read builds a new array and reruns any SignalType.Parse calls in it; a caller may alter
 * the array it gets without affecting other callers. The internal lists are read by KnownSignals
 * in this assembly as fallbacks after its group lookup.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public static class KnownSignalTypes
    {
        public static SignalType[] HeartRate => new[] { SignalTypes.HeartRate, SignalTypes.HeartRate2 };
        
        public static SignalType[] Abdomen => new[] { SignalTypes.AbdomenBeltAC };

        public static SignalType[] Thorax => new[] { SignalTypes.ThoraxBeltAC };
 
        internal static SignalType[] CPAPPressure => new[] { SignalTypes.MaskPressure, SignalTypes.FlowGeneratorPressure };
 
        internal static SignalType[] PTT => new[] { SignalTypes.PTT };

        public static SignalType[] CPAP => new[] { SignalType.Parse("Resp.Pressure", "Mask"), SignalType.Parse("Resp.Pressure", "FlowGenerator") };

        internal static SignalType[] RIPPhase => new[] { SignalType.Parse("Resp.Phase", "RIP"), SignalType.Parse("Resp.Phase", "Inductive") };

        internal static SignalType[] CO2 => new[] { SignalTypes.EtCO2, SignalTypes.TcCO2 };

        public static SignalType[] Position => new[] { SignalType.Parse("Pos.Angle", "Gravity"), SignalType.Parse("Activity", "Gravity"), SignalType.Parse("Activity"), SignalType.Parse("Position") };

        public static SignalType[] RIPFlow => new[] { SignalType.Parse("Resp.Flow", "RIP"), SignalType.Parse("Resp.Flow", "Inductive") };

        public static SignalType[] RIP => new[] { SignalType.Parse("Resp.Movement", "Inductive.Abdomen"), SignalType.Parse("Resp.Movement", "Inductive.Thorax"), SignalType.Parse("Abdomen"), SignalType.Parse("Thorax") };

        public static SignalType[] SpO2 => new[] { SignalType.Parse("SpO2.Averaged", "Probe"), SignalType.Parse("SpO2.Average-Probe"), SignalType.Parse("SpO2"), SignalType.Parse("SaO2") };

        internal static SignalType[] Pulse => new[] { SignalType.Parse("Pulse.Averaged", "Probe"), SignalType.Parse("Pulse.Average-Probe"), SignalType.Parse("Pulse") };

        /// <summary>
        /// Airflow holds every entry of CannulaFlow and of RIPFlow, with the two RIP-based flow
        /// types placed between the cannula types and plain Flow.
        /// </summary>
        internal static SignalType[] Airflow => new SignalType[]
        {
            SignalType.Parse("Resp.Flow", "Cannula.Nasal"), 
            SignalType.Parse("Resp.Flow", "Cannula.NasalOral"), 
            SignalType.Parse("Resp.Flow", "RIP"), 
            SignalType.Parse("Resp.Flow", "Inductive"), 
            SignalType.Parse("Flow")
        };

        public static SignalType[] CannulaFlow => new SignalType[]
        {
            SignalType.Parse("Resp.Flow", "Cannula.Nasal"), 
            SignalType.Parse("Resp.Flow", "Cannula.NasalOral"), 
            SignalType.Parse("Flow")
        };

        /// <summary>
        /// This is a field, not a property: one dictionary created once and shared by every caller,
        /// so additions or removals made anywhere are seen everywhere. It maps the key EOG to a
        /// list holding EEG.
        /// </summary>
        public static IDictionary<string, IList<string>> CrossReferences = new Dictionary<string, IList<string>>()
        {
            { "EOG", new List<string>{ "EEG" } }
        };

        /// <summary>
        /// Keeps type and group names as constants; several of the same strings are spelled out as
        /// literals in the Parse calls above, so renaming one means updating the other.
        /// </summary>
        private static class Schema
        {
            internal const string SpO2GroupName = "SpO2";
            internal const string PulseGroupName = "Pulse";
            
            internal const string SpO2AverageProbeType = "SpO2.Average-Probe";
            internal const string SpO2Type = "SpO2";
            internal const string SaO2Type = "SaO2";
            
            internal const string PulseAverageProbeType = "Pulse.Average-Probe";
            internal const string PulseType = "Pulse";
            
            internal const string FlowType = "Flow";
            internal const string AbdomenType = "Abdomen";
            internal const string ThoraxType = "Thorax";
            internal const string ActivityType = "Activity";
            internal const string PositionType = "Position";
        }
    }
}
