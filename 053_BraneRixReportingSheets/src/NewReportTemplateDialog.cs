using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using TXTextControl;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Asks for the name and category of a new report template, empty or based on a template of the report manager;
    /// CreateTemplate stores it there and opens it in the Word-style template editor where the program has one.
    /// Written from its callers.
    /// </summary>
    public class NewReportTemplateDialog : RenameReportTemplateDialog
    {
        private readonly IWorkspace _workspace;
        private readonly ReportTemplateEntry _basedOn;

        public NewReportTemplateDialog(IWorkspace workspace, ReportTemplateEntry basedOn)
            : base(workspace.Application.ReportManager.GetValidReportName(basedOn?.Name ?? BraneRix.CommonStrings.Strings.Report, basedOn?.Category ?? string.Empty),
                basedOn?.Category ?? string.Empty, workspace.Application.ReportManager)
        {
            _workspace = workspace;
            _basedOn = basedOn;
        }

        public IReportDescription CreateTemplate()
        {
            IReportManager reports = _workspace.Application.ReportManager;
            byte[] content = _basedOn != null ? reports.GetReportTemplate(_basedOn)?.Content : null;
            if (content == null)
                using (var server = new ServerTextControl())
                {
                    server.Create();
                    server.Save(out content, BinaryStreamType.InternalUnicodeFormat);
                }
            IReportDescription template = reports.Save(TemplateName, Category, content);
            ISheetPlugin editor = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
            if (template != null && editor != null)
            {
                ISheet sheet = editor.CreateSheet(_workspace, string.Empty, template);
                ((IReportSheet)sheet).Action = EditAction.Edit;
                _workspace.Sheets.Add(sheet, true);
            }
            return template;
        }
    }
}
