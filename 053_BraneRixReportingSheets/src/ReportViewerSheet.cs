/*
 * Builds a report from a stored template, shows it in a viewer control, and prints or exports it.
 * CreateUI makes the viewer and, while the recording is still loading, waits for LoadingFinished.
 * Initialize then runs on that event or when the sheet becomes visible. Initialize calls
 * CreateReport, which finds the template if needed, turns each ReportPart node of its XML into a
 * part plugin, and stacks the parts as subreports before handing the document to the viewer for
 * background generation. Run, Print and Export build and run the report on demand, and they share
 * the _report, _isInitialized and _isCompleted state. GetModel and Load save and restore the
 * generated document, and Regenerate tears the report down and builds a new viewer.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Rtf;
using DataDynamics.ActiveReports.Export.Xls;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;

namespace BraneRix.ReportingSheets
{
    public class ReportViewerSheet : SavableSheet, IReportSheet, IPrintableSheet
    {
        /// <summary>
        /// Element names read from each template's XML: ID and Properties are child elements of a
        /// ReportPart node, and ReportTitle is the property key that CreateReport overwrites with
        /// the template name.
        /// </summary>
        private static class Schema
        {
            public const string ID = "ID";
            public const string ReportPartXPath = "./ReportPart";
            public const string Properties = "Properties";
            public const string ReportTitle = "ReportTitle";
        }

        /// <summary>
        /// Template whose content drives CreateReport. It stays null after the name constructor
        /// until CreateReport finds a template whose name the sheet name starts with.
        /// </summary>
        private IReportDescription _reportDescription;
        private string _reportPath;
        /// <summary>
        /// Viewer created by CreateUI. Load and Initialize push the document into it, so CreateUI
        /// has to run before either of them.
        /// </summary>
        private ReportViewerControl _reportControl;
        /// <summary>
        /// The built or loaded report. It is null before initialization and after Dispose or
        /// Regenerate, and Run, Print and PageSetup read it directly.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport _report;
        /// <summary>
        /// Guards against building or loading a second report. It is cleared when Initialize fails
        /// and when Regenerate runs.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Set after the first engine run, so later Run calls only serialize the finished document
        /// again.
        /// </summary>
        private bool _isCompleted;
        /// <summary>
        /// Set by CreateReport when any part plugin is a comparison part, which makes Initialize
        /// ask for the two scorings.
        /// </summary>
        private bool _isCompartisonReport;
        /// <summary>
        /// Period passed to every part's ReportContext. When it is still null, CreateReport takes
        /// the workspace's active period.
        /// </summary>
        private RecordingPeriod _period;

        /// <summary>
        /// Two ctors are provided to specify report template either by name or by the ReportDescription object.
        /// If name is provided, it will search ReportManager for a corresponding template.
        /// If ReportDescription is provided directly, no lookup is needed.
        /// </summary>
        public ReportViewerSheet(IWorkspace workspace, string name) : base(workspace, name)
        {
            // With no description, CreateReport later matches the sheet name against the report
            // manager's templates.
            _reportDescription = null;
            this.SheetTabColor = SystemColors.Control;
        }

        /// <summary>
        /// Two ctors are provided to specify report template either by name or by the ReportDescription object.
        /// If name is provided, it will search ReportManager for a corresponding template.
        /// If ReportDescription is provided directly, no lookup is needed.
        /// </summary>
        public ReportViewerSheet(IWorkspace workspace, IReportDescription reportDescription)
            : base(workspace, string.Empty)
        {
            // Goes through the property setter, which also derives the sheet name from the
            // template name and the active period.
            this.ReportDescription = reportDescription;
            this.SheetTabColor = SystemColors.Control;
        }

        /// <summary>
        /// <see cref="ISheet.HelpID"/>
        /// </summary>
        public override int HelpID
        {
            get { return 1048; }
        }

        /// <summary>
        /// Releases every section, then the document and the report, then the viewer. An exception
        /// is swallowed, which skips the remaining steps and leaves _report set.
        /// </summary>
        private void Dispose()
        {
            if (_report != null)
            {
                try
                {
                    foreach (DataDynamics.ActiveReports.Section section in _report.Sections)
                    {
                        section.Dispose();
                    }

                    _report.Document.Dispose();
                    _report.Dispose();
                    // The viewer is only released here when a report existed.
                    if (_reportControl != null && !_reportControl.IsDisposed)
                    {
                        _reportControl.Dispose();
                        _reportControl = null;
                    }

                    _report = null;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called when the sheet is about to close.
        /// </summary>
        public override void Closing()
        {
            // The base close logic runs before the report and viewer are released.
            base.Closing();

            Dispose();
        }

        #region IReportSheet Members
        /// <summary>
        /// Loads report sheet from reference stream
        /// </summary>
        /// <param name="stream"></param>
        public void Load(Stream stream)
        {
            try
            {
                // Loading only happens on a sheet that has no report yet, so a sheet that
                // Initialize has already built ignores this call.
                if (!_isInitialized)
                {
                    // The workspace is assigned before the saved document is read into the new
                    // report.
                    _report = new Report2 { Workspace = Workspace };
                    _report.Document.Load(stream);
                    // Needs the viewer from CreateUI. If it is missing, the exception is swallowed
                    // and _isInitialized stays false.
                    _reportControl.Document = _report.Document;
                    _isInitialized = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns/Sets the value that indicates whether the sheet is visible or not.
        /// We have to use this property to determine whether we can initialize the report
        /// </summary>
        public override bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                // Only a real change of visibility goes on to the base setter and to
                // initialization.
                if (value == IsVisible)
                    return;

                // The base value is set first because Initialize checks IsVisible before handing
                // the document to the viewer.
                base.IsVisible = value;

                // No op while closing
                if (value == true && Workspace != null && !Workspace.IsClosing)
                    Initialize();
            }
        }

        /// <summary>
        /// <see cref="ISheet.CreateUI"/>
        /// </summary>
        public override Control CreateUI()
        {
            // A new viewer is made on every call, and Regenerate relies on this to swap the old
            // viewer out.
            _reportControl = new ReportViewerControl(this);
            Control = _reportControl;

            // While the recording is still loading, initialization waits for LoadingFinished. The
            // handler unsubscribes itself after the first time it runs.
            if (!Workspace.IsLoaded)
                Workspace.LoadingFinished += OnRecordingLoadComplete;
            return _reportControl;
        }

        private void Initialize()
        {
            try
            {
                // Nothing is built until the workspace has finished loading. The sheet then waits
                // for the load event or for the next change of visibility.
                if (!_isInitialized && Workspace.IsLoaded && !_isInitialized)
                {
                    // Set before building, so a call that arrives while the comparison dialog is
                    // open finds the sheet already initialized.
                    _isInitialized = true;

                    // CreateReport throws when no template can be found. The outer catch then
                    // resets _isInitialized so a later call can try again.
                    _report = CreateReport();
                    try
                    {
                        // The scoring choice is only asked for interactively, and only when a
                        // comparison part is present.
                        if (_isCompartisonReport && !Workspace.IsAutomatic)
                        {
                            using(ScoringComparisonSelectionDialog dialog = new ScoringComparisonSelectionDialog(this.Workspace))
                            {
                                if (!dialog.InvokeRequired)
                                {
                                    // Cancel closes this sheet and ends initialization before the
                                    // document reaches the viewer.
                                    if (dialog.ShowDialog(_reportControl) == DialogResult.Cancel)
                                    {
                                        // clean after your self
                                        Workspace.Sheets.Close(this);
                                        // stop report initialization
                                        return;
                                    }

                                    // The chosen scorings are stored under these workspace
                                    // property keys before the document is generated.
                                    Workspace.Properties.SetStringValue("SubjectScoring", dialog.SubjectScoring);
                                    Workspace.Properties.SetStringValue("ReferenceScoring", dialog.ReferenceScoring);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (_report != null)
                    {
                        // Bookmarks are cleared before generation starts.
                        _report.Document.Bookmarks.Clear();

                        // A hidden sheet keeps its report unshown here, and Run executes that
                        // report directly when it is called.
                        if (IsVisible && _reportControl != null)
                        {
                            _reportControl.SetDocument(_report.Document);
                            _reportControl.GenerateReportInBackground(this);
                        }
                    }

                    _isInitialized = true;
                }
            }
            catch
            {
                // if any exception is thrown -- swallow it
                _isInitialized = false;
            }
        }

        /// <summary>
        /// Fires once the recording has loaded and completes initialization that CreateUI deferred.
        /// </summary>
        private void OnRecordingLoadComplete(object sender, RecordingArgs e)
        {
            if (Workspace == null)
                return;

            // Unsubscribing here keeps this handler from running again on later loads.
            Workspace.LoadingFinished -= OnRecordingLoadComplete;

            // A hidden sheet is initialized later, when the IsVisible setter turns it visible.
            if (IsVisible)
            {
                Initialize();
            }
        }

        /// <summary>
        /// <see cref="IReportSheet.Run"/>
        /// </summary>
        public byte[] Run()
        {
            // If the report is not initialized, we actually run the report
            if (!_isInitialized)
            {
                // Run depends on Initialize having produced _report.
                this.Initialize();
            }
            // The engine runs at most once per report, and RunCompleted is raised only on that
            // first run.
            if (!_isCompleted)
            {
                _report.Run(false);

                if (RunCompleted != null)
                    RunCompleted(this, EventArgs.Empty);
                _isCompleted = true;
            }
            // the new API's Run hands back the report's content: its document
            var content = new MemoryStream();
            // Each call serializes the current document again and returns the bytes. Repeated
            // calls therefore cost a save but never a second run.
            _report.Document.Save(content);
            return content.ToArray();
        }

        protected Report2 CreateReport()
        {
            // The first template whose name is a prefix of the sheet name wins. For example, a
            // sheet named "Sleep (Night 1)" matches a template named "Sleep", because the
            // ReportDescription setter appended the period to the name.
            if (_reportDescription == null)
                // NOTE: This for loop will always catch the report if it's selected from the ReportManager dialog box
                // But if clicking on the ReportViewerSheet in the tab, it will not catch again
                foreach (var desc in Workspace.Application.ReportManager.Reports)
                    if (this.Name.StartsWith(desc.Name))
                    {
                        _reportDescription = Workspace.Application.ReportManager.GetReportTemplate(desc);
                        break;
                    }

            // Initialize's catch turns this exception into an uninitialized sheet.
            if (_reportDescription == null)
                throw new InvalidOperationException("Report does not exists.");

            // Instantiate the report            
            var report = new Report2();
            report.Title = _reportDescription.Name;
            report.Workspace = Workspace;

            // Paper size comes from application settings only when SetPaperSize is true. Codes 0,
            // 1 and 2 select A4, Letter and Legal, and the default code 0 gives A4.
            bool customPaperSize = Workspace.Application.Settings.GetBoolValue("SetPaperSize", false);
            int paperKind = Workspace.Application.Settings.GetIntValue("PaperSize", 0);

            if (customPaperSize)
            {
                report.PageSettings.DefaultPaperSize = false;
                report.PageSettings.DefaultPaperSource = false;
                // Custom is set first, so a code outside 0 to 2 leaves the paper kind as Custom.
                report.PageSettings.PaperKind = PaperKind.Custom;
                switch (paperKind)
                {
                    case 0:
                        report.PageSettings.PaperKind = PaperKind.A4;
                        break;
                    case 1:
                        report.PageSettings.PaperKind = PaperKind.Letter;
                        break;
                    case 2:
                        report.PageSettings.PaperKind = PaperKind.Legal;
                        break;
                }
            }

            if (_period == null)
                _period = Workspace.Periods.Active;

            double maxWidth = 0;
            // we might have multiple reports stacked on top of each other and multiple reports within each
            var subReports = new List<List<IReportPart>>();
            if (_reportDescription != null)
            {
                // Each report has its parts. Some reports may have two parts.
                // For each part, we should create it and make it a subreport of this report.
                XmlDocument doc = new XmlDocument();
                // The template content is a byte array that is parsed here as XML.
                doc.Load(new MemoryStream(_reportDescription.Content));

                if (doc.DocumentElement != null)
                {
                    // Only ReportPart elements directly under the root element are read.
                    XmlNodeList reportNodes = doc.DocumentElement.SelectNodes("./ReportPart");
                    // All report part plugins are fetched once and searched for each node.
                    IPlugin[] reportParts = Workspace.Application.Plugins.FindByType(PluginType.ReportPart);

                    bool multiple = false;
                    foreach (XmlNode node in reportNodes)
                    {
                        // A node without an ID element is skipped, and so is an ID that matches no
                        // plugin.
                        if (node[Schema.ID] != null)
                        {
                            IReportPartPlugin p = FindReportPart(node[Schema.ID].InnerText, reportParts);
                            if (p != null)
                            {
                                IReportPart rpart = p.CreateReportPart(Workspace);
                                
                                // One comparison part is enough to make the whole sheet a
                                // comparison report.
                                if (p.ComparisonPart)
                                {
                                    _isCompartisonReport = true;
                                }

                                // Parts that work with periods receive the workspace's active
                                // statistics.
                                if (rpart is IReportPeriodsProvider)
                                    ((IReportPeriodsProvider)rpart).StatsInPeriod = (BraneRix.Statistics.StatsInPeriod)Workspace.Statistics.Active;

                                PropertyBag props = new PropertyBag();                              

                                // The optional Properties element fills the bag first. ReportTitle
                                // is then always replaced by the template name, so any saved title
                                // is overridden.
                                if (node[Schema.Properties] != null)
                                    props.ReadXml(node[Schema.Properties]);

                                props[Schema.ReportTitle] = this._reportDescription.Name;

                                // Each part gets its own context, and all of them share the
                                // workspace and the period.
                                ReportContext context = new ReportContext(Workspace, _period, props);
                                rpart.Context = context;

                                // Only parts that are ActiveReport reports are sized and added.
                                // Other parts get a context but are not placed in the report.
                                if (rpart is DataDynamics.ActiveReports.ActiveReport)
                                {
                                    // The widest part sets the print width that is used for the
                                    // report and for every part.
                                    maxWidth = Math.Max(maxWidth, ((DataDynamics.ActiveReports.ActiveReport)rpart).PrintWidth);
                                    if (multiple)
                                    {
                                        subReports[subReports.Count - 1].Add(rpart);
                                        multiple = false;
                                    }
                                    else
                                    {
                                        // Each ActiveReport part is appended as a new one-element
                                        // group, in template order.
                                        subReports.Add(new List<IReportPart>() { rpart });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Set the page margins
            if (maxWidth > 0)
            {
                // Centres the content on the page. For example, paper 8.5 wide and a widest part
                // 6.5 wide give a left margin of 1.0, while a part wider than the paper gives a
                // negative margin that is clamped to 0.2. The right margin is fixed at 0.2.
                double margin = (report.PageSettings.PaperWidth - maxWidth) / 2;
                report.PrintWidth = (float)maxWidth;
                report.PageSettings.Margins.Left = (float)Math.Max(.2, margin);
                report.PageSettings.Margins.Right = 0.2f;
            }
            foreach(var list in subReports)
            {
                foreach (var subReport in list)
                {
                    if (subReport is DataDynamics.ActiveReports.ActiveReport)
                    {
                        ((DataDynamics.ActiveReports.ActiveReport)subReport).PrintWidth = (float)maxWidth;
                        ((DataDynamics.ActiveReports.ActiveReport)subReport).PageSettings.Margins.Right = 0.2f;
                    }
                }
                
                // Each group becomes one subreport, and the groups are stacked in the order they
                // were collected.
                report.AddSubReport(list);
            }
            return report;
        }

        /// <summary>
        /// Returns the first plugin whose ID matches, ignoring case under the current culture. A
        /// match that is not a report part plugin yields null and ends the search.
        /// </summary>
        private static IReportPartPlugin FindReportPart(string id, IPlugin[] plugins)
        {
            foreach (IPlugin plugin in plugins)
            {
                if (string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return plugin as IReportPartPlugin;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds and runs the report if needed, then raises SheetPrinted only when the document
        /// reports a successful print.
        /// </summary>
        public override void Print()
        {
            Initialize();
            Run();
            if (_report.Document.Print())
                RaiseSheetPrinted();
        }

        public override void PageSetup()
        {
            // Edits the report document's printer settings. It needs an existing _report and does
            // not offer orientation.
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.Document = _report.Document.Printer;
            dlg.AllowOrientation = false;
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Displays export dialog
        /// </summary>
        public override void ShowExportDialog()
        {
            try
            {
                // When the setting is true, the user picks the path. When it is false, the report
                // goes straight to the default folder as a PDF.
                if (Workspace.Application.Settings.GetBoolValue("Report.ShowExportUI", true))
                {
                    using (SaveFileDialog dialog = new SaveFileDialog())
                    {
                        dialog.CheckPathExists = true;
                        dialog.DefaultExt = ".pdf";
                        dialog.Filter = Strings.ExportReportFilter;
                        dialog.AddExtension = true;
                        dialog.InitialDirectory = GetExportFolder();

                        dialog.FileName = GetExportFileName();
                        dialog.Title = Strings.DialogTitle;

                        // Save modal dialog the owner to the active sheet so that Mdi children don't lock it up.
                        if (dialog.ShowDialog(Workspace.ActiveSheet.Control) == DialogResult.OK)
                        {
                            // The extension the user chose decides the exporter used.
                            Export(dialog.FileName);
                        }
                    }
                }
                else
                {
                    // The same folder and name rules as the dialog's initial values are used, with
                    // the extension added here.
                    string directory = GetExportFolder();
                    string extension = ".pdf";

                    string filename = GetExportFileName() + extension;

                    string path = Path.Combine(directory, filename);
                    Export(path);
                }
            }
            catch
            {
                // A failure in the dialog or in the export shows this one generic message.
                MessageBox.Show(Strings.ExportError, Strings.ReportExportCaption, MessageBoxButtons.OK);
            }
        }

        private string GetExportFileName()
        {
            // The default pattern "[ReportTitle]" yields the sheet name, because the handler below
            // fills the reporttitle field, in any case, with Name.
            string filename = Workspace.Application.Settings.GetStringValue("Report.Filename", "[ReportTitle]");
            var p = new TextFieldParser();
            p.UnknownFieldFound +=
                (sender, args) =>
                {
                    if (string.Compare(args.FieldName, "reporttitle", StringComparison.CurrentCultureIgnoreCase) ==
                        0)
                    {
                        args.Value = Name;
                    }
                };
            return p.ProcessString(filename, Workspace);
        }

        private string GetExportFolder()
        {
            // By default the export goes next to the recording. Otherwise it goes to the
            // configured folder, which defaults to the user's personal folder.
            if (Workspace.Application.Settings.GetBoolValue("Report.SaveToRecordingLocation", true))
            {
                return Workspace.Recording.Storage.Directory;
            }
            else
            {
                return Workspace.Application.Settings.GetStringValue("Report.SaveLocation",
                                                                     Environment.GetFolderPath(
                                                                         Environment.SpecialFolder.Personal));
            }
        }

        /// <summary>
        /// Export the report to a specified path
        /// </summary>
        /// <param name="path"></param>
        public override void Export(string path)
        {
            // A path without an extension is exported as a PDF.
            if (string.IsNullOrEmpty(Path.GetExtension(path)))
            {
                path += ".pdf";
            }

            // An existing report is exported as it stands. Only a missing report is built and run
            // here.
            if (_report == null)
            {
                Initialize();
                Run();
            }

            // An extension with no matching exporter means nothing is written and no export event
            // is raised.
            var exporter = CreateExportObject(Path.GetExtension(path));
            if (exporter != null)
            {
                try
                {
                    exporter.Export(_report.Document, path);
                }
                catch (ArgumentException ex)
                {
                    // A PDF export that fails with ArgumentException is retried once with
                    // metafiles converted to PNG at 300 dpi. Other exporters rethrow the
                    // exception.
                    if (exporter is PdfExport)
                    {
                        ((PdfExport)exporter).ConvertMetaToPng = true;
                        ((PdfExport)exporter).ImageQuality = ImageQuality.Highest;
                        ((PdfExport)exporter).ImageResolution = 300;
                        exporter.Export(_report.Document, path);
                    }
                    else
                        throw ex;
                }

                // Listeners are told only after the export call returns without an exception.
                RaiseSheetExported(new SheetExportArgs(path));
            }
        }

        private static DataDynamics.ActiveReports.Export.IDocumentExport CreateExportObject(string extension)
        {
            DataDynamics.ActiveReports.Export.IDocumentExport exporter = null;
            // Extensions are compared in lower case, and .html and .htm both select HTML.
            switch (extension.ToLower())
            {
                case ".pdf":
                    exporter = CreatePDFExportObject();
                    break;
                case ".rtf":
                    exporter = CreateRTFExportObject();
                    break;
                case ".html":
                case ".htm":
                    exporter = CreateHTMLExportObject();
                    break;
                case ".xls":
                    exporter = CreateExcelExportObject();
                    break;
            }
            return exporter;
        }

        private static DataDynamics.ActiveReports.Export.IDocumentExport CreateRTFExportObject()
        {
            RtfExport exporter = new RtfExport();
            return exporter;
        }

        private static DataDynamics.ActiveReports.Export.IDocumentExport CreateHTMLExportObject()
        {
            HtmlExport exporter = new HtmlExport();
            return exporter;
        }

        private static DataDynamics.ActiveReports.Export.IDocumentExport CreateExcelExportObject()
        {
            
            XlsExport exporter = new XlsExport();
            // Excel output merges cells and hides grid lines.
            exporter.UseCellMerging = true;
            exporter.DisplayGridLines = false;
            return exporter;


        }

        /// <summary>
        /// Returns a SheetModel object of the sheet which can be serialized.
        /// </summary>
        /// <returns><see cref="SheetModel"/></returns>
        public override SheetModel GetModel()
        {
            // The model saves the sheet's current document so that it can be restored later
            // through Load.
            return new ReportModel(this);
        }

        private static DataDynamics.ActiveReports.Export.IDocumentExport CreatePDFExportObject()
        {
            PdfExport exporter = new PdfExport();
            exporter.ImageQuality = ImageQuality.Highest;
            // Normal PDF exports use 600 dpi, and the retry in Export drops to 300.
            exporter.ImageResolution = 600;
            // Metafile conversion follows the utility's Windows version check.
            if (BraneRix.ComponentModel.Utilities.IsWindowsVista())
                exporter.ConvertMetaToPng = true;
            else
                exporter.ConvertMetaToPng = false;
            // Grants every listed permission to the exported PDF.
            exporter.Security.Permissions = PdfPermissions.AllowPrint | PdfPermissions.AllowModifyContents |
                                            PdfPermissions.AllowCopy | PdfPermissions.AllowModifyAnnotations |
                                            PdfPermissions.AllowFillIn | PdfPermissions.AllowAccessibleReaders |
                                            PdfPermissions.AllowAssembly;
            return exporter;
        }

        public override bool CanExport
        {
            get { return true; }
        }

        public override bool CanPrint
        {
            get { return true; }
        }

        public DataDynamics.ActiveReports.ActiveReport Report
        {
            get { return _report; }
        }

        public override ISheetPlugin Plugin
        {
            get { return new ReportViewerSheetPlugin(); }
        }

        public override bool IsLoaded
        {
            get { return true; }
        }

        public IReportDescription ReportDescription
        {
            get { return _reportDescription; }
            set
            {
                // A null value is ignored and keeps the current template and name.
                if (value != null)
                {
                    _reportDescription = value;
                    string name = _reportDescription.Name;
                    // Adds the active period's name unless it covers the whole recording, for
                    // example "Sleep (Night 1)". CreateReport's prefix match relies on the
                    // template name coming first.
                    if (Workspace != null && !Workspace.Periods.Active.IsWholeRecordingPeriod)
                        name = name + " (" + Workspace.Periods.Active.Name + ")";
                    Name = name;
                }
            }
        }

        /// <summary>
        /// Has to be set before CreateReport runs to take effect. Regenerate clears it back to the
        /// active period.
        /// </summary>
        public RecordingPeriod RecordingPeriod
        {
            set { _period = value; }
        }

        /// <summary>
        /// Raised from Run, once per built report.
        /// </summary>
        public event EventHandler RunCompleted;

        public event EventHandler RegenerateReport;

        /// <summary>
        /// Used to regenerate a different report
        /// </summary>
        public void Regenerate()
        {
            // Needs an existing viewer, and keeps its parent so the new viewer can take its place.
            Control parent = _reportControl.Parent;
            Control oldControl = _reportControl;
            if (_report != null)
            {
                try
                {
                    foreach (DataDynamics.ActiveReports.Section section in _report.Sections)
                    {
                        section.Dispose();
                    }
                    _report.Document.Dispose();
                    _report.Dispose();
                    _report = null;
                }
                catch
                {
                }
            }

            // Resetting these flags makes the next Initialize build and run a fresh report with
            // the active period.
            _isInitialized = false;
            _isCompleted = false;
            _period = null;

            // Replaces _reportControl and Control, and subscribes to LoadingFinished again if the
            // recording is not loaded.
            CreateUI();
            _reportControl.Dock = DockStyle.Fill;
            // The new viewer is docked into the old parent before the old viewer is disposed.
            _reportControl.Parent = parent;

            if (oldControl != null && !oldControl.IsDisposed)
            {
                oldControl.Dispose();
                oldControl = null;
            }

            // Listeners are notified after the new viewer is in place.
            if (RegenerateReport != null)
                RegenerateReport(this, EventArgs.Empty);
        }

        public override System.Drawing.Image TabImage
        {
            get { return global::BraneRix.ReportingSheets.Properties.Resources.report; }
        }

        #region Unused members of IReportSheet
        public EditAction Action
        {
            // Always reports CreateNew, and the setter discards any value.
            get { return EditAction.CreateNew; }
            set
            {
            }
        }
        #endregion

        public override int GroupCategory
        {
            get { return 400; }
        }

        public string ReportPath
        {
            get { return _reportPath; }
            set { _reportPath = value; }
        }

        public string Category
        {
            // Reads and writes through the current template, so a ReportDescription must be set
            // first.
            get { return _reportDescription.Category; }
            set
            {
                _reportDescription.Category = value;
            }
        }

        #endregion
    }
}
