/*
 * Registers the report options page under a fixed ID, name and version, and builds a new page each
 * time a UI is requested.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.ReportingSheets.Options
{
	public class ReportOptionsPlugin : OptionsPlugin
	{
		public override string ID => "BraneRix.ReportOptions";

		public override string Name => Strings.ReportOptions;

		public override Version Version => new Version(1, 0, 0);
		public override Control CreateUI(IApplication application, object properties)
		{
			// The "as" cast turns any object that is not SettingsProperties into null.
			return new ReportOptionsPage(application, properties as SettingsProperties);
		}
	}
}
