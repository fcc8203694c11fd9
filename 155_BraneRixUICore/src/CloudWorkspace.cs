// The cloud workspace: the workspace the program opens when Constants.Settings.CloudMode is set. The cloud server
// (recording server, cloud scoring and upload) is not here: this is the local Workspace with the members its callers
// use (130's WorkspaceWindow, 140's DeviceUIHandler); nothing is uploaded and no restart is asked for.
using System;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    public class CloudWorkspace : Workspace
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(CloudWorkspace));

        public CloudWorkspace(bool isAutomatic, IApplication application) : base(isAutomatic, application)
        {
        }

        /// <summary>
        /// Raised when the cloud session asks the program to restart (the window restarts the application).
        /// </summary>
        public event EventHandler Restart;

        /// <summary>
        /// Whether closing asks the user to finalize the scoring; cleared when the scoring went out of sync.
        /// </summary>
        public bool ShouldAskUserToFinalizeScoring { get; set; }

        /// <summary>
        /// Whether stopping asks the user to upload the recording: never here, as there is no server to upload to.
        /// </summary>
        public bool ShouldAskUserToUploadRecording => false;

        /// <summary>
        /// False cancels the closing; with no server nothing is uploaded and closing goes on.
        /// </summary>
        public bool AskUserToUploadRecording()
        {
            return true;
        }

        /// <summary>
        /// A cloud recording that failed to load: logged, and the workspace closed.
        /// </summary>
        public Task<bool> ShowErrorMessageAndClose()
        {
            Log.Error("Cloud recording failed to load; closing the workspace");
            return Close();
        }
    }
}
