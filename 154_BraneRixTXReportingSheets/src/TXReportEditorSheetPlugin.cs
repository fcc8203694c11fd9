/*
 * Plugs the report editor sheet into the host. The SheetsPlugin overrides describe the sheet type
 * and build TXReportEditorSheet instances. The import and export methods move stored reports
 * between the report manager and files picked in dialogs. Register and Unregister keep one Entry
 * per workspace registration in _entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using TXTextControl;
using Image = System.Drawing.Image;

namespace BraneRix.TXReportingSheets
{
    public sealed class TXReportEditorSheetPlugin : SheetsPlugin, IImportExportSheetUIEx, IWorkspaceAddin
    {
        private readonly List<Entry> _entries = new List<Entry>();

        public override string ID => "BraneRix.TXReportEditorSheet";

        public override string Name => Strings.NewReport;

        public override Version Version => new Version(1,0,0);

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new TXReportEditorSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new TXReportEditorSheet(workspace, name);
        }

        /// <summary>
        /// data must be an IReportDescription or null; any other type throws InvalidCastException,
        /// and null gives a sheet without a description.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace, string name, object data)
        {
            return new TXReportEditorSheet(workspace, name, (IReportDescription) data);
        }

        public override Type SheetType => typeof(TXReportEditorSheet);

        public override InstanceCount InstanceCount => InstanceCount.Multiple;

        public override SheetCategory Category => SheetCategory.Work;

        public override Image Thumbnail => null;

        /// <summary>
        /// The file name without extension becomes the report name, checked in the empty category,
        /// and an existing name only shows a warning. Returns the chosen path, or an empty string
        /// when the dialog is cancelled.
        /// </summary>
        public string ImportSheetFromFileSystem(IApplication application)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckPathExists = true;
            dlg.Filter = Strings.DocumentsFilter;
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog().Equals(DialogResult.OK))
            {
                var dn = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName);
                if (application.ReportManager.ReportExists(dn, ""))
                {
                    MessageBoxEx.Show(Strings.ReportNameAlreadyExist, Strings.SaveErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    var desc = ReportTemplateLocalSettingsProvider.LoadReportFromFile(dlg.FileName);
                    // A false result from ReportManager.Save is shown to the user; nothing is
                    // thrown.
                    if (!application.ReportManager.Save(desc))
                    {
                        MessageBoxEx.Show(Strings.Error_while_saving_report, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return dlg.FileName;
        }

        /// <summary>
        /// report.Content must be in TX internal Unicode format; the output format follows the
        /// filter the user picked, not the file extension typed.
        /// </summary>
        public void ExportSheet(IReportDescription report)
        {
            var saveSettings = new SaveSettings();
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.Filter = Strings.DocumentsFilter;
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog().Equals(DialogResult.OK))
            {
                using (ServerTextControl tx = new ServerTextControl())
                {
                    tx.Create();

                    var loadSettings = new LoadSettings {ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields};
                    tx.Load(report.Content, BinaryStreamType.InternalUnicodeFormat, loadSettings);

                    // Indexes 1 to 5 must match the order of entries in Strings.DocumentsFilter;
                    // any other index writes no file.
                    switch (dlg.FilterIndex)
                    {
                        case 1:
                            tx.Save(dlg.FileName, StreamType.RichTextFormat, saveSettings);
                            break;
                        case 2:
                            tx.Save(dlg.FileName, StreamType.MSWord, saveSettings);
                            break;
                        case 3:
                            tx.Save(dlg.FileName, StreamType.WordprocessingML, saveSettings);
                            break;
                        case 4:
                            tx.Save(dlg.FileName, StreamType.HTMLFormat);
                            break;
                        case 5:
                            tx.Save(dlg.FileName, StreamType.InternalUnicodeFormat, saveSettings);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each call adds a new Entry, so registering the same workspace twice keeps two entries.
        /// </summary>
        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            Entry entry = new Entry(workspace, menuService);
            _entries.Add(entry);
        }

        /// <summary>
        /// Only the first entry for the workspace is unregistered; the break is needed because
        /// removing from _entries inside the foreach would make the next iteration throw.
        /// </summary>
        public void Unregister(IWorkspace workspace)
        {
            foreach (var entry in _entries)
            {
                if (entry.Workspace == workspace)
                {
                    entry.Unregister();
                    _entries.Remove(entry);
                    break;
                }
            }
        }
    }
}
