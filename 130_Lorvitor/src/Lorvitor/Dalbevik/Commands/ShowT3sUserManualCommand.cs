/*
 * Menu command that opens a manual PDF. It can run only while the path resolved from the
 * application folder and FileName exists, and Execute passes that folder and name to the opener.
 */
using System.IO;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class ShowT3sUserManualCommand : MenuCommand
    {
        const string FileName = "T3s Device Manual";

        public ShowT3sUserManualCommand(ToolStripMenuItem item) : base(item)
        {
            // Menu text is left as the caller set it. Availability comes from CanExecute.
            this.Enabled = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            AppUtilities.OpenPdfForCurrentLanguage(PathInfo.ApplicationPath, FileName);
            // Nothing is awaited, so a completed task is returned.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public override bool CanExecute
        {
            get
            {
                return File.Exists(AppUtilities.PdfPathForCurrentLanguage(PathInfo.ApplicationPath, FileName));
            }
        }
    }
}
