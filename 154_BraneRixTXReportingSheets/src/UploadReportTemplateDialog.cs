using System;
using System.IO;
using System.Windows.Forms;
using BraneRix.ReportingSheets;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.TXReportingSheets
{
    /// <summary>
    /// Uploads a document file (the management dialog's "download" writes one) as a report template: the file is picked,
    /// its name and category asked, and on OK it is read (ReportHelper) and stored in the report manager.
    /// Written from its caller, ManageReportDialog.
    /// </summary>
    public class UploadReportTemplateDialog : RenameReportTemplateDialog
    {
        private readonly IWorkspace _workspace;

        public UploadReportTemplateDialog(IWorkspace workspace)
            : base(string.Empty, string.Empty, workspace.Application.ReportManager)
        {
            _workspace = workspace;
        }

        /// <summary>The file to upload; asked for when the dialog is shown without one.</summary>
        public string FileName { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (FileName == null)
                using (var open = new OpenFileDialog { Filter = Strings.DocumentsFilter, CheckFileExists = true })
                {
                    if (open.ShowDialog(this) != DialogResult.OK)
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                    FileName = open.FileName;
                }
            SetTemplateName(_workspace.Application.ReportManager.GetValidReportName(Path.GetFileNameWithoutExtension(FileName), string.Empty));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                _workspace.Application.ReportManager.Save(TemplateName, Category, ReportHelper.GetReportFromFile(FileName));
            base.OnFormClosing(e);
        }
    }
}
