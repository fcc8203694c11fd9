/*
 * Workflow task that, when its instance runs automatically, opens a report chosen by name and
 * exports it to a file. OnStarted first calls GenerateReportItem, which finds the report in the
 * application's ReportManager by a case-insensitive match of its name against ReportID and
 * displays it as a printable sheet. It then calls ExportReportItem, which picks a file name not
 * already on disk through GetFileName and has the sheet export there. The target folder is the
 * recording storage's FullPath when ExportReports is set, and the instance's export path
 * otherwise. ReportID, ReportName, ExportReports and ExportFormat are persisted as XML and copied
 * by Clone.
 */
using System;
using System.IO;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class GenerateReportTask : WorkflowTask
    {
        private string _reportID;
        private string _reportName;
        /// <summary>
        /// Set by GenerateReportItem. It stays as it was when no report name matches or the lookup
        /// throws, and while it is null ExportReportItem writes nothing.
        /// </summary>
        private IPrintableSheet _reportSheet;
        /// <summary>
        /// When true, the report goes to the recording storage's FullPath instead of the instance
        /// export path.
        /// </summary>
        private bool _exportReport;
        private ExportFormat _exportFormat;

        public GenerateReportTask()
        {
        }

        /// <summary>
        /// The label becomes ReportName, which is shown in Label; ReportID is what
        /// GenerateReportItem matches against report names.
        /// </summary>
        public GenerateReportTask(string reportID, string label)
        {
            _reportID = reportID;
            _reportName = label;
        }

        public GenerateReportTask(GenerateReportTask other)
            : base(other)
        {
            this._reportID = other._reportID;
            // The sheet is copied by reference, so the copy shares any sheet already generated.
            this._reportSheet = other._reportSheet;
            this._exportReport = other._exportReport;
            this._reportName = other._reportName;
            this._exportFormat = other._exportFormat;
        }

        public event EventHandler ReportStatusChanged;
        
        public override WorkflowTask Clone()
        {
            return new GenerateReportTask(this);
        }
        
        /// <summary>
        /// Generates and exports only for automatic instances, returning true; otherwise it returns
        /// false without doing either.
        /// </summary>
        protected override bool OnStarted()
        {
            if (base.Instance.IsAutomatic)
            {
                GenerateReportItem();
                ExportReportItem(_exportReport ? base.Instance.Workspace.Recording.Storage.FullPath : base.Instance.ExportPath);
                return true;
            }
            return false;
        }

        public override string Label
        {
            get
            {
                return LabelStrings.GenerateReportTask_GenerateReport() + Environment.NewLine + "("
                    + this._reportName + ")";
            }
        }

        /// <summary>
        /// Produces path\&lt;prefix&gt; - &lt;sheet name&gt;[ n].&lt;ext&gt;, where the prefix is
        /// the subject's full name, else the subject ID, else the recording name. For example,
        /// subject ID "S01", sheet "Summary", duplicates 2 and Pdf give path\S01 - Summary 2.pdf.
        /// </summary>
        private string GetFileName(string path, int duplicates)
        {
            string fileName;
            ISubjectInfo info = Instance.Workspace.Recording.Info.SubjectInfo;

            // Requires _reportSheet to be set and to be an ISheet; ExportReportItem checks for
            // null before calling.
            string baseFolder = ((ISheet)_reportSheet).Name;
            fileName = baseFolder;
            if (!String.IsNullOrEmpty(info.FullName))
            {
                fileName = info.FullName + " - " + baseFolder;
            }
            else if (!String.IsNullOrEmpty(info.ID))
            {
                fileName = info.ID + " - " + baseFolder;
            }
            else
            {
                fileName = Instance.Workspace.Recording.Storage.RecordingName + " - " + baseFolder;
            }

            if (duplicates > 0)
            {
                fileName += " " + duplicates.ToString();
            }

            if (_reportSheet != null)
            {
                // Only the name part goes through Utilities.GetValidFileName with "_"; path itself
                // is used as given.
                path += "\\" + Utilities.GetValidFileName(fileName, "_");
                // A format with no case here gets no extension.
                switch (_exportFormat)
                {
                    case ExportFormat.Pdf:
                        path += ".pdf";
                        break;
                    case ExportFormat.Text:
                        path += ".txt";
                        break;
                    case ExportFormat.Excel:
                        path += ".xls";
                        break;
                    case ExportFormat.Html:
                        path += ".html";
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// Exports the created report
        /// </summary>
        /// <param name="path">The path of the file with the exported information.</param>
        public void ExportReportItem(string path)
        {

            if (_reportSheet != null)
            {
                int i = 0;
                string fileName = GetFileName(path, 0);

                // Tries "Summary.pdf", then "Summary 1.pdf", "Summary 2.pdf" and so on, so a file
                // that already exists under a tried name is left alone.
                while (File.Exists(fileName))
                {
                    i++;
                    fileName = GetFileName(path, i);
                }

                _reportSheet.Export(fileName);
            }
        }

        /// <summary>
        /// Generates a specefic report
        /// </summary>
        public void GenerateReportItem()
        {
            try
            {
                // The first report whose Name equals ReportID, ignoring case under the current
                // culture, is displayed through the workspace and kept if it is an
                // IPrintableSheet. Any exception is swallowed and leaves _reportSheet unchanged.
                var reportstemps = Instance.Workspace.Application.ReportManager.Reports;

                foreach (var reportstemp in reportstemps)
                {
                    if (String.Compare(reportstemp.Name, _reportID, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        _reportSheet = Instance.Workspace.DisplayReport(Instance.Workspace.Application.ReportManager.GetReportTemplate(reportstemp), true) as IPrintableSheet;
                        return;
                    }
                }
            }
            catch
            {
            }
        }


        public bool ExportReports
        {
            get { return _exportReport; }
            set
            {
                // Marks the task dirty only when the value actually changes; the other setters
                // mark it on every assignment.
                if (_exportReport != value)
                {
                    _exportReport = value;
                    MarkDirty();
                }
            }
        }

        public string ReportID
        {
            get { return _reportID; }
            set
            {
                _reportID = value;
                MarkDirty();
            }
        }

        public string ReportName
        {
            get { return _reportName; }
            set
            {
                _reportName = value;
                MarkDirty();
            }
        }

        public ExportFormat ExportFormat
        {
            get { return _exportFormat; }
            set
            {
                _exportFormat = value;
                MarkDirty();
            }
        }

        public override void Save(XmlWriter writer)
        {
            base.Save(writer);

            // Convert.ToString writes "True" or "False", which Convert.ToBoolean in Load reads
            // back.
            writer.WriteElementString("ExportReport", Convert.ToString(_exportReport));
            writer.WriteElementString("ReportID", _reportID);
            writer.WriteElementString("ReportName", _reportName);
            writer.WriteElementString("ExportFormat", _exportFormat.ToString());
        }

        /// <summary>
        /// Missing elements leave fields unchanged. Fields are set directly, so loading does not
        /// call MarkDirty. Convert.ToBoolean and Enum.Parse throw on text they cannot read.
        /// </summary>
        public override void Load(XmlNode node)
        {
            base.Load(node);

            if (node["ExportReport"] != null)
            {
                _exportReport = Convert.ToBoolean(node["ExportReport"].InnerText);
            }

            if (node["ReportName"] != null)
            {
                this._reportName = node["ReportName"].InnerText;
            }

            if (node["ReportID"] != null)
            {
                _reportID = node["ReportID"].InnerText;
            }

            if (node["ExportFormat"] != null)
            {
                _exportFormat = (ExportFormat)Enum.Parse(typeof(ExportFormat), node["ExportFormat"].InnerText);
            }
        }

        public override string PluginID
        {
            get
            {
                // Reads the ID, "GenerateReportTask", from a new plugin instance so the value is
                // defined in one place.
                return new GenerateReportTaskPlugin().ID;
            }
        }

        protected override void OnCompleted()
        {
            
        }

        protected override void OnReset()
        {
            
        }

        protected override void OnStopped()
        {
            
        }

        protected override void OnContinue()
        {
            
        }
    }
}
