/*
 * Menu command that opens a manual PDF. CanExecute is true only while the path built from the
 * application folder and FileName names an existing file, and Execute passes that same folder and
 * name to the opener.
 */
using System.IO;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class ShowA1UserManualCommand : MenuCommand
    {
        const string FileName = "A1 Device Manual";

        public ShowA1UserManualCommand(ToolStripMenuItem item) : base(item)
        {
            this.Enabled = true;

            // Menu text comes from the shared localized string table.
            item.Text = Lorvitor.CommonStrings.Strings.ShowA1DeviceManual;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            AppUtilities.OpenPdfForCurrentLanguage(PathInfo.ApplicationPath, FileName);
            // The open call runs synchronously, so an already finished task is returned.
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
