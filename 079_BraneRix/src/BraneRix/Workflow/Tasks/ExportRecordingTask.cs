/*
 * Workflow task that exports the loaded recording through a recording-export plugin chosen by
 * FileFormatID. When started, it builds the target path from either its own ExportPath or the
 * workflow instance's export path. It then asks the plugin for an export object and hands it the
 * recording info, the signals and the active period. The format ID, location flag and path are
 * copied by the copy constructor and persisted by Save and Load, and the label shows the chosen
 * plugin's name.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.ComponentModel;
using BraneRix.Statistics;
using BraneRix.UI.Forms;
// the program's (new API) plugins and recording exports
using IPlugin = Lorvitor.ComponentModel.IPlugin;
using IRecordingExportPlugin = Lorvitor.ComponentModel.IRecordingExportPlugin;
using IRecordingExport = Lorvitor.ComponentModel.IRecordingExport;
using RecordingExportCaps = Lorvitor.ComponentModel.RecordingExportCaps;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class ExportRecordingTask: BraneRix.ComponentModel.WorkflowTask, BraneRix.ComponentModel.IWorkDone
    {
        public ExportRecordingTask()
        {
        }

        public ExportRecordingTask(ExportRecordingTask other)
            : base(other)
        {
            ExportPath = other.ExportPath;
            FileFormatID = other.FileFormatID;                       
            ExportToSpecficLocation = other.ExportToSpecficLocation;
        }

        /// <summary>
        /// Identifies the plugin to look up; if no plugin matches, or the match is not a
        /// recording-export plugin, nothing is exported.
        /// </summary>
        public string FileFormatID { get; set; }
        /// <summary>
        /// When true, ExportPath is used as the folder; otherwise the workflow instance's export
        /// path is used.
        /// </summary>
        public bool ExportToSpecficLocation { get; set; }
        public string ExportPath { get; set; }

        public override WorkflowTask Clone()
        {
            return new ExportRecordingTask(this);
        }

        public override string Label
        {
            // The label is a fixed prefix, a colon, a line break and the plugin name from
            // GetTaskLabel.
            get { return string.Format("{0}:{1}{2}", StringTable.tz(2104459690), Environment.NewLine, GetTaskLabel()); }
        }

        private object GetTaskLabel()
        {
            // Empty while the task has no workflow instance, or when no plugin matches
            // FileFormatID.
            if (base.Instance != null)
            {
                IPlugin plugin = base.Instance.Workspace.Application.Plugins.Find(FileFormatID);
                return plugin == null ? string.Empty : plugin.Name;
            }
            else return string.Empty;
        }

        public override void Save(System.Xml.XmlWriter writer)
        {
            base.Save(writer);
            writer.WriteElementString("ExportRecording_FormatID", FileFormatID);
            // Writes the literal True or False, which Load compares against exactly.
            writer.WriteElementString("ExportRecording_ExportToSpecificPath", this.ExportToSpecficLocation?"True":"False");
            writer.WriteElementString("ExportRecording_Path", ExportPath);
        }

        public override void Load(System.Xml.XmlNode node)
        {
            base.Load(node);
            // Each element is optional; a missing element leaves its property at its current
            // value.
            if (node["ExportRecording_FormatID"] != null) FileFormatID = node["ExportRecording_FormatID"].InnerText;
            // Only the exact text True sets the flag; any other text, such as true, clears it.
            if (node["ExportRecording_ExportToSpecificPath"] != null)  this.ExportToSpecficLocation = node["ExportRecording_ExportToSpecificPath"].InnerText == "True";
            if (node["ExportRecording_Path"] != null)  ExportPath = node["ExportRecording_Path"].InnerText;
        }

        protected override bool OnStarted()
        {
            // Nothing is exported when no workspace is loaded, but the method still returns the
            // instance's IsAutomatic value.
            if (base.Instance.Workspace.IsLoaded)
            {
                IPlugin plugin = base.Instance.Workspace.Application.Plugins.Find(FileFormatID);
                if (plugin != null && (plugin is IRecordingExportPlugin))
                {
                    IRecordingExportPlugin export = plugin as IRecordingExportPlugin;
                    string dir = ExportToSpecficLocation ? ExportPath : base.Instance.ExportPath;
                    // Tests the SingleFile capability bit. A single-file exporter gets a file
                    // path: folder out, recording rec1 and extension .ext give out\rec1.ext. Any
                    // other exporter gets a folder, out\rec1.
                    if ((export.Caps & RecordingExportCaps.SingleFile) == RecordingExportCaps.SingleFile)
                    {
                        dir = System.IO.Path.Combine(dir, this.Instance.Workspace.Recording.Storage.RecordingName + export.Extension);
                    }
                    else
                    {
                        dir = System.IO.Path.Combine(dir, this.Instance.Workspace.Recording.Storage.RecordingName);
                        // Creates the folder if needed; any error is swallowed and the export
                        // still runs against that path.
                        try { System.IO.Directory.CreateDirectory(dir); } catch { }
                    }
                    IRecordingExport exp = export.CreateExport();
                    // Passes the recording info, all signals, no markers, the active period and
                    // null for the last argument.
                    exp.Export(dir, this.Instance.Workspace.Recording.Info, this.Instance.Workspace.Recording.Signals.ToArray(), (Lorvitor.ComponentModel.Marker[])null, this.Instance.Workspace.Periods.Active, null);
                }
            }
            // The started result follows the instance's IsAutomatic flag instead of being fixed at
            // true as in the clear tasks.
            return base.Instance.IsAutomatic;
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void OnContinue() { }
        protected override void OnStopped() { }

        public override string PluginID
        {
            get 
            {
                return new ExportRecordingTaskPlugin().ID;
            }
        }

        /// <summary>
        /// Satisfies IWorkDone with an empty body, so a finished work item has no effect on this
        /// task.
        /// </summary>
        public void WorkDone(object workItem)
        {
        }
    }   
}
