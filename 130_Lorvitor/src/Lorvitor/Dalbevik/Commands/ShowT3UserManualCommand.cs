/*
 * Menu command that opens a manual PDF. CanExecute checks that the path resolved from the
 * application folder and FileName exists, and Execute opens it through the same helper arguments.
 */
using System.IO;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class ShowT3UserManualCommand : MenuCommand
    {
        const string FileName = "T3 Device Manual";

        public ShowT3UserManualCommand(ToolStripMenuItem item) : base(item)
        {
            // The item's text is not set here, so it keeps the text the caller gave it.
            this.Enabled = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            AppUtilities.OpenPdfForCurrentLanguage(PathInfo.ApplicationPath, FileName);
            // The open call is synchronous.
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
