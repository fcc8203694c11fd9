/*
 * The last step for second-generation devices, run when the user clicks OK. It creates the
 * selected device through its plugin and sends it an UpdateFirmwareCommand. It returns false only
 * when the created device is not an IDownloadDevice.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Devices.AlsaVia.FirmwareUpdate;

namespace BraneRix.Devices.AlsaVia
{
	public class FinishUpdateStateSecondGen : IState
	{
		private IWorkspace _workspace;

		public FinishUpdateStateSecondGen(IWorkspace workspace)
		{
			_workspace = workspace;
		}

		public bool Run()
		{
			var device = PluginUtilities.GetDevicePlugin(_workspace.SelectedDownloadDeviceInfo.Id).CreateDevice(_workspace.SelectedDownloadDeviceInfo) as IDownloadDevice;
			if (device == null)
			{
				return false;
			}

			var command = new UpdateFirmwareCommand();
			device.SendCommand(command);
			return true;
		}
	}
}
