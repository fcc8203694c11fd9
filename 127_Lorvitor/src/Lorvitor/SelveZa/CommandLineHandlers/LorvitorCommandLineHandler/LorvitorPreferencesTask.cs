/*
 * Implements the /preferences command, which prints application settings and catalog entries as
 * key=value lines. Execute loads the user settings to find the data location, then lists reports,
 * analysis protocols, recording types, EXG channels, oximeter ids and EtCO2 ids, and also plugins
 * when /printplugins was given. Channels are parsed from an XML string in the application
 * settings, with a built-in default list when that string is empty. The command fails only when
 * the context has no application.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;
using System.Collections.Generic;
using System.Xml;
using System.Threading.Tasks;
using System.Windows.Forms;
using Constants = Lorvitor.ComponentModel.Constants;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    class LorvitorPreferencesTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get { return "Preferences"; }
        }

        public override string Description
        {
            get { return "Prints preferences"; }
        }

        public override string[] Usages
        {
            get { return new string[] { "/preferences" }; }
        }

        public override string OptionalArguments
        {
            get { return "/printplugins"; }
        }

        public override string[] UsageExamples
        {
            get { return new string[] { "/preferences", "/preferences /printplugins" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Application == null)
            {
                return Task.FromResult(false);
            }

            // Settings are loaded for the current user name, and PathInfo.RecordingPath is passed
            // as the fallback value when DataLocation is read.
            var settings = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);
            settings.Name = "ApplicationSettings";
            var recordingPath = settings.GetStringValue("DataLocation", PathInfo.RecordingPath);

            context.WriteToConsole($"ApplicationName={ApplicationConstants.ApplicationInfo.ApplicationNameWithExtension}");
            // ProductVersion is parsed into System.Version, whose constructor throws unless the
            // text is in numeric dotted form.
            context.WriteToConsole($"ApplicationVersion={new System.Version(Application.ProductVersion)}");
            context.WriteToConsole($"RecordingPath={recordingPath}");
            context.WriteToConsole($"UserSettingsPath={PathInfo.UserSettingsPath}");
            context.WriteToConsole($"AllUsersSettingsPath={PathInfo.AllUsersSettingsPath}");
           
            var reports = context.Application.ReportManager.Reports;
            foreach (var report in reports)
            {
                context.WriteToConsole($"Report={report.Name}");
            }

            var analyses = context.Application.AnalysisProtocolManager.Protocols.List();
            foreach (var analysis in analyses)
            {
                context.WriteToConsole($"Analysis={analysis.Name}");
            }

            var recordingTypes = context.Application.RecordingTypeManager.GetRecordingTypes();
            foreach (var type in recordingTypes)
            {
                // Recording type lines hold the name and the type separated by a semicolon;
                // channel and plugin lines below follow the same semicolon style.
                context.WriteToConsole($"RecordingType={type.Name};{type.Type.ToString()}");
            }

            var channels = LoadChannels(context.Application.Settings.GetStringValue("EXGChannels", string.Empty));
            foreach (var channel in channels)
            {
                context.WriteToConsole($"Channel={channel.Label};{channel.SignalType};{channel.Unit}");
            }

            var oximeterIds = LoadOximeterIDs(context);
            foreach (var id in oximeterIds)
            {
                context.WriteToConsole($"Oximeter={id}");
            }

            var etCO2Ids = LoadEtCO2IDs(context);
            foreach (var id in etCO2Ids)
            {
                context.WriteToConsole($"EtCO2={id}");
            }

            if (context.Settings.PrintPlugins)
            {
                foreach (var plugin in context.Application.Plugins.Items)
                {
                    context.WriteToConsole($"Plugin={plugin.ID};{plugin.Version}");
                }
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Both id lists are semicolon-separated settings strings with empty entries dropped, so
        /// "A;;B;" yields two ids and an empty setting yields none; LoadOximeterIDs works the same
        /// way.
        /// </summary>
        private string[] LoadEtCO2IDs(ILorvitorCommandContext context)
        {
            return context.Application.Settings.GetStringValue("LorvitorEtCO2IDs", string.Empty).Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        private string[] LoadOximeterIDs(ILorvitorCommandContext context)
        {
            return context.Application.Settings.GetStringValue("LorvitorOximeterIDs", string.Empty).Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Parses the stored XML and turns each child of the root element into a channel, skipping
        /// null results from FromXml. Any exception, including malformed XML, is swallowed and
        /// leaves whatever channels were parsed before the failure. Defaults are used only for a
        /// null or empty string, so valid XML with no channels returns an empty array.
        /// </summary>
        private EXGChannel[] LoadChannels(string exgChannels)
        {
            List<EXGChannel> channels = new List<EXGChannel>();
            if (string.IsNullOrEmpty(exgChannels))
            {
                CreateDefaultChannels(channels);
            }
            else
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(exgChannels);

                    foreach (var node in doc.DocumentElement.ChildNodes)
                    {
                        EXGChannel channel = EXGChannel.FromXml(node as XmlNode);
                        if (channel != null)
                        {
                            // The match ignores case under the current culture, so any casing of
                            // the thermocouple signal type clears HPFilter.
                            if (string.Compare(channel.SignalType, Lorvitor.ComponentModel.SignalTypes.Thermocouple.ToString(), System.StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                //To prevent legacy EXGChannles.xml wrongly flagged by HPFilter=True
                                //We don't want to see this flag with Thermocouple
                                channel.HPFilter = false;
                            }
                            channels.Add(channel);
                        }
                    }
                }
                catch { }
            }

            return channels.ToArray();
        }

        /// <summary>
        /// Fills the list with eleven default channels, where only the thermocouple passes false as
        /// the last constructor argument. Labels come from localized strings, so AddIfNew drops any
        /// default whose label equals an earlier one.
        /// </summary>
        private void CreateDefaultChannels(List<EXGChannel> channels)
        {
            // These are legacy user-visible default names
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_EEG, "EEG", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_C3, "EEG-C3", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_C4, "EEG-C4", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_ECG, "ECG", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_EMG, "EMG", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_Submental, "EMG.Submental-Chin", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegRight, "EMG.Tibialis-Leg.Right", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegLeft, "EMG.Tibialis-Leg.Left", "V", true));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegBoth, "EMG.Tibialis-Leg", "V", true));
            AddIfNew(channels,
                     new EXGChannel(Strings.SignalLabel_Thermocouple, Lorvitor.ComponentModel.SignalTypes.Thermocouple.ToString(), "V", false));
            AddIfNew(channels, new EXGChannel(Strings.SignalLabel_Cheek, "EMG.Masseter", "V", true));
        }

        /// <summary>
        /// Ignores null and keeps the first channel for each label, using exact case-sensitive
        /// string equality.
        /// </summary>
        private void AddIfNew(List<EXGChannel> channels, EXGChannel eXGChannel)
        {
            if (eXGChannel == null)
            {
                return;
            }

            if (!channels.Exists(
                delegate(EXGChannel channel)
                {
                    return eXGChannel.Label == channel.Label;
                }))
            {
                channels.Add(eXGChannel);
            }
        }
    }
}
