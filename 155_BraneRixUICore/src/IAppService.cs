/*
 * Contract for application-level operations: loading, reverting and closing recordings, prompting
 * the user, and exiting. Most operations are asynchronous, and some return whether the user let
 * them proceed.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Associations;

namespace BraneRix.UI.Core
{
    public interface IAppService
    {
        /// <summary>
        /// The optional delegate receives the workspace once the recording has loaded.
        /// </summary>
        Task LoadRecording(IWorkspace workspace, IScanResult result, Action<IWorkspace> onRecordingLoadedDelegate = null);

        void SetTaskWindowControls(IWorkspace workspace);

        Task<bool> CloseRecording();
        Task<bool> CloseRecordingAndCreateNew();
        Task RevertRecording();
        bool AskUserIfHeWantsToCloseOnlineRecording();
        Task<bool> AskUserIfHeWantsToCloseAndSaveWorkspace();

        void ScaleAllSignalsInProgress(ISignalSheet sheet);
        IScanResult BrowseForRecording();
        void AddDirectoryToLibrary(string dir);
        Form MainForm { get; }
        void ConnectionLost();
        void AskUserForStudyType();
        Task ExitApplication();
        bool ExitOnRecordingClose { get; }
    }
}
