/*
 * Prints the application's preferences as key=value lines: report names, analysis protocol names,
 * EXG channels, oximeter IDs and EtCO2 IDs, in that order. Channels come from an XML setting or,
 * when it is empty, from a built-in default list. The ID lists come from semicolon-separated
 * settings.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using System.Xml;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
	internal class LorvitorPreferencesTask : LorvitorCommandLineTask
	{
		public override string Name
		{
			get { return "Preferences"; }
		}

		protected override bool Execute(LorvitorCommandContext context)
		{
			// Without an application nothing can be read, so the task fails before printing.
			if (context.Application == null)
			{
				return false;
			}

			foreach (var report in context.Application.ReportManager.AllReports)
			{
				context.WriteToConsole(string.Format("Report={0}", report.Name));
			}

			foreach (var protocol in context.Application.AnalysisProtocolManager.Protocols.List())
			{
				context.WriteToConsole(string.Format("Analysis={0}", protocol.Info.Name));
			}

			var channels = this.LoadChannels(context.Application.Settings.GetStringValue("EXGChannels", string.Empty));
			foreach (var channel in channels)
			{
				// Each channel prints as label;signal type;unit.
				context.WriteToConsole(string.Format("Channel={0};{1};{2}", channel.Label, channel.SignalType, channel.Unit));
			}

			var oximeters = this.LoadOximeterIDs(context);
			foreach (var oximeter in oximeters)
			{
				context.WriteToConsole(string.Format("Oximeter={0}", oximeter));
			}

			var etCo2s = this.LoadEtCO2IDs(context);
			foreach (var etCo2 in etCo2s)
			{
				context.WriteToConsole(string.Format("EtCO2={0}", etCo2));
			}

			return true;
		}

		private string[] LoadEtCO2IDs(LorvitorCommandContext context)
		{
			var etCo2IDs = context.Application.Settings.GetStringValue("LorvitorEtCO2IDs", string.Empty);

			// Empty entries are dropped, so "A;;B;" gives A and B, and an empty setting prints no
			// lines. The oximeter list is parsed the same way.
			return etCo2IDs.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		private string[] LoadOximeterIDs(LorvitorCommandContext context)
		{
			var oximeterIDs = context.Application.Settings.GetStringValue("LorvitorOximeterIDs", string.Empty);

			return oximeterIDs.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		private EXGChannel[] LoadChannels(string exgChannels)
		{
			List<EXGChannel> channels = new List<EXGChannel>();

			// An empty or missing setting yields only the default channels. A non-empty setting
			// replaces them entirely.
			if (string.IsNullOrEmpty(exgChannels))
			{
				this.CreateDefaultChannels(channels);
				return channels.ToArray();
			}

			// Any parse failure is swallowed. Channels parsed before the failure are kept, so a
			// malformed setting can yield a partial or empty list.
			try
			{
				var doc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced in the setting are not
				// fetched.
				doc.XmlResolver = null;
				doc.LoadXml(exgChannels);
				foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				{
					EXGChannel eXGChannel = EXGChannel.FromXml(node);

					if (eXGChannel != null)
					{
						// Thermocouple channels read from the setting have HPFilter forced to
						// false. The signal type is matched case-insensitively under the current
						// culture.
						if (string.Compare(eXGChannel.SignalType, SignalTypes.Thermocouple.ToString(), System.StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							eXGChannel.HPFilter = false;
						}

						channels.Add(eXGChannel);
					}
				}
			}
			catch { }

			return channels.ToArray();
		}

		private void CreateDefaultChannels(List<EXGChannel> channels)
		{
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_EEG, "EEG", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_C3, "EEG-C3", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_C4, "EEG-C4", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_EKG, "EKG", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_EMG, "EMG", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_Submental, "EMG.Submental-Chin", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegRight, "EMG.Tibialis-Leg.Right", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegLeft, "EMG.Tibialis-Leg.Left", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_LegBoth, "EMG.Tibialis-Leg", "V", true));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_Thermocouple, SignalTypes.Thermocouple.ToString(), "V", false));
			this.AddIfNew(channels, new EXGChannel(Strings.SignalLabel_Cheek, "EMG.Masseter", "V", true));
		}

		/// <summary>
		/// Skips null and any channel whose label already appears, using an exact, case-sensitive
		/// comparison, so the first channel with a label wins. Only the default list goes through
		/// this check.
		/// </summary>
		private void AddIfNew(List<EXGChannel> channels, EXGChannel eXGChannel)
		{
			if (eXGChannel == null)
			{
				return;
			}

			var existingChannel = channels.Exists(channel => eXGChannel.Label == channel.Label);
			if (!existingChannel)
			{
				channels.Add(eXGChannel);
			}
		}
	}
}
