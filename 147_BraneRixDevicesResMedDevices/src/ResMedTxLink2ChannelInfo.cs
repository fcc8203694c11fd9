/*
 * Maps adapter signal names to display labels and signal types, and pairs them with the unit and
 * physical range supplied by the caller. Each result is cached in a static dictionary shared by
 * every caller in the process. GetChannelInfo returns the cached entry for a name it has seen
 * before, so the unit and range from the first call for that name win until ClearChannels empties
 * the cache. Unknown names are logged, return null and are not cached, so each later request for
 * them is logged again.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Collections.Generic;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLink2ChannelInfo
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ResMedTxLink2ChannelInfo));

        /// <summary>
        /// Keyed by the exact signal name using the default case-sensitive comparer. It holds only
        /// names the switch recognises.
        /// </summary>
        private static readonly Dictionary<string, ResMedTxLink2ChannelInfo> KnownInfos =
            new Dictionary<string, ResMedTxLink2ChannelInfo>();

        public string Label { get; private set; }
        public SignalType Type { get; private set; }
        public string Unit { get; private set; }
        public double PhysicalMaximum { get; private set; }
        public double PhysicalMinimum { get; private set; }

        public static ResMedTxLink2ChannelInfo GetChannelInfo(string name, string unit, double physicalMaximum,
            double physicalMinimum)
        {
            // Example: a first call for "Leak" with max 120 and min 0 stores that range. A later
            // call for "Leak" with max 2 still returns 120 and 0.
            if (KnownInfos.ContainsKey(name))
            {
                return KnownInfos[name];
            }

            ResMedTxLink2ChannelInfo channelInfo = null;
            // Eleven names are recognised, matched case-sensitively, and each maps to its own
            // signal type. All but ExpiratoryPressure and InspiratoryPressure get the suffixed
            // label from CreateLabel.
            switch (name)
            {
                case "CpapSetPressure":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Set_Pressure),
                        Type = SignalTypes.FG_SetPressure2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                // The EPAP and IPAP labels are used as they are, without the suffix.
                case "ExpiratoryPressure":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = Strings.EPAP,
                        Type = SignalTypes.FG_ExpirationPressure2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "InspiratoryPressure":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = Strings.IPAP,
                        Type = SignalTypes.FG_InspirationPressure2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "Leak":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Filtered_Leak),
                        Type = SignalTypes.FG_FilteredLeak2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "MaskPressure":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_MaskPressure),
                        Type = SignalTypes.FG_MaskPressure2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "PatientFlow":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Flow),
                        Type = SignalTypes.FG_PatientFlow2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "RespiratoryRate":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Resp_Rate),
                        Type = SignalTypes.FG_RespiratoryRate2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "MinuteVentilation":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Minute_Ventilation),
                        Type = SignalTypes.FG_MinuteVentilation2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "RawLeak":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Leak),
                        Type = SignalTypes.FG_RawLeak2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "TargetMinuteVentilation":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_TargetVentilation),
                        Type = SignalTypes.FG_TargetMinuteVentilation2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;
                case "TidalVolume":
                    channelInfo = new ResMedTxLink2ChannelInfo
                    {
                        Label = CreateLabel(Strings.Label_Tidal_Volume),
                        Type = SignalTypes.FG_TidalVolume2,
                        Unit = unit,
                        PhysicalMaximum = physicalMaximum,
                        PhysicalMinimum = physicalMinimum
                    };
                    break;

                // Null goes back to the caller. The template conversion then returns null and no
                // channel is created for the signal.
                default:
                    Logger.Debug("Unknown channel name " + name);
                    break;
            }

            if (channelInfo != null)
            {
                // Add cannot meet a duplicate here, because the ContainsKey check above has
                // already returned for cached names.
                KnownInfos.Add(name, channelInfo);   
            }
            return channelInfo;
        }

        /// <summary>
        /// Empties the shared cache, so the next request for each name rebuilds its entry from the
        /// new unit and range.
        /// </summary>
        public static void ClearChannels()
        {
            KnownInfos.Clear();
        }

        /// <summary>
        /// Appends " (PAP)" to a resource label; for example, a label X becomes "X (PAP)".
        /// </summary>
        private static string CreateLabel(string label)
        {
            return label + " (PAP)"; 
        }
    }
}
