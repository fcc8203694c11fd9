/*
 * Workflow task that, for automatic instances, builds a signal grid sheet from a named template
 * and exports it to a file. GenerateSignalGridItem finds the template by SignalGridName, creates a
 * sheet from it, names it after the template, adds it to the workspace's sheets and applies the
 * template. ExportSignalGridItem then chooses a file name not yet on disk through GetFileName and
 * exports the sheet as an IPrintableSheet. Output goes to the recording storage directory when
 * ExportToRecordingFolder is set, otherwise to the instance export path. SignalGridName,
 * ExportFormat and ExportToRecordingFolder are saved to XML and copied by Clone.
 */
using System;
using BraneRix.ComponentModel;
using System.IO;
using System.Xml;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class GenerateSignalGridTask : WorkflowTask
    {
        private string _signalGridName;
        private bool _exportToRecordingFolder;
        /// <summary>
        /// Set only by GenerateSignalGridItem and not copied by the copy constructor, so a clone
        /// has no sheet until it runs.
        /// </summary>
        private ISheet _signalGridSheet;
        /// <summary>
        /// Defaults to Text, so tasks saved without an ExportFormat element export as .txt.
        /// </summary>
        private ExportFormat _exportFormat = ExportFormat.Text;

        public GenerateSignalGridTask()
        {
        }

        public GenerateSignalGridTask(string signalGridName)
        {
            _signalGridName = signalGridName;
        }

        public GenerateSignalGridTask(GenerateSignalGridTask other)
            : base(other)
        {
            this._signalGridName = other._signalGridName;
            this._exportFormat = other._exportFormat;
            this._exportToRecordingFolder = other._exportToRecordingFolder;
        }

        public event EventHandler SignalGridStatusChanged;
        
        public override WorkflowTask Clone()
        {
            return new GenerateSignalGridTask(this);
        }
        
        /// <summary>
        /// For non-automatic instances it returns false without generating or exporting anything.
        /// </summary>
        protected override bool OnStarted()
        {
            if (base.Instance.IsAutomatic)
            {
                GenerateSignalGridItem();
                ExportSignalGridItem(_exportToRecordingFolder ? base.Instance.Workspace.Recording.Storage.Directory : base.Instance.ExportPath);
                return true;
            }
            return false;
        }

        public override string Label
        {
            get
            {
                return string.Format("{0}{1}({2})", LabelStrings.SignalGrid_Object_Label(), Environment.NewLine, this._signalGridName);
            }
        }

        /// <summary>
        /// Builds names as the report task does: subject full name, else subject ID, else recording
        /// name, then " - ", the sheet name and a counter when duplicates &gt; 0. Csv gives .csv
        /// and Excel gives .xlsx; formats with no case get no extension.
        /// </summary>
        private string GetFileName(string path, int duplicates)
        {
            string fileName;
            ISubjectInfo info = Instance.Workspace.Recording.Info.SubjectInfo;

            // Requires _signalGridSheet to be set; ExportSignalGridItem checks it before calling.
            string baseFolder = _signalGridSheet.Name;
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

            if (_signalGridSheet != null)
            {
                path += "\\" + Utilities.GetValidFileName(fileName, "_");
                switch (_exportFormat)
                {
                    case ExportFormat.Csv:
                        path += ".csv";
                        break;
                    case ExportFormat.Text:
                        path += ".txt";
                        break;
                    case ExportFormat.Excel:
                        path += ".xlsx";
                        break;
                    case ExportFormat.Html:
                        path += ".html";
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// Exports the created signalGrid
        /// </summary>
        /// <param name="path">The path of the file with the exported information.</param>
        public void ExportSignalGridItem(string path)
        {

            if (_signalGridSheet != null)
            {
                int i = 0;
                string fileName = GetFileName(path, 0);

                // Tries "<name>.ext", then "<name> 1.ext", "<name> 2.ext" and so on until no file
                // with that name exists.
                while (File.Exists(fileName))
                {
                    i++;
                    fileName = GetFileName(path, i);
                }

                ((IPrintableSheet)_signalGridSheet).Export(fileName);
            }
        }

        /// <summary>
        /// Generates a specefic signalGrid
        /// </summary>
        public void GenerateSignalGridItem()
        {
            // If no template has this name, or the template creates no sheet, _signalGridSheet
            // keeps its previous value, and nothing is exported while it is null.
            ISheetTemplate template = Instance.Workspace.Application.Templates.FindTemplate(_signalGridName);

            if (template != null)
            {
                ISheet signalgridsheet = template.CreateSheet(Instance.Workspace);
                if (signalgridsheet != null)
                {
                    // The sheet takes the template's name, which GetFileName later uses; sheets
                    // that implement ITemplateSheet also record the template ID in BasedOnSheet.
                    signalgridsheet.Name = template.Name;
                    if (signalgridsheet is ITemplateSheet)
                        (signalgridsheet as ITemplateSheet).BasedOnSheet = template.ID;

                    // The sheet is added to the workspace before the template is applied to it.
                    Instance.Workspace.Sheets.Add(signalgridsheet, false);
                    template.Apply(signalgridsheet);
                    _signalGridSheet = signalgridsheet;
                }
            }
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void OnContinue()
        {
        }

        protected override void OnStopped()
        {
        }

        public string SignalGridName
        {
            get { return _signalGridName; }
            set
            {
                _signalGridName = value;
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

        public bool ExportToRecordingFolder
        {
            get { return _exportToRecordingFolder; }
            set
            {
                _exportToRecordingFolder = value;
                MarkDirty();
            }
        }
        public override void Save(XmlWriter writer)
        {
            base.Save(writer);

            writer.WriteElementString("SignalGridName", _signalGridName);
            writer.WriteElementString("ExportFormat", _exportFormat.ToString());
            // Written in lower case; Load treats only the exact text "true" as true, so "True" or
            // any other text loads as false.
            writer.WriteElementString("ExportToRecordingFolder", _exportToRecordingFolder ? "true" : "false");
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);

            if (node["SignalGridName"] != null)
            {
                this._signalGridName = node["SignalGridName"].InnerText;
            }

            if (node["ExportFormat"] != null)
            {
                // Enum.Parse throws ArgumentException on text that names no ExportFormat member.
                _exportFormat = (ExportFormat)Enum.Parse(typeof(ExportFormat), node["ExportFormat"].InnerText);
            }

            if (node["ExportToRecordingFolder"] != null)
            {
                _exportToRecordingFolder = node["ExportToRecordingFolder"].InnerText == "true";
            }
        }

        public override string PluginID
        {
            get
            {
                // Reads the ID, "GenerateSignalGridTask", from a new plugin instance.
                return new GenerateSignalGridTaskPlugin().ID;
            }
        }
    }
}
