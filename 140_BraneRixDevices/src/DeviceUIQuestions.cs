using System.Threading.Tasks;
using System.Windows.Forms;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.SystemUI;

namespace BraneRix.UI.Forms
{
    // The device questions, written from DeviceUIHandler.StartDownloadAsync: before a download, the
    // library is searched for the device's recording (by its template's RecordingID); when it is there, the user chooses
    // to open it (Yes), merge the device's study into it (No) or cancel; otherwise the study is downloaded.
    public static class DeviceUIQuestions
    {
        public enum DownloadQuestionResult { Cancel, OpenExisting, Download, Merge }

        public static async Task<(RecordingEntry, DownloadQuestionResult)> DownloadStudyQuestion(IWorkspace workspace, IDownloadDevice downloadDevice)
        {
            var entries = await DeviceUIActions.FindCompatiableEntries(workspace, (downloadDevice as IDevice)?.RecordingTemplate?.RecordingID);
            if (entries.Length == 0)
            {
                return (null, DownloadQuestionResult.Download);
            }

            var window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            switch (MessageBoxEx.Show(window, Lorvitor.CommonStrings.Strings.OpenExistingStudy, Lorvitor.CommonStrings.Strings.OpenExistingStudyFromLibrary,
                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return (entries[0], DownloadQuestionResult.OpenExisting);
                case DialogResult.No:
                    return (entries[0], DownloadQuestionResult.Merge);
                default:
                    return (entries[0], DownloadQuestionResult.Cancel);
            }
        }
    }
}
