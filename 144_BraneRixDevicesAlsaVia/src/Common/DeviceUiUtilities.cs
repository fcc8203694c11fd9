/*
 * Checks a download device before use: whether its drive is usable, offering to format it if not,
 * and whether it holds a valid recording that is not yet in the index.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.Common
{
    public static class DeviceUiUtilities
    {
        public static bool DeviceFormatIsValid(IDownloadDevice downloadDevice)
        {
            var driveIsOk = downloadDevice.CheckDriveFormatValid();
            var deviceHasCorruptFile = downloadDevice.DriveHasCorruptFile;

            // A corrupt file takes precedence over a bad format when choosing the message and
            // title below.
            if (driveIsOk && !deviceHasCorruptFile) return true;

            var message = (deviceHasCorruptFile
                              ? Strings.DeviceIsCorrupted
                              : Strings.DeviceNeedsFormattingMessage) + "\n\n"
                          + Strings.ConfirmDeviceFormatQuestion;
            var title = deviceHasCorruptFile ? Strings.DeviceIsCorrupted : Strings.DeviceNeedsFormattingTitle;

            if (MessageBox.Show(message, title, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                downloadDevice.FormatDrives();
            }

            // Returns false after the prompt whether or not the user formatted the drive, so
            // callers must check again before using the device.
            return false;
        }

        public static bool DeviceContainsUndownloadedStudy(IDownloadDevice downloadDevice, IRecordingIndexer indexer)
        {
            if (downloadDevice.Status != DownloadStatus.Valid) return false;
            // Blocks on the FindEntry task. A null indexer also yields true, because the
            // null-conditional makes the whole expression null.
            return indexer?.FindEntry(downloadDevice.RecordingID).Result == null;
        }
    }
}
