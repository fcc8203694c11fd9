/*
 * Registers a device options page under a fixed id, at version 1.0.0.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Devices.AlsaVia.ToolsOptions;
namespace BraneRix.Devices.AlsaVia.ToolsOptions
{
	public class DeviceOptionsPlugin : OptionsPlugin
	{
		public override string ID => "{222dd6f3-37a0-43b7-94bc-8002c232a9fa}";

		public override string Name => Lorvitor.CommonStrings.Strings.DeviceOptions;
		public override Version Version => new Version(1, 0, 0);
		public override Control CreateUI(IApplication application, Object properties)
		{
			// The `as` cast passes null to the control when properties is not a
			// SettingsProperties.
			return new DeviceOptionsControl(application, properties as SettingsProperties);
		}
	}
}
