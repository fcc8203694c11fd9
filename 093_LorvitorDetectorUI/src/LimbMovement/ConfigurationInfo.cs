// Written from its callers: what the PLM update wizard's settings page hands its results
// page, the PLM tool's settings and the leg signals chosen.
using Lorvitor.ComponentModel;

namespace Lorvitor.DetectorUI.LimbMovement
{
	public class ConfigurationInfo
	{
		public PLMToolSettings Settings { get; set; } = PLMToolSettings.Default;

		public ISignal[] Signals { get; set; } = new ISignal[0];
	}
}
