/*
 * Connects the application to a VLink scheduling exchange. Incoming messages picked in a dialog
 * become entries in a local schedule store, and finished studies are published as PDF reports plus
 * an XML parameter file. Each operation reloads VLinkSettings from the constructor's settings
 * properties and opens the schedule store afresh at VLinkConstants.GetVLinkDBPath(), so only the
 * two subject lists persist between calls. PublishResults exports the reports before the
 * parameters so their paths can be written into the XML. Lifecycle hooks check for incoming
 * messages at startup and publish on close when the settings ask for it.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUI;
using BraneRix.DataEngine;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using SystemUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace BraneRix.VLINKInterface
{
    public partial class VLinkDataExchange : IDataExchange
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(VLinkDataExchange));

        private readonly IApplication _application;
        private readonly SettingsProperties _applicationSettingsProperties;
        /// <summary>
        /// Filled only by InitializeInput from entries whose StudyType is "Recording"; the
        /// properties below hand out array copies, so callers cannot change these lists.
        /// </summary>
        private readonly List<IScheduledSubject> _scheduledSubjects = new List<IScheduledSubject>();
        /// <summary>
        /// Entries with StudyType "Review" go here; entries of any other study type are kept in
        /// neither list.
        /// </summary>
        private readonly List<IScheduledSubject> _reviewSubjects = new List<IScheduledSubject>();
        public VLinkDataExchange(IApplication application,SettingsProperties applicationSettingsProperties)
        {
            // With a null application the constructor returns early and neither field is assigned,
            // so both stay null.
            if (application == null)
                return;
            _application = application;
            _applicationSettingsProperties = applicationSettingsProperties;
        }

        public string Name
        {
            get { return "HL7 Interface"; }
        }

        public IScheduledSubject[] ScheduledSubjects
        {
            get { return _scheduledSubjects.ToArray(); }
        }

        public IScheduledSubject[] ReviewSubjects
        {
            get { return _reviewSubjects.ToArray(); }
        }

        public void InitializeInput()
        {
            // Every call reads the store from disk and drops stale records before the loaded
            // entries are turned into subjects.
            VLinkSchedules schedules = new VLinkSchedules(VLinkConstants.GetVLinkDBPath());
            schedules.Load();
            schedules.RemoveStaleRecords();

            // Both lists are cleared first so repeated calls replace the subjects rather than
            // append to them.
            _scheduledSubjects.Clear();
            _reviewSubjects.Clear();

            foreach (VLinkScheduleEntry entry in schedules.Entries)
            {
                // The comparison ignores case under the current culture, so "recording" also
                // matches; a null or unknown study type falls through both branches.
                if (string.Compare(entry.StudyType,"Recording",StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _scheduledSubjects.Add(new VLinkScheduledSubject(entry.SubjectInfo, entry.LastUpdate, entry.ScheduleDate));
                }
                else if (string.Compare(entry.StudyType, "Review", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _reviewSubjects.Add(new VLinkScheduledSubject(entry.SubjectInfo, entry.LastUpdate, entry.ScheduleDate));
                }
            }
        }

        /// <summary>
        /// Scheduling and reviewing a subject both just delete its schedule entry.
        /// </summary>
        public void SubjectScheduled(ISubjectInfo subject)
        {
            RemoveSubject(subject);
        }

        public void SubjectReviewed(ISubjectInfo subject)
        {
            RemoveSubject(subject);
        }

        public void RemoveSubject(ISubjectInfo subject)
        {
            VLinkSchedules schedules = new VLinkSchedules(VLinkConstants.GetVLinkDBPath());
            schedules.Load();
            // The entry key is the subject's StudyNumber custom field; if the subject has none,
            // nothing is removed and the store is not saved.
            IPatientField studyField = subject.CustomFields.FindField("StudyNumber", subject.SubjectGuid);

            if (studyField != null)
            {
                schedules.RemoveEntry(studyField.Value);
                schedules.Save();
            }
        }

        public void PublishResults(IWorkspace workspace)
        {
            try
            {
                // Settings are loaded before the dialog opens so the exports use the current
                // configuration.
                VLinkSettings settings = new VLinkSettings();
                settings.Load(_applicationSettingsProperties);
                using (VLinkPublishDialog dlg = new VLinkPublishDialog(workspace))
                {
                    // The workspace's window, if it provides one, owns both the dialog and the
                    // message boxes.
                    IWin32Window window = workspace.GetService(typeof (IWin32Window)) as IWin32Window;
                    if (dlg.ShowDialog(window) == DialogResult.OK)
                    {
                        // The published flag and a compact ISO timestamp are set before any export
                        // runs, so they stay set even if an export then throws.
                        workspace.Properties.SetBoolValue("VLink.Published", true);
                        workspace.Properties.SetStringValue("VLink.PublishedDate", DateTime.Now.ToCompactISOString());

                        // Order matters: ExportReports adds each PDF path to settings, and
                        // ExportParameters reads those paths for the ReportFile entries.
                        ExportReports(dlg.ReportExports, settings, workspace);
                        ExportParameters(settings, workspace);
                        MessageBoxEx.Show(window, Strings.VLink_StudyExportSuccessfully);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading settings, the dialog or the exports is shown to the
                // user with its message instead of propagating.
                MessageBoxEx.Show(
                    workspace.GetService(typeof (IWin32Window)) as IWin32Window,
                    Strings.VLink_PublishFailed + ex.Message);
            }
        }

        // Written from its callers (called by PublishResults): each chosen report sheet is exported as a PDF
        // into the report location (the output folder when none is set), named by the reports' file-name pattern with
        // [ReportTitle] as the sheet's name, and its path kept for the parameter file's ReportFile/ReportID entries.
        private void ExportReports(ISheet[] reports, VLinkSettings settings, IWorkspace workspace)
        {
            string folder = string.IsNullOrEmpty(settings.ReportLocation) ? settings.OutputFolder : settings.ReportLocation;
            foreach (var report in reports.OfType<IReportSheet>())
            {
                // TextFieldParser fills the workspace's field values into the pattern, then
                // invalid file-name characters become "_" before a free .pdf path is chosen.
                string pattern = (settings.ReportsFileName ?? string.Empty).Replace("[ReportTitle]", ((ISheet)report).DisplayName);
                string path = GetValidFileName(folder, Lorvitor.SystemUtilities.FileSystemUtils.GetValidFileName(new TextFieldParser().ProcessString(pattern, workspace), "_"));
                // An empty path means all 100 candidate names already exist; that report is
                // skipped and its path is not recorded.
                if (string.IsNullOrEmpty(path)) continue;
                report.Export(path);
                settings.AddReportPath(path);
            }
        }

        private void ExportParameters(VLinkSettings settings, IWorkspace workspace)
        {
            // Nothing is written when the output folder does not exist, and no attempt is made to
            // create it.
            string outputFolder = settings.OutputFolder;
            if (Directory.Exists(outputFolder))
            {
                try
                {
                    // The parameter file name is itself a field pattern expanded against the
                    // workspace, and ".xml" is appended to it.
                    string parameterFile = new TextFieldParser().ProcessString(settings.ParametersFileName, workspace);
                    XmlTextWriter writer = new XmlTextWriter(Path.Combine(outputFolder, parameterFile + ".xml"), Encoding.UTF8);

                    // Output shape: a Parameters root holding one element per parameter, then
                    // ReportFile/ReportID pairs, then InterpNotes.
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Parameters");

                    // Write out the parameters
                    foreach (string parameterId in settings.Parameters)
                    {
                        // Failures are caught and logged per parameter, so one bad parameter does
                        // not stop the rest.
                        try
                        {
                            IParameter parameter = workspace.Application.Parameters.Get(parameterId);
                            if (parameter != null)
                            {
                                // Get name and value
                                string parameterName = parameter.GetName();
                                // The parameter's name is used directly as the XML element name,
                                // and a parameter whose value string is null is left out.
                                string value = ApplicationParameterTranslator.GetValueAsString(parameter, workspace, null,
                                    null);

                                // Handle null value
                                if (value != null)
                                    writer.WriteElementString(parameterName, value);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Failed to export parameter with VLink", ex);
                        }
                    }

                    // Report ids
                    if (settings.ReportPaths.Length > 0)
                    {
                        foreach (string reportPath in settings.ReportPaths)
                        {
                            writer.WriteElementString("ReportFile", reportPath);
                            // ReportID is the PDF name without its extension; for example,
                            // C:\out\Sleep_1.pdf gives Sleep_1.
                            writer.WriteElementString("ReportID", Path.GetFileNameWithoutExtension(reportPath));
                        }
                    }

                    // Any exception here only leaves out the InterpNotes element; the rest of the
                    // document is still finished below.
                    try
                    {
                        string interpNotes;
                        // Notes that start with the RTF header have their fields replaced and are
                        // then reduced to plain text through a RichTextBox; other notes are
                        // written as they are.
                        if (workspace.Recording.Info.InterpretationNotes.StartsWith(@"{\rtf1"))
                        {
                            interpNotes = workspace.Recording.Info.InterpretationNotes
                                                   .ReplaceFieldsWithValues(workspace);
                            interpNotes = new RichTextBox { Rtf = interpNotes }.Text;
                        }
                        else
                            interpNotes = workspace.Recording.Info.InterpretationNotes;
                        writer.WriteElementString("InterpNotes", interpNotes);
                    }
                    catch
                    {
                        // Ignore
                    }

                    // Ending the root element and the document before Close flushes a complete
                    // file.
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
                catch
                {
                    // Ignore
                }
            }
        }

        /// <summary>
        /// Strips hyphens and keeps at most the first 12 characters; for example,
        /// "1234-5678-9012-3456" becomes "123456789012".
        /// </summary>
        private string GetReportID(string recId)
        {
            string id = recId.Replace("-", "");
            if (id.Length > 12)
                return id.Substring(0, 12);
            return id;
        }

        private string GetValidFileName(string basepath, string fileName)
        {
            // Tries name.pdf, then name_1.pdf through name_99.pdf, and returns the first path with
            // no existing file; if Report.pdf and Report_1.pdf exist, the result is Report_2.pdf.
            for (int i = 0; i < 100; i++)
            {
                string filePath = i > 0 ? Path.Combine(basepath,string.Format("{0}_{1}.pdf", fileName, i)) : Path.Combine(basepath, fileName + ".pdf");
                if (!File.Exists(filePath))
                    return filePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs synchronously around a modal dialog and returns an already completed task.
        /// </summary>
        public Task CheckIncoming(IApplication application, IWorkspace workspace)
        {
            VLinkSettings settings = new VLinkSettings();
            settings.Load(_applicationSettingsProperties);

            using (VLinkIncomingMessagesDialog dlg = new VLinkIncomingMessagesDialog(_application, settings))
            {
                // The first open workspace's window owns the dialog; with no workspace open, the
                // dialog has no owner.
                IWin32Window owner = null;
                if (application.Workspaces.Length > 0)
                    owner = _application.Workspaces[0].GetService(typeof (IWin32Window)) as IWin32Window;
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    // Schedule study
                    VLinkSchedules schedules = new VLinkSchedules(VLinkConstants.GetVLinkDBPath());
                    // The store is loaded once, each chosen row is added to it, and it is saved
                    // once after all rows.
                    schedules.Load();

                    foreach (DataGridViewRow row in dlg.GetScheduledRows())
                    {
                        ScheduleSubject(row, settings, schedules);
                    }

                    schedules.Save();

                    // Settings are written back after the store, and only when the dialog returned
                    // OK.
                    settings.Save(_applicationSettingsProperties);
                }
            }

            return Task.CompletedTask;
        }

        private void ScheduleSubject(DataGridViewRow row, VLinkSettings settings, VLinkSchedules schedules)
        {
            // A fresh workspace collects this row's mapped values, and its SubjectInfo becomes the
            // new entry's subject.
            Workspace workspace = new Workspace(true, _application);

            // Go through the main mapping
            foreach (VLinkMapping mapping in settings.Mappings)
            {
                // Each mapping writes through the first writable parameter kind it matches, in
                // this order: workspace, subject-info settings, then subject info. Exceptions are
                // swallowed so one failed mapping does not stop the others.
                try
                {
                    IParameter parameter = _application.Parameters.Get(mapping.MapsTo);

                    // Set workspace parameter
                    IWritableWorkspaceParameter workspaceParameter = parameter as IWritableWorkspaceParameter;
                    if (workspaceParameter != null)
                    {
                        object value = GetValue(row, mapping);
                        // A null value skips the mapping; GetValue returns null only when a
                        // converter produces it.
                        if (value == null)
                            continue;
                        workspaceParameter.SetValue(workspace, value);
                        continue;
                    }

                    IWriteableSubjectInfoSettingsParameter subjectParameter = parameter as IWriteableSubjectInfoSettingsParameter;
                    if (subjectParameter != null)
                    {
                        object value = GetValue(row, mapping);
                        if (value == null)
                            continue;
                        subjectParameter.SetValue(workspace.SubjectInfo, workspace.Application.Settings, value);
                        continue;
                    }

                    IWriteableSubjectInfoParameter subjectInfoParameter = parameter as IWriteableSubjectInfoParameter;
                    if (subjectInfoParameter != null)
                    {
                        object value = GetValue(row, mapping);
                        if (value == null)
                            continue;
                        subjectInfoParameter.SetValue(workspace.SubjectInfo, value);
                        continue;
                    }
                }
                catch
                {
                }
            }

            string studyId = null;

            // Without a StudyNumber parameter, or when the study number is empty, the row is not
            // scheduled.
            IParameter studyIdParameter = _application.Parameters.Get("StudyNumber");
            if (studyIdParameter == null)
                return;

            // Get study id
            studyId = ApplicationParameterTranslator.GetValueAsString(studyIdParameter, workspace, null, null);
            if (string.IsNullOrEmpty(studyId))
                return;

            // Check if id is already scheduled
            VLinkScheduleEntry entry = schedules.FindEntry(studyId);
            // A study number that is already in the store is left unchanged, so duplicates across
            // rows or messages are ignored.
            if (entry != null)
                return;

            // The study type comes from the row's first cell, and InitializeInput later uses it to
            // sort entries into recording or review subjects.
            entry = new VLinkScheduleEntry
                        {
                            LastUpdate = DateTime.Now,
                            StudyNumber = studyId,
                            StudyType = row.Cells[0].Value as string
                        };

            // Schedule date
            IParameter scheduleDateParameter = _application.Parameters.Get("ScheduleDate");
            if (scheduleDateParameter != null)
            {
                string dateValue =
                    ApplicationParameterTranslator.GetValue(scheduleDateParameter, workspace, null, null) as string;

                DateTime result;
                // The schedule date stays unset when ScheduleDate is missing, is not a string, or
                // does not parse under the current culture.
                if (!string.IsNullOrEmpty(dateValue) && DateTime.TryParse(dateValue, out result))
                {
                    entry.ScheduleDate = result;
                }
            }

            // The cast requires the workspace's subject info to be the concrete SubjectInfo type.
            entry.SubjectInfo = (SubjectInfo) workspace.SubjectInfo;
            schedules.AddEntry(entry, false);
        }

        /// <summary>
        /// Uses the converter named by the mapping when one exists, passing it the cell text (empty
        /// for a null cell); otherwise returns the cell text. Any exception, or a null cell without
        /// a converter, gives an empty string.
        /// </summary>
        private static object GetValue(DataGridViewRow row, VLinkMapping mapping)
        {
            try
            {
                VLinkDataConverter converter = VLinkDataConverterUtilities.GetConverter(mapping.Converter);
                if (converter != null)
                {
                    object value = row.Cells[mapping.Field].Value;
                    if (value == null)
                        value = string.Empty;
                    return converter.ConvertFrom(value.ToString());
                }
                else if (row.Cells[mapping.Field] != null && row.Cells[mapping.Field].Value != null)
                    return row.Cells[mapping.Field].Value.ToString();
            }
            catch
            {
            }
            return string.Empty;
        }

        public void RecordingOpening(IApplication application)
        {
            
        }

        public void RecordingOpened(IWorkspace workspace)
        {
        }

        public void RecordingClosing(IWorkspace workspace)
        {
            VLinkSettings settings = new VLinkSettings();
            settings.Load(_applicationSettingsProperties);

            // When publishing on close is enabled, the publish dialog appears while the recording
            // closes.
            if (settings.PublishWhenClosing)
            {
                PublishResults(workspace);
            }
        }

        public void RecordingClosed(IApplication application)
        {
        }

        public void ApplicationStarting(IApplication application)
        {
        }

        public async Task ApplicationLoaded(IApplication application)
        {
            VLinkSettings settings = new VLinkSettings();
            settings.Load(_applicationSettingsProperties);

            // The startup check is awaited with no workspace.
            if (settings.CheckAtStartup)
                await CheckIncoming(application, null);
        }

        public void ApplicationClosing(IApplication application)
        {
        }
    }
}
