/*
 * Menu command that opens a manual PDF. Availability depends on whether the file resolved from the
 * application folder and FileName exists, and Execute hands the same folder and name to the
 * opener.
 */
using System.IO;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class ShowA1sUserManualCommand : MenuCommand
    {
        /// <summary>
        /// CanExecute and Execute both resolve this base name, so it must match the shipped file.
        /// </summary>
        const string FileName = "A1s Device Manual";

        public ShowA1sUserManualCommand(ToolStripMenuItem item) : base(item)
        {
            this.Enabled = true;

            item.Text = Lorvitor.CommonStrings.Strings.ShowA1sDeviceManual;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            AppUtilities.OpenPdfForCurrentLanguage(PathInfo.ApplicationPath, FileName);
            // Nothing is awaited, so the completed task is returned.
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
