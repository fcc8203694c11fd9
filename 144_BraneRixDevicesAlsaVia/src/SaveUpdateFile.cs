/*
 * First step of the update. It writes the firmware image embedded in the resources for the
 * selected device id to a new temporary .zip path. It then records that path in the dialog's
 * ZipUpdateFile for ExtractUpdateFile.
 */
using System.IO;
using Lorvitor.ApplicationModel;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia
{
	public class SaveUpdateFile : IState
	{
		private IWorkspace _workspace;
		private UpdateFirmwareDialog _dialog;

		public SaveUpdateFile(IWorkspace workspace, UpdateFirmwareDialog dialog)
		{
			_dialog = dialog;
			_workspace = workspace;
		}

		public bool Run()
		{
			var tempFileName = Path.GetTempFileName() + ".zip";
			var filestream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.Read);

			try
			{
				// An unknown id gives null bytes. The file is left empty, but its path is still
				// recorded and Run still returns true.
				var bytes = GetFirmwareBytesFromDeviceIdString(_workspace.SelectedDownloadDeviceInfo.Id);

				if (bytes != null)
				{
					filestream.Write(bytes, 0, bytes.Length);
				}

				_dialog.ZipUpdateFile = tempFileName;
			}
			catch
			{
				// Cleared so that the path of a partly written file is not passed on.
				_dialog.ZipUpdateFile = null;
				return false;
			}
			finally
			{
				filestream.Close();
			}

			return true;
		}

		public static byte[] GetFirmwareBytesFromDeviceIdString(string selectedDownloadDeviceId)
		{
			byte[] bytes = null;
			if (selectedDownloadDeviceId == "TelmeTec.T3Device")
			{
				bytes = Resources.NOXPRG_1_6_1_4224;
			}
			else if (selectedDownloadDeviceId == "TelmeTec.A1Device")
			{
				bytes = Resources.A1_NOXPRG_1_1_6_5315;
			}
			else if (selectedDownloadDeviceId == "TelmeTec.T3SDevice")
			{
				bytes = Resources.T3S_FW_APP_3_1_3_2929;
			}
			else if (selectedDownloadDeviceId == "TelmeTec.A1SDevice")
			{
				bytes = Resources.A1S_FW_APP_3_1_3_2929;
			}

			return bytes;
		}
	}
}
