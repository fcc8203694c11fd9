/*
 * Reads and writes the same setup.ini format as Version1SetupParser, adding one BatteryType option
 * line. ProcessBatteryType stores the number as a battery name string. GetOptions appends it back
 * after the base options as the integer of a battery type enum.
 */
using System.Text;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Setup.ini file parser that adds the battery type to the version 1 format
    /// </summary>
    internal class Version2SetupParser : Version1SetupParser
    {
        public Version2SetupParser()
            : base()
        {

            // Registered after the base constructor's handlers, so all version-1 keys stay
            // handled.
            AddLineProcessor("BatteryType", ProcessBatteryType);
        }

        public override SetupParserVersion Version
        {
            get
            {
                return SetupParserVersion.NewLegacy;
            }
        }

        private void ProcessBatteryType(string[] entries, RecordingTemplate template)
        {
            // With no value field, -1 remains and nothing is stored; a non-numeric value makes
            // TryParse store 0, which GetBatteryTypeString turns into Alkaline, as it does any
            // number other than 1 or 2.
            int battType = -1;
            if (entries.Length > 1)
            {
                int.TryParse(entries[1], out battType);
            }
            if (battType >= 0)
            {
                template.Properties["BatteryType"] = SignalUtilities.GetBatteryTypeString(battType);
            }
        }

        protected override string GetOptions(RecordingTemplate template)
        {
            string baseOptions = base.GetOptions(template);
            if (!template.Properties.ValueExists("BatteryType")) 
            {
                return baseOptions;
            }
            // Any string other than Lithium or NiMH, ignoring case, is written as Alkaline.
            string batt = ((string)template.Properties["BatteryType"]).ToLower();
            LorvitorDeviceConstants.BatteryType battType = LorvitorDeviceConstants.BatteryType.Alkaline;
            if (string.Equals(batt, "Lithium", System.StringComparison.CurrentCultureIgnoreCase))
            {
                battType = LorvitorDeviceConstants.BatteryType.Lithium;
            }
            else if (string.Equals(batt, "NiMH",System.StringComparison.CurrentCultureIgnoreCase))
            {
                battType = LorvitorDeviceConstants.BatteryType.NiMh;
            }
            StringBuilder options = new StringBuilder();
            options.Append(baseOptions);
            options.Append("BatteryType=");
            options.AppendLine(((int)battType).ToString());
            return options.ToString();
        }

    }

}
