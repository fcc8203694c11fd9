/*
 * Reads and writes the second-generation device setup format by registering one handler per
 * recognised first entry of a line, with EMGReference and EXGReference sharing a single reference
 * handler. Lines whose first entry has no registered handler arrive at OnProcessUnhandledLine,
 * which sends lines starting with "BLE_Sensor" to Bluetooth SPP channel creation and every other
 * line to channel parsing. Before writing, FromTemplate changes the caller's template in place,
 * swapping a legacy EXG reference for the default one and setting or removing the SSI duration
 * property, and only then hands it to the base serialiser.
 */
using System;
using System.Linq;

using log4net;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class Version4SetupParser : CommonSetupParser
    {
        public Version4SetupParser()
        {
            // Keys are matched exactly against entries[0], unlike the "BLE_Sensor" test below,
            // which is a prefix match.
            AddLineProcessor("BatteryType", ProcessBatteryType);
            AddLineProcessor("CommonReference", ProcessCommonReference);
            AddLineProcessor("DemoOperationMode", ProcessDemoOperationMode);
            AddLineProcessor("StartTime", ProcessStartTime);
            AddLineProcessor("UserInterface", ProcessUserInterface);
            AddLineProcessor("TemplateID", ProcessTemplateID);
            AddLineProcessor("StudyType", ProcessStudyType);
            AddLineProcessor("RecordingID", ProcessRecordingID);
            AddLineProcessor("Language", ProcessLanguage);
            AddLineProcessor("Version", ProcessVersion);
            AddLineProcessor("FriendlyName", ProcessFriendlyName);
            AddLineProcessor("EMGReference", ProcessReference);
            AddLineProcessor("EXGReference", ProcessReference);
        }

        public override SetupParserVersion Version => SetupParserVersion.SecondGen;

        #region Public Methods

        public override string FromTemplate(RecordingTemplate template)
        {
            // Runs before base serialisation so the written setup string reflects the corrected
            // reference and SSI property, and the template object itself keeps those changes.
            DoUpdateOnTemplateProperties(template);

            return base.FromTemplate(template);
        }

        public override void OnProcessUnhandledLine(string[] entries, RecordingTemplate template)
        {
            // An empty line has no first entry to inspect, so nothing is added to the template.
            if (entries.Length == 0) return;

            var line = entries[0];

            if (line.StartsWith("BLE_Sensor"))
            {
                ProcessBleLine(entries, template);
            }
            else
            {
                ProcessChannelLine(entries, template);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private static void DoUpdateOnTemplateProperties(RecordingTemplate template)
        {
            // safe assumption at the moment : can't have >1 EXG. Also, this is only here
            // for older templates (before the adding of the standardTemplates).
            var exgRef = template.References.Find("EXGReference");
            if (exgRef != null && exgRef.Channels.Contains(ReferenceTemplate.SASExGReferenceChannelName)) // old, odd EXGReference setting. Change in template too
            {
                template.References.Remove(exgRef);
                template.References.Add(ReferenceTemplate.DefaultExGReference);
            }

            // With a custom duration, the enum's integer value is stored; otherwise the key is
            // removed so a value left from an earlier save is not written again.
            if (Settings.SsiDuration != SsiDurationHours.NoCustomDuration)
              template.Properties["SSIUseCustomDurationSeconds"] = (int)Settings.SsiDuration;
            else
                template.Properties.RemoveKey("SSIUseCustomDurationSeconds");
        }

        private static void ProcessBleLine(string[] entries, RecordingTemplate template)
        {
            // Reads the sensor type from entries[1], the Bluetooth ID from entries[3] and the PIN
            // from entries[4]; a line with fewer than five entries throws, is logged below, and
            // adds no SPP channel.
            try
            {
                // Only "Elratro3150" maps to a device ID; any other sensor type gets an empty ID but
                // is still added.
                string deviceId = entries[1].Equals("Elratro3150") ? "TelmeTec.Elratro3150BLEOximeter" : string.Empty;
                var sppTemplate = new SPPTemplate()
                {
                    BluetoothID = entries[3],
                    PinNumber = entries[4],
                    DeviceID = deviceId
                };
                template.SPPChannels.Add(sppTemplate);
            }
            catch (Exception ex)
            {
                _logger.Error("Error processing BLE channel line", ex);
            }
        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Shared by all instances and used only to log BLE line failures.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Version4SetupParser));

        #endregion Private Fields
    }
}
