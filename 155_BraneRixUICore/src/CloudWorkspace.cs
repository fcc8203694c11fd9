// Written from its callers: the workspace the program opens when Constants.Settings.CloudMode is set.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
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
        /// Raised when a recording's upload failed (the window restarts the application, whose /online link reopens the
        /// recording kept locally).
        /// </summary>
        public event EventHandler Restart;

        /// <summary>
        /// Whether closing asks the user to finalize the scoring; cleared when the scoring went out of sync.
        /// </summary>
        public bool ShouldAskUserToFinalizeScoring { get; set; }

        /// <summary>
        /// Whether stopping asks the user to upload the recording: while the application holds the question (the /online
        /// handler's, which it clears once answered).
        /// </summary>
        public bool ShouldAskUserToUploadRecording => Application.AskUserToUploadRecording != null;

        /// <summary>
        /// Asks the application's question; false cancels the stopping.
        /// </summary>
        public bool AskUserToUploadRecording()
        {
            return Application.AskUserToUploadRecording == null || Application.AskUserToUploadRecording(this);
        }

        /// <summary>
        /// Closes the workspace; a recording the user chose to upload (the question answered, the upload kept) is then
        /// uploaded once, and its local files removed. A failed upload restarts the program, which reopens the local recording.
        /// </summary>
        public override async Task<bool> Close()
        {
            var window = GetService(typeof(IWin32Window)) as IWin32Window;
            if (!await base.Close())
                return false;
            var upload = Application.UploadBeforeExitMethod;
            if (Application.AskUserToUploadRecording != null || upload == null)
                return true;

            Application.UploadBeforeExitMethod = null;
            if (await upload(window))
                Application.DeleteLocalRecordingFiles?.Invoke();
            else
                Restart?.Invoke(this, EventArgs.Empty);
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
