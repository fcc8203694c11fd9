/*
 * Holds the device settings reported in command responses, keyed by identifiers such as "#MOP",
 * and turns numeric mode and mask codes into names. SerialDecoder feeds it through SetParameter.
 * The decoder then reads Initialized and ValueUpdated to decide when to write a settings marker,
 * and uses the therapy checks to decide which pressure channels to fill.
 */
using System.Collections.Generic;
using log4net;

namespace BraneRix.Devices.ResMedDevices.S10
{
    public class ResmedS1Settings
    {
        private Dictionary<string, string> _parameters = new Dictionary<string, string>();

        public Dictionary<string, string> Parameters => _parameters;

        public bool ValueUpdated { get; set; }
        private readonly List<string> _autoSetTherapies = new List<string>{"AUTOSET", "HER_AUTO"};
        private readonly List<string> _autoPressureTherapies = new List<string>{"AUTOSET", "APAP", "HER_AUTO", "VAUTO", "ASV_AUTO"};

        private static ILog _logger = LogManager.GetLogger(typeof(ResmedS1Settings));

        private static Dictionary<int, string> _operatingModeMapping = new Dictionary<int, string>
        {
            { 0, "CPAP" }, { 1, "AUTOSET" }, { 2, "APAP" }, { 3, "SPONT" },{ 4, "SPONT_TIMED" },
            { 5, "TIMED" }, { 6, "VAUTO" }, { 7, "ASV" }, { 8, "ASV_AUTO" }, { 9, "IVAPS" }, { 10, "PAC" }, { 11, "HER_AUTO" }
        };

        private static Dictionary<int, string> _runningModeMapping = new Dictionary<int, string>
        {
            { 0, "STANDBY" }, { 1, "NORMAL" }, { 3, "POWERSAVE" }
        };

        private static Dictionary<int, string> _maskTypeMapping = new Dictionary<int, string>
        {
            { 0, "PILLOWS" }, { 1, "FULL_FACE" }, { 2, "NASAL" }, { 3, "PAEDIATRIC" }
        };

        /// <summary>
        /// The keys are the identifiers the device is queried for, and also the set that
        /// SerialDecoder routes to SetParameter. The values are the labels used as marker property
        /// names. Initialized compares the parameter count with this dictionary's count.
        /// </summary>
        public static Dictionary<string, string> SettingsCommands = new Dictionary<string, string>
        {
            {"#FGT","Flow generator type"},
            {"#PCD","Product code"},
            {"#PNA","Product name"},
            {"#SID","Software id"},
            {"#SRN","Serial number"},
            {"#MOP","Operating mode"},
            {"#ROP","Running mode"},
        };

        public void SetParameter(string identifier, string value)
        {
            if (identifier.Equals("#MOP"))
            {
                value = GetStringValue(value, _operatingModeMapping);
            }
            if (identifier.Equals("#ROP"))
            {
                value = GetStringValue(value, _runningModeMapping);
            }
            if (identifier.Equals("#MSK"))
            {
                value = GetStringValue(value, _maskTypeMapping);
            }
            // A change is flagged only once all settings have arrived, so the first round of
            // values never sets ValueUpdated. The decoder clears the flag after writing the
            // settings marker.
            if (Initialized && _parameters.ContainsKey(identifier) && _parameters[identifier] != value)
            {
                ValueUpdated = true;
            }
            _parameters[identifier] = value;
        }

        /// <summary>
        /// Becomes true once the number of distinct stored identifiers equals the number of
        /// SettingsCommands keys, which is seven.
        /// </summary>
        public bool Initialized => _parameters.Count == SettingsCommands.Count;

        /// <summary>
        /// These checks compare the mapped #MOP name, so they stay false until the operating mode
        /// has been stored.
        /// </summary>
        public bool IsAutoSetTherapy()
        {
            return Parameters.ContainsKey("#MOP") && _autoSetTherapies.Contains(Parameters["#MOP"]);
        }
        public bool IsAutoPressure()
        {
            return Parameters.ContainsKey("#MOP") && _autoPressureTherapies.Contains(Parameters["#MOP"]);
        }

        public bool IsCPAPTherapy()
        {
            return Parameters.ContainsKey("#MOP") && Parameters["#MOP"].Equals("CPAP");
        }

        /// <summary>
        /// Parses the value as hex and swaps in the mapped name; for example, "B" is 11 and becomes
        /// "HER_AUTO" for #MOP. A code missing from the map, such as running mode 2, is stored
        /// unchanged. Text that fails to parse is logged and also stored unchanged.
        /// </summary>
        private string GetStringValue(string value, Dictionary<int, string> dictionary)
        {
            var retVal = value;
            try
            {
                int intValue = System.Convert.ToInt32(value, 16);
                if (dictionary.ContainsKey(intValue))
                {
                    retVal = dictionary[intValue];
                }
            }
            catch (System.Exception e)
            {

                _logger.Error("Could not get a string value for resmed setting : "+value, e);
            }

            return retVal;
        }
    }
}
