using System;
using Lorvitor.ComponentModel;
using log4net;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// This setup.ini parser can handle the 3.x format, including the moved SPP channels, the reference configurations and the battery type
    /// </summary>
    public class Version3SetupParser : CommonSetupParser
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Version3SetupParser));

        public Version3SetupParser()
        {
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

        public override SetupParserVersion Version
        {
            get { return SetupParserVersion.FirstGen; }
        }

        public override void OnProcessUnhandledLine(string[] entries, RecordingTemplate template)
        {
            if (entries.Length == 0)
                return;
            // Lines whose key starts with SPP are device definitions. Everything else is treated
            // as a channel.
            if (entries[0].StartsWith("SPP"))
            {
                ProcessSPPLine(entries, template);
                return;
            }
            ProcessChannelLine(entries, template);
        }

        /// <summary>
        /// Processes an SPP line, e.g.
        /// SPP0=I3150;Byte;Enclosed;Slow;Start @ RC:1;A4:10;05-0036-EE4E803E
        /// entries[0] is the name, entries[1] the device id, entries[2] the bluetooth id,
        /// entries[3] the pin number, entries[4] the time stamping and entries[5] the start command.
        /// </summary>
        /// <param name="entries"></param>
        /// <param name="template"></param>
        private static void ProcessSPPLine(string[] entries, RecordingTemplate template)
        {
            // At least six fields are required, so a shorter SPP line is skipped without logging
            // anything.
            if (entries.Length > 5)
            {
                try
                {
                    SPPTemplate.TimeStamping timestamp;
                    // An unknown time-stamping value falls back to the enum default instead of
                    // rejecting the line.
                    if (!Enum.TryParse(entries[4], out timestamp))
                        timestamp = default(SPPTemplate.TimeStamping);
                    var t = new SPPTemplate
                    {
                        Name = entries[0],
                        DeviceID = entries[1],
                        BluetoothID = entries[2],
                        PinNumber = entries[3],
                        TimeStamp = timestamp
                    };
                    // The single start command is taken from entries[5] with index 0.
                    t.StartCommands.Add(new StartCommand(entries[5], 0));
                    template.SPPChannels.Add(t);
                }
                catch (Exception ex)
                {
                    _logger.Error("Error processing SPP line", ex);
                }
            }

        }
    }

}
