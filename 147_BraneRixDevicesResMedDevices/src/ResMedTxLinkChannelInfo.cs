/*
 * Maps the channel names that a TxLink flow generator reports to display metadata: label, signal
 * type, unit and physical maximum. Each result is cached in a static dictionary keyed by the name
 * exactly as passed. GetChannelInfo checks that cache before building anything, so for a given
 * name the leak unit flag only matters on the first lookup after ClearChannels. Name matching
 * ignores case through ToLower, but the cache key does not, so "PatientFlow" and "patientflow" are
 * cached as separate entries. Unknown names yield null and are never cached.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using log4net;
using System.Collections.Generic;

namespace BraneRix.Devices.ResMedDevices
{
    internal class ResMedTxLinkChannelInfo
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ResMedTxLinkChannelInfo));
        /// <summary>
        /// Shared by every caller for the life of the process until ClearChannels runs; the default
        /// string comparer makes keys case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, ResMedTxLinkChannelInfo> KnownInfos = new Dictionary<string, ResMedTxLinkChannelInfo>();

        public string Label { get; private set; }
        public SignalType Type { get; private set; }
        public string Unit { get; private set; }
        public double PhysicalMaximum { get; private set; }
        public bool DisplayLeakInLitersPerMinute { get; private set; }

        /// <summary>
        /// Returns the cached instance when one exists, otherwise builds one from the lower-cased
        /// name, caches it and returns it, or returns null for an unrecognised name.
        /// </summary>
        public static ResMedTxLinkChannelInfo GetChannelInfo(string name, bool displayLeakInLitersPerMinute)
        {
            // A cache hit ignores displayLeakInLitersPerMinute: a leak channel first built with
            // true keeps "L/m" even if later asked with false.
            if (KnownInfos.ContainsKey(name)) return KnownInfos[name];

            ResMedTxLinkChannelInfo info = null;
            Logger.DebugFormat("CPAP channel type {0}", name);
            // ToLower uses the current culture, so the lowered name must still match these ASCII
            // case labels.
            switch (name.ToLower())
            {
                case "patientflow":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Flow), PhysicalMaximum = 200, Unit = "L/m", Type = SignalTypes.FG_PatientFlow };
                    break;
                case "maskpressure":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Pressure), PhysicalMaximum = 100, Unit = "cmH2O", Type = SignalTypes.FG_MaskPressure };
                    break;
                case "instantleak":
                    // The flag switches the unit and scales the maximum tenfold: true gives "L/m"
                    // with maximum 1000, false gives "L/s" with maximum 100; the flag is also
                    // stored on the info for later readers.
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Leak), PhysicalMaximum = displayLeakInLitersPerMinute ? 1000 : 100, Unit = displayLeakInLitersPerMinute ? "L/m" : "L/s", Type = SignalTypes.FG_InstantLeak, DisplayLeakInLitersPerMinute = displayLeakInLitersPerMinute };
                    break;
                case "filteredleak":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Filtered_Leak), PhysicalMaximum = displayLeakInLitersPerMinute ? 1000 : 100, Unit = displayLeakInLitersPerMinute ? "L/m" : "L/s", Type = SignalTypes.FG_FilteredLeak, DisplayLeakInLitersPerMinute = displayLeakInLitersPerMinute };
                    break;
                case "tidalvolume":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Tidal_Volume), PhysicalMaximum = 100, Unit = "L", Type = SignalTypes.FG_TidalVolume };
                    break;
                case "autopressure":
                    // Uses the incoming name as the label, unlocalised and without the " (PAP)"
                    // suffix that CreateLabel adds.
                    info = new ResMedTxLinkChannelInfo { Label = name, PhysicalMaximum = 100, Unit = "cmH2O", Type = SignalTypes.FG_AutoPressure };
                    break;
                case "respiratoryrate":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Resp_Rate), PhysicalMaximum = 200, Unit = "rpm", Type = SignalTypes.FG_RespiratoryRate };
                    break;
                case "minuteventilation":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Minute_Ventilation), PhysicalMaximum = 100, Unit = "L/m", Type = SignalTypes.FG_MinuteVentilation };
                    break;
                case "cpapsetpressure":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Set_Pressure), PhysicalMaximum = 100, Unit = "cmH2O", Type = SignalTypes.FG_SetPressure };
                    break;
                case "tgtinspirationpressure":
                    // Fixed, unlocalised labels with no " (PAP)" suffix, unlike most channels.
                    info = new ResMedTxLinkChannelInfo { Label = "IPAP", PhysicalMaximum = 100, Unit = "cmH2O", Type = SignalTypes.FG_InspirationPressure };
                    break;
                case "tgtexpirationpressure":
                    info = new ResMedTxLinkChannelInfo { Label = "EPAP", PhysicalMaximum = 100, Unit = "cmH2O", Type = SignalTypes.FG_ExpirationPressure };
                    break;
                case "achievedalveolarventilation":
                    // Like autopressure, the raw channel name becomes the label.
                    info = new ResMedTxLinkChannelInfo { Label = name, PhysicalMaximum = 100, Unit = "L/m", Type = SignalTypes.FG_AlveolarVentilation };
                    break;
                case "fio2":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_FiO2), PhysicalMaximum = 1000, Unit = "%", Type = SignalTypes.FG_FiO2 };
                    break;
                case "spo2":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_SpO2), PhysicalMaximum = 1000, Unit = "%", Type = SignalTypes.FG_SpO2 };
                    break;
                case "pulserate":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_Pulse), PhysicalMaximum = 1000, Unit = "bpm", Type = SignalTypes.FG_PulseRate };
                    break;
                case "targetventilation":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_TargetVentilation), PhysicalMaximum = 100, Unit = "L/m", Type = SignalTypes.FG_TargetVentilation };
                    break;
                case "triggercycle":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_TriggerCycle), PhysicalMaximum = 100, Unit = "", Type = SignalTypes.FG_TriggerCycle };
                    break;
                case "inspiratorytime":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_InspiratoryTime), PhysicalMaximum = 100, Unit = "s", Type = SignalTypes.FG_InspiratoryTime };
                    break;
                case "expiratorytime":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_ExpiratoryTime), PhysicalMaximum = 100, Unit = "s", Type = SignalTypes.FG_ExpiratoryTime };
                    break;
                case "iepercent":
                    info = new ResMedTxLinkChannelInfo { Label = CreateLabel(Strings.Label_IEPercent), PhysicalMaximum = 400, Unit = "%", Type = SignalTypes.FG_IEPercent };
                    break;
                // info stays null here, so the name is logged but not cached, and every later call
                // logs it again.
                default:
                    Logger.DebugFormat("Unknown channel type {0}", name);
                    break;
            }
            // Only recognised channels are stored; the ContainsKey check above keeps Add from
            // meeting a duplicate key.
            if (info != null) KnownInfos.Add(name, info);
            return info;
        }

        /// <summary>
        /// After clearing, the next GetChannelInfo for any name rebuilds its info, picking up the
        /// leak unit flag passed at that time.
        /// </summary>
        public static void ClearChannels()
        {
            KnownInfos.Clear();
        }
        /// <summary>
        /// Appends " (PAP)" to a localised label, so a label string "X" becomes "X (PAP)".
        /// </summary>
        private static string CreateLabel(string label)
        {
            return label + " (PAP)";
        }
    }
}
