/*
 * Reads GDT exchange files from a configured input folder into lists of subjects to schedule or to
 * review. It also writes the open recording's results back out as a GDT file. InitializeInput and
 * CheckIncoming reload settings and rescan the folder, refilling _scheduledSubjects and
 * _reviewSubjects; ScheduledSubjects and ReviewSubjects copy those lists out as new arrays on
 * every read. CheckIncoming then shows a task dialog to record, download, review or clear entries,
 * and SubjectScheduled, SubjectReviewed and RemoveSubject delete a handled input file when
 * RemoveGDTFileAfterImport is set. PublishResults assembles one GDTFile from patient, recording,
 * software, custom field, table, parameter and report data and saves it under a name from
 * GetFirstFreeEntry.
 */
namespace BraneRix.GDTInterface
{
    using Lorvitor.ApplicationModel;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;
    using Lorvitor.ComponentModel.RecordingLibrary;
    using Lorvitor.ParameterLibrary;
    using Lorvitor.SystemUI;
    using Lorvitor.SystemUtilities;
    using BraneRix.DataEngine;
    using BraneRix.UI.Core;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using CommonStrings = Lorvitor.CommonStrings;

    /// <summary>
    /// Settings live in one GDTSettings instance that LoadSettings refills. InitializeInput,
    /// PublishResults and CheckIncoming call it first, so a changed configuration takes effect on
    /// the next such call without a new object.
    /// </summary>
    public class GDTDataExchange : IDataExchange
    {
        private readonly IApplication _application;
        /// <summary>
        /// Created once with the object and reloaded in place by every LoadSettings call.
        /// </summary>
        private readonly GDTSettings _settings = new GDTSettings();
        /// <summary>
        /// One table name per line of ExportTables. It stays null when the object is constructed
        /// without an application, because LoadSettings then loads nothing.
        /// </summary>
        private string[] _exportedTableElements;
        private string[] _exportedParameters;
        private readonly SettingsProperties _applicationSettingsProperties;
        /// <summary>
        /// Entries from the latest scan whose file asks for a new study. LoadGDTSchedules clears
        /// the list at the start of every scan.
        /// </summary>
        private readonly List<GDTInputFileEntry> _scheduledSubjects = new List<GDTInputFileEntry>();
        /// <summary>
        /// Entries offered for review. With AllowReviewForAllMessages the same entry object is also
        /// in _scheduledSubjects, so a FileDateTime changed by AddReviewSubject shows through both
        /// lists.
        /// </summary>
        private readonly List<GDTInputFileEntry> _reviewSubjects = new List<GDTInputFileEntry>();

        public GDTDataExchange(IApplication application, SettingsProperties applicationSettingsProperties)
        {
            // With no application the constructor stores nothing and skips loading. The null check
            // inside LoadSettings then keeps later calls from loading settings either.
            if (application == null)
            {
                return;
            }

            _application = application;
            _applicationSettingsProperties = applicationSettingsProperties;
            LoadSettings();
        }

        private void LoadSettings()
        {
            if (_application != null)
            {
                // Both export settings hold one name per line. Splitting on CRLF with empty
                // entries removed turns "A\r\n\r\nB" into ["A","B"], while lines ended by a bare
                // "\n" stay joined in one item.
                _settings.Load(_applicationSettingsProperties);
                _exportedParameters = _settings.ExportParameters.Split(
                    new[] { "\r\n" },
                    StringSplitOptions.RemoveEmptyEntries);
                _exportedTableElements = _settings.ExportTables.Split(
                    new[] { "\r\n" },
                    StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private void LoadGDTSchedules()
        {
            // Both lists are rebuilt from scratch on every scan, so entries whose files have
            // disappeared since the last scan drop out.
            _scheduledSubjects.Clear();
            _reviewSubjects.Clear();

            // A configured folder that does not exist yet is created, and the scan stops there
            // because the new folder holds no files; both lists stay empty.
            if (!string.IsNullOrEmpty(_settings.InputFolder)&& !System.IO.Directory.Exists(_settings.InputFolder))
            {
                System.IO.Directory.CreateDirectory(_settings.InputFolder);
                return;
            }

            // Every candidate path is handed to LoadScheduledSubject, which decides on its own
            // whether the file counts.
            foreach (string inputFilename in GetGDTFileNames())
            {
                LoadScheduledSubject(inputFilename);
            }
        }

        /// <summary>
        /// Collects candidate input paths without opening them. LoadScheduledSubject and
        /// GetGDTFiles each parse the files again and decide which ones count.
        /// </summary>
        private string[] GetGDTFileNames()
        {
            var fileNames = new List<string>();

            // if we're using sender and receiver ID's then import all files in the folder regardless of extension
            if (_settings.EnableSenderAndReceiverID)
            {
                fileNames.AddRange(System.IO.Directory.GetFiles(_settings.InputFolder, "*.*"));
            }
            else
            {
                // Without sender and receiver IDs, only the exact name InputFilename plus ".gdt"
                // matches, e.g. "orders.gdt" when InputFilename is "orders".
                fileNames.AddRange(System.IO.Directory.GetFiles(_settings.InputFolder, _settings.InputFilename + ".gdt"));

                if (_settings.ContinuousExtensions)
                {
                    // The numbered pattern is written in regular-expression form: an escaped dot
                    // followed by three digits, so a name like "orders.001" fits. These are the
                    // same .001 to .099 style names that GetFirstFreeEntry produces on export.
                    fileNames.AddRange(FileReader.FindFiles(_settings.InputFolder, _settings.InputFilename + "\\.\\d\\d\\d\\b"));
                }
            }

            return fileNames.ToArray();
        }

        /// <summary>
        /// Parses one input file and, if it qualifies, wraps its subject in a GDTInputFileEntry and
        /// adds it to the scheduled list, the review list or both. Files that fail to open or do
        /// not qualify are skipped silently and stay on disk.
        /// </summary>
        private void LoadScheduledSubject(string fileName)
        {
            var file = new GDTFile();
            if (file.Open(fileName, _settings.CharacterSet))
            {
                // Only files whose SentenceID entry marks a new-study or a review exchange go
                // further. Both tests read the same entry, so no file passes both.
                if (!IsNewStudyExchange(file) && !IsReviewExchange(file))
                {
                    // we're out of here
                    return;
                }

                // if we're using T3 and PMS ids then check the receiver ID
                if (_settings.EnableSenderAndReceiverID && !IsT3Exchange(file))
                {
                    // When sender and receiver IDs are enabled, a file whose receiver ID differs
                    // from the configured local GDT ID ends here, even if its sentence ID
                    // qualified.
                    return;
                }

                var info = SubjectInfoFromFile(file);
                // AddMappingsToSubjectInfo returns early on a null info itself, so it can run
                // before the null check below.
                AddMappingsToSubjectInfo(info, file);

                if (info != null)
                {
                    var inputEntry = new GDTInputFileEntry { SubjectInfo = info, Filename = fileName };
                    var fileInfo = new System.IO.FileInfo(fileName);
                    // The file's last write time is the default date for the entry.
                    // AddReviewSubject may replace it with a date read from the file's contents.
                    inputEntry.FileDateTime = fileInfo.LastWriteTime;
                    // A new-study file goes to the scheduled list. With AllowReviewForAllMessages
                    // the very same entry object is also passed to AddReviewSubject, whose date
                    // change then affects both lists.
                    if (IsNewStudyExchange(file))
                    {
                        _scheduledSubjects.Add(inputEntry);

                        if (_settings.AllowReviewForAllMessages)
                        {
                            AddReviewSubject(file, inputEntry);
                        }
                    }
                    else if (IsReviewExchange(file))
                    {
                        AddReviewSubject(file, inputEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Copies name/value pairs from the file into the subject's custom fields. Names sit at
        /// even IDs from 6330 to 6998 and values at the next odd ID, so entries 6330 "Ward" and
        /// 6331 "3B" add a field Ward with value 3B. A name without its value entry, or a value
        /// without its name, is ignored. ExportCustomProperties writes pairs in the same layout.
        /// </summary>
        private void AddMappingsToSubjectInfo(ISubjectInfo info, GDTFile file)
        {
            if ((info == null) || (file == null))
            {
                return;
            }

            for (int id = 6330; id < 7000; id += 2)
            {
                GDTEntry nameEntry = file.FindEntry(id);
                GDTEntry valueEntry = file.FindEntry(id + 1);

                if ((nameEntry != null) && (valueEntry != null))
                {
                    // The application's recording index is searched for a template by the field
                    // name. When none is found, a new text template is built with the name as both
                    // label and property ID.
                    IPatientFieldTemplate template = _application.RecordingIndexer.CustomFields.FindTemplate(nameEntry.Data);
                    IPatientField field = info.CustomFields.CreateField();
                    field.Value = valueEntry.Data;
                    field.PropertyID = nameEntry.Data;

                    if (template == null)
                    {
                        // field was not found, so we create a new template together with the parent setting
                        template = info.CustomFields.CreateFieldTemplate();
                        template.Label = nameEntry.Data;
                        template.PropertyID = nameEntry.Data;
                        template.Type = PatientFieldType.Text;
                        template.Category = "HIS (SAP)";
                        template.FieldSize = FieldSize.Medium;
                        template.TabGroupLabel = CommonStrings.Strings.Patient;
                    }

                    // The field is added with whichever template was found or just created, and
                    // its PropertyID carries the same name.
                    info.CustomFields.AddField(field, template);
                }
            }
        }

        /// <summary>
        /// Review entries are dated by the file's study date, or by its reading date when the study
        /// date is missing or unparsable. Only when neither gives a date is the last write time
        /// kept. DateTime.MinValue is the "no date" marker coming back from GetDate.
        /// </summary>
        private void AddReviewSubject(GDTFile file, GDTInputFileEntry inputEntry)
        {
            var datetime = GetDate(file, GDTEntry.Identifiers.StudyDate);
            if (datetime == DateTime.MinValue)
            {
                datetime = GetDate(file, GDTEntry.Identifiers.ReadingDate);
            }

            if (datetime != DateTime.MinValue)
            {
                inputEntry.FileDateTime = datetime;
            }

            _reviewSubjects.Add(inputEntry);
        }

        /// <summary>
        /// Returns DateTime.MinValue both when the entry is absent and when DateFromEntry yields
        /// null, so callers cannot tell the two cases apart.
        /// </summary>
        private DateTime GetDate(GDTFile file, int id)
        {
            GDTEntry datetime2Entry = file.FindEntry(id);
            if (datetime2Entry != null)
            {
                var date = GDTEntry.DateFromEntry(datetime2Entry);
                return date ?? DateTime.MinValue;
            }

            return DateTime.MinValue;
        }

        private bool IsT3Exchange(GDTFile file)
        {
            // Compares the file's receiver ID with the configured local ID using the current
            // culture and ignoring case.
            string receiverID = GDTEntry.StringFromEntry(file.FindEntry(GDTEntry.Identifiers.Receiver_GDT_ID));
            return string.Compare(receiverID, _settings.LorvitorGDTID, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        private bool IsReviewExchange(GDTFile file)
        {
            int action = GDTEntry.IntFromEntry(file.FindEntry(GDTEntry.Identifiers.SentenceID));
            // Only sentence ID 6311 counts as a review exchange.
            return action == 6311;
        }

        private bool IsNewStudyExchange(GDTFile file)
        {
            int action = GDTEntry.IntFromEntry(file.FindEntry(GDTEntry.Identifiers.SentenceID));
            // New-study exchanges are those with sentence ID 6302 or 6301.
            return action == 6302 || action == 6301;
        }

        /// <summary>
        /// Builds a subject from a file's patient entries and returns null only for a null file.
        /// Being public and static, it can be called without an instance.
        /// </summary>
        public static ISubjectInfo SubjectInfoFromFile(GDTFile file)
        {
            if (file != null)
            {
                var info = new SubjectInfo
                {
                    ID = GDTEntry.StringFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientNumber)),
                    IDIsReadOnly = true, // Read only for extra protection
                    SocialSecurity = GDTEntry.StringFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientSocialSecurity)),
                    LastName = GDTEntry.StringFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientName)),
                    FirstName = GDTEntry.StringFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientFirstName))
                };
                // Sex code 1 maps to Male and 2 to Female. Any other value leaves Gender at
                // whatever SubjectInfo sets by default.
                var gender = GDTEntry.IntFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientSex));

                if (gender == 1)
                {
                    info.Gender = GenderType.Male;
                }
                else if (gender == 2)
                {
                    info.Gender = GenderType.Female;
                }

                info.DateOfBirth = GDTEntry.DateFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientDoB));

                double length = GDTEntry.DoubleFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientHeight));
                // Non-negative heights are divided by 100, e.g. 180 in the file becomes 1.8, and
                // ExportSubjectInfo multiplies by 100 again. Negative values pass through
                // unchanged.
                info.Height = length >= 0 ? length / 100 : length;

                // Weight is taken as read, with no scaling.
                info.Weight = GDTEntry.DoubleFromEntry(file.FindEntry(GDTEntry.Identifiers.PatientWeight));

                return info;
            }

            return null;
        }

        #region IDataExchange Members

        public string Name => CommonStrings.Strings.GDTInterfaceName;

        /// <summary>
        /// Reloads settings first so that LoadGDTSchedules scans the currently configured folder
        /// and file names.
        /// </summary>
        public void InitializeInput()
        {
            LoadSettings();
            LoadGDTSchedules();
        }

        /// <summary>
        /// Every read builds a new array of new GDTScheduledSubject objects from the stored
        /// entries. Repeated reads in CheckIncoming therefore return distinct wrappers built from
        /// the same stored SubjectInfo objects.
        /// </summary>
        public IScheduledSubject[] ScheduledSubjects
        {
            get
            {
                var subjects = new List<IScheduledSubject>();
                foreach (GDTInputFileEntry fileEntry in _scheduledSubjects)
                {
                    var scheduledSubject = new GDTScheduledSubject(fileEntry.SubjectInfo, fileEntry.FileDateTime);
                    subjects.Add(scheduledSubject);
                }
                return subjects.ToArray();
            }
        }

        /// <summary>
        /// Deletes the input file of the first scheduled entry whose ID matches the subject's ID,
        /// ignoring case, and only when RemoveGDTFileAfterImport is set. The entry itself stays in
        /// _scheduledSubjects until the next scan.
        /// </summary>
        public void SubjectScheduled(ISubjectInfo subject)
        {
            if (!_settings.RemoveGDTFileAfterImport)
            {
                return;
            }

            string filename = string.Empty;
            foreach (GDTInputFileEntry entry in _scheduledSubjects)
            {
                if (string.Compare(entry.SubjectInfo.ID, subject.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    filename = entry.Filename;
                    break;
                }
            }

            // An unmatched subject leaves filename empty, so nothing is deleted. The Exists check
            // skips a file that has already been removed.
            if (!string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
        }

        /// <summary>
        /// Builds and saves the output file for the open recording, and does nothing without an
        /// OutputFolder. Any exception from any step lands in the catch below, which shows one
        /// generic warning.
        /// </summary>
        public void PublishResults(IWorkspace workspace)
        {
            try
            {
                // Settings are reloaded so the export lists, folders and version match the current
                // configuration.
                LoadSettings();
                if (!string.IsNullOrEmpty(_settings.OutputFolder))
                {
                    // A report can be attached only when GDTVersion is above zero; ExportReport
                    // repeats this test.
                    bool allowReportExport = _settings.GDTVersion > 0;
                    bool okToContinue = true;
                    ISheet sheetToExport = null;

                    IWin32Window parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

                    // The report dialog appears only when a report sheet exists. Cancelling it
                    // aborts the whole publish, while OK continues with whatever sheet the dialog
                    // returns as ExportReport.
                    if (allowReportExport && ReportsExist(workspace))
                    {
                        using (var dialog = new GDTPublishResultsDialog2(workspace))
                        {
                            if (dialog.ShowDialog(parent) == DialogResult.OK)
                            {
                                sheetToExport = dialog.ExportReport;
                            }
                            else
                            {
                                okToContinue = false;
                            }
                        }
                    }

                    if (okToContinue)
                    {
                        if (!System.IO.Directory.Exists(_settings.OutputFolder))
                        {
                            System.IO.Directory.CreateDirectory(_settings.OutputFolder);
                        }

                        ISubjectInfo info = workspace.Recording.Info.SubjectInfo;
                        var file = new GDTFile();

                        // Entries are appended in a fixed order: patient, recording, software,
                        // custom fields, tables, parameters and then report.
                        ExportSubjectInfo(file, info, workspace);
                        ExportRecordingInfo(workspace, file, workspace.Recording.Info, _settings.ExportTechnicianComments, _settings.ExportInterpretationNotes);
                        ExportSoftwareInfo(file);
                        ExportCustomProperties(file, info, workspace.Recording.Info);
                        ExportTables(file, _exportedTableElements, workspace);
                        ExportParameters(_exportedParameters, workspace, file);
                        ExportReport(file, workspace, sheetToExport);

                        // save file using first free name
                        string outputFilename = GetFirstFreeEntry(_settings.ContinuousExtensions, _settings.OutputFilename);
                        // With ContinuousExtensions the path is the first unused name from .001 to
                        // .099, or empty when none is free; otherwise it is always
                        // OutputFilename.gdt. An empty path skips the save.
                        if (!string.IsNullOrEmpty(outputFilename))
                        {
                            // Only the fixed .gdt name can already exist at this point, because
                            // the numbered search returns an absent path. The publish then stops
                            // before the success message and before the recording is marked as
                            // published.
                            if (System.IO.File.Exists(outputFilename))
                            {
                                MessageBoxEx.Show(parent, CommonStrings.Strings.GDT_Error_FileExists, CommonStrings.Strings.Warning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;

                            }

                            // The save receives the local and PmsGDTID identifiers, the character
                            // set and the GDT version from settings.
                            file.Save(outputFilename, _settings.LorvitorGDTID, _settings.PmsGDTID, _settings.CharacterSet, _settings.GDTVersion);
                        }

                        MessageBoxEx.Show(parent, CommonStrings.Strings.GDT_StudyResultsPublishedSuccessfully, CommonStrings.Strings.GDT_ExportResults, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Save info about if recording has been published
                        workspace.Properties.SetBoolValue("GDT.Published", true); // Store this to it's easier to track whether a recording has been published
                        // The publish time is stored beside the flag, and Save persists both.
                        // RecordingClosing reads GDT.Published to decide whether to prompt.
                        workspace.Properties.SetStringValue("GDT.PublishedDate", DateTime.Now.ToCompactISOString(false));
                        workspace.Properties.Save();
                    }
                }
            }
            catch
            {
                MessageBoxEx.Show(workspace.GetService(typeof(IWin32Window)) as IWin32Window,
                    CommonStrings.Strings.GDT_UnableToPublishViaGDTInterface, CommonStrings.Strings.GDTWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Writes each configured mapping as a name entry followed by a value entry at the next ID.
        /// With MappingsMadeOnFieldNamesOnly the IDs run 6330/6331, 6332/6333 and so on in mapping
        /// order, matching the range AddMappingsToSubjectInfo reads; otherwise each mapping's own
        /// ID and ID+1 are used. A field the subject lacks is written with an empty value.
        /// </summary>
        private void ExportCustomProperties(GDTFile file, ISubjectInfo subjectInfo, IRecordingInfo recordingInfo)
        {
            int fieldNumber = 6330;
            foreach (GDTFieldMapping mapping in _settings.Mappings)
            {
                IPatientField field = subjectInfo.CustomFields.FindField(mapping.FieldName, subjectInfo.SubjectGuid);
                string fieldValue = string.Empty;

                if (field != null)
                {
                    fieldValue = field.Value;
                }

                var id = _settings.MappingsMadeOnFieldNamesOnly ? fieldNumber : mapping.ID;
                file.AddEntry(new GDTEntry(id, mapping.FieldName));
                file.AddEntry(new GDTEntry(id + 1, fieldValue));
                fieldNumber += 2;
            }
        }

        /// <summary>
        /// Returns true as soon as any sheet of the workspace is an IReportSheet.
        /// </summary>
        private bool ReportsExist(IWorkspace workspace)
        {
            foreach (ISheet sheet in workspace.Sheets)
            {
                if (sheet is IReportSheet)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exports the chosen sheet as a PDF into ArchiveFolder and adds file entries pointing to
        /// it. It is skipped for GDTVersion below 1 or when no sheet was chosen, and a sheet that
        /// is not an IReportSheet adds nothing.
        /// </summary>
        private void ExportReport(GDTFile file, IWorkspace workspace, ISheet reportSheet)
        {
            if (_settings.GDTVersion < 1)
            {
                return;
            }

            if (reportSheet != null)
            {
                // The archive folder is created on demand, before the export needs to write into
                // it.
                if (!System.IO.Directory.Exists(_settings.ArchiveFolder))
                {
                    System.IO.Directory.CreateDirectory(_settings.ArchiveFolder);
                }

                var customReportSheet = reportSheet as IReportSheet;
                if (customReportSheet != null)
                {
                    // The PDF name is the subject ID, an underscore and the recording start as
                    // yyMMddTHHmmss, with characters invalid in file names replaced by "_". With
                    // no start time the name ends in a bare underscore.
                    string dateTimePart = $"_{(workspace.Recording.Info.RecordingStart.HasValue ? workspace.Recording.Info.RecordingStart.Value.ToString("yyMMddTHHmmss") : string.Empty)}";
                    string pdfFileBase = System.IO.Path.Combine(_settings.ArchiveFolder, FileSystemUtils.GetValidFileName(workspace.Recording.Info.SubjectInfo.ID + dateTimePart, "_"));
                    string pdfFile = pdfFileBase + ".pdf";

                    int counter = 0;
                    // An existing PDF is never overwritten: after X.pdf come X_1.pdf, X_2.pdf and
                    // so on until a free name is found.
                    while (System.IO.File.Exists(pdfFile))
                    {
                        counter++;
                        pdfFile = $"{pdfFileBase}_{counter}{".pdf"}";
                    }

                    customReportSheet.Export(pdfFile);
                    file.AddEntry(GDTEntry.Identifiers.FileAttribute, "000001");
                    file.AddEntry(GDTEntry.Identifiers.FileDescription, _settings.ReportContentDescription, 60);
                    file.AddEntry(GDTEntry.Identifiers.FileFormat, "PDF");
                    // A long archive path does not fit one entry, so SplitText cuts it into
                    // 60-character FilePath entries.
                    file.AddEntries(SplitText(GDTEntry.Identifiers.FilePath, pdfFile, 60));
                }
            }
        }

        /// <summary>
        /// Exports each table named in the settings that matches a known GDTTableElement by name,
        /// ignoring case. It runs only when EnableExportTables is set, and unknown names are
        /// skipped.
        /// </summary>
        private void ExportTables(GDTFile file, string[] tableElements, IWorkspace workspace)
        {
            if (!_settings.EnableExportTables)
            {
                return;
            }

            var allTableElements = new List<GDTTableElement>();
            allTableElements.AddRange(GDTTableElement.GetTableElements());

            foreach (string tableElement in tableElements)
            {
                // The name comparison uses the current culture and ignores case, so "Summary" and
                // "summary" both match the same element.
                GDTTableElement tableFound = allTableElements.Find((e) => string.Compare(tableElement, e.Name, StringComparison.CurrentCultureIgnoreCase) == 0);

                if (tableFound != null)
                {
                    try
                    {
                        tableFound.ExportTable(file, workspace);
                    }
                    catch { } // Still more tables to export
                }
            }
        }

        /// <summary>
        /// Software name, responsible party and version entries are written only when GDTVersion is
        /// above zero.
        /// </summary>
        private void ExportSoftwareInfo(GDTFile file)
        {
            if (_settings.GDTVersion > 0)
            {
                file.AddEntry(GDTEntry.Identifiers.SoftwareName, ApplicationConstants.ApplicationInfo.DisplayNameWithExtension);
                file.AddEntry(GDTEntry.Identifiers.SoftwareResponsible, "Example Vendor");
                file.AddEntry(GDTEntry.Identifiers.SoftwareVersion, $"Version {System.Windows.Forms.Application.ProductVersion}");
            }
        }

        /// <summary>
        /// Writes the method ID, dates, technician data and interpretation text. RecordingStart
        /// feeds both the study and reading date and time, formatted as ddMMyyyy and HHmmss; for
        /// example, 09:05:03 becomes "090503".
        /// </summary>
        private void ExportRecordingInfo(IWorkspace workspace, GDTFile file, IRecordingInfo recordingInfo,
            bool exportTechnicianNotes, bool exportInterpretationNotes)
        {
            file.AddEntry(GDTEntry.Identifiers.MethodID, _settings.DeviceMethod);

            if (recordingInfo.RecordingStart != null)
            {
                file.AddEntry(GDTEntry.Identifiers.StudyDate, recordingInfo.RecordingStart.Value.ToString("ddMMyyyy"));
                file.AddEntry(GDTEntry.Identifiers.StudyTime, recordingInfo.RecordingStart.Value.ToString("HHmmss"));
                file.AddEntry(GDTEntry.Identifiers.ReadingDate, recordingInfo.RecordingStart.Value.ToString("ddMMyyyy"));
                file.AddEntry(GDTEntry.Identifiers.ReadingTime, recordingInfo.RecordingStart.Value.ToString("HHmmss"));
            }

            if (exportTechnicianNotes)
            {
                // Technician notes become as many 60-character TechnicianComments entries as they
                // need. The technician name is added only when it is not empty.
                file.AddEntries(SplitText(GDTEntry.Identifiers.TechnicianComments, recordingInfo.TechnicianInfo.Notes, 60));

                if (!string.IsNullOrEmpty(recordingInfo.TechnicianInfo.FullName))
                {
                    file.AddEntry(GDTEntry.Identifiers.TechnicianName, recordingInfo.TechnicianInfo.FullName, 60);
                }
            }

            if (exportInterpretationNotes)
            {
                // After field placeholders are replaced, the notes are loaded into a RichTextBox
                // as RTF to obtain plain text. There is no plain-text fallback here, so RTF the
                // control rejects throws, and PublishResults' catch reports it.
                var textbox = new RichTextBox();
                string interpretation = Utility.ReplaceFieldsWithValues(recordingInfo.InterpretationNotes, workspace);
                textbox.Rtf = interpretation;

                // Each non-blank line is cut by GetSubLines into pieces of at most 60 characters,
                // and each piece is trimmed. Because pieces fit the limit, SplitText normally
                // yields one Results entry per piece.
                foreach (string line in textbox.Text.Split('\n'))
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        foreach (string subLine in GetSubLines(line))
                        {
                            file.AddEntries(SplitText(GDTEntry.Identifiers.Results, subLine.Trim(), 60));
                        }
                    }
                }

                // The control is used only for RTF conversion, is never shown, and is disposed
                // here.
                textbox.Dispose();
            }
        }

        /// <summary>
        /// Writes the patient fields. Sex is written as "2" for Female and "1" for any other
        /// gender, and the date of birth appears only when set, as ddMMyyyy.
        /// </summary>
        private void ExportSubjectInfo(GDTFile file, ISubjectInfo info, IWorkspace workspace)
        {
            file.AddEntry(GDTEntry.Identifiers.PatientNumber, info.ID, 10);
            file.AddEntry(GDTEntry.Identifiers.PatientName, info.LastName, 28);
            file.AddEntry(GDTEntry.Identifiers.PatientFirstName, info.FirstName, 28);
            if (info.DateOfBirth.HasValue)
            {
                file.AddEntry(GDTEntry.Identifiers.PatientDoB, info.DateOfBirth.Value.ToString("ddMMyyyy"));
            }

            file.AddEntry(GDTEntry.Identifiers.PatientSex, ((info.Gender == GenderType.Female) ? "2" : "1"));

            if (info.Height > 0)
            {
                // Height is converted back by multiplying by 100, so 1.8 becomes 180. Height and
                // weight are written only when positive.
                file.AddEntry(GDTEntry.Identifiers.PatientHeight, DoubleUtils.DoubleValueToString(info.Height * 100));
            }

            if (info.Weight > 0)
            {
                file.AddEntry(GDTEntry.Identifiers.PatientWeight, DoubleUtils.DoubleValueToString(info.Weight));
            }

            // Patient notes are tried as RTF first; if the Rtf setter throws, the raw string is
            // used as plain text, so notes stored without RTF still export.
            RichTextBox textbox = new RichTextBox();
            string notes = Utility.ReplaceFieldsWithValues(info.Notes, workspace);
            try
            {
                textbox.Rtf = notes;
            }
            catch
            {
                textbox.Text = notes;
            }

            // Lines go through the same line, piece and 60-character handling as the
            // interpretation notes, written as Comments entries.
            foreach (string line in textbox.Text.Split('\n'))
            {
                if (!string.IsNullOrEmpty(line.Trim()))
                {
                    foreach (string subLine in GetSubLines(line))
                    {
                        file.AddEntries(SplitText(GDTEntry.Identifiers.Comments, subLine.Trim(), 60));
                    }
                }
            }

            textbox.Dispose();
        }

        /// <summary>
        /// Breaks a line into pieces of at most 60 characters, preferring to cut at the last space
        /// of a full 60-character window. For a 130-character line whose first window has its last
        /// space at index 45, the first piece is characters 0 to 44 and the next window starts at
        /// that space. Callers trim the leading space this leaves on later pieces.
        /// </summary>
        private string[] GetSubLines(string line)
        {
            int pos = 0;
            var lineParts = new List<string>();
            while (true)
            {
                int length = Math.Min(60, (line.Length - pos));
                if (length <= 0)
                {
                    break;
                }

                string linePart = line.Substring(pos, length);
                if (linePart.Length == 0)
                {
                    break;
                }

                if (linePart.Length == 60)
                {
                    int spacePos = linePart.LastIndexOf(" ");
                    // A space at index 10 or earlier, or none at all (-1), gives a hard cut at 60
                    // characters. This keeps pieces from becoming very short.
                    if (spacePos > 10)
                    {
                        pos += spacePos;
                        linePart = linePart.Substring(0, spacePos);
                    }
                    else
                    {
                        pos += 60;
                    }
                }
                else
                {
                    // A remainder shorter than 60 is taken whole, after which the next pass finds
                    // a length of 0 and leaves the loop.
                    pos += linePart.Length;
                }

                lineParts.Add(linePart);
            }

            return lineParts.ToArray();
        }

        /// <summary>
        /// Looks up each configured parameter name in the application's parameters and skips names
        /// that are not found. It runs only with EnableExportParameters. The test ID is a custom
        /// parameter's non-empty alias, otherwise the label, while the test name is always the
        /// label.
        /// </summary>
        private void ExportParameters(string[] parameters, IWorkspace workspace, GDTFile file)
        {
            if (!_settings.EnableExportParameters)
            {
                return;
            }

            foreach (string parameter in parameters)
            {
                IParameter parameterFound = workspace.Application.Parameters.Get(parameter);
                if (parameterFound != null)
                {
                    string valueString = ApplicationParameterTranslator.GetValueAsString(parameterFound, workspace, null, null);
                    var customParameter = parameterFound as CustomWorkspaceParameter;
                    AddStudyResults(customParameter != null && !string.IsNullOrEmpty(customParameter.Parameter.Alias) ? customParameter.Parameter.Alias : parameterFound.Label,
                        parameterFound.Label, parameterFound.Unit, valueString, file);
                }
            }
        }

        /// <summary>
        /// Writes one result as test ID, name and value entries, adding a unit entry only when the
        /// unit is not empty.
        /// </summary>
        private void AddStudyResults(string id, string name, string unit, string value, GDTFile file)
        {
            file.AddEntry(GDTEntry.Identifiers.TestID, id, 20);
            file.AddEntry(GDTEntry.Identifiers.TestName, name, 60);
            file.AddEntry(GDTEntry.Identifiers.TestResultValue, value);

            if (!string.IsNullOrEmpty(unit))
            {
                file.AddEntry(GDTEntry.Identifiers.TestUnit, unit, 20);
            }
        }

        /// <summary>
        /// Cuts text into consecutive chunks of maxSize, all under one ID; 130 characters with a
        /// maxSize of 60 give chunks of 60, 60 and 10. Empty text gives no entries.
        /// </summary>
        private GDTEntry[] SplitText(int id, string text, int maxSize)
        {
            int pos = 0;
            var entries = new List<GDTEntry>();

            while (pos < text.Length)
            {
                entries.Add(new GDTEntry(id, text.Substring(pos, Math.Min(text.Length - pos, maxSize))));
                pos += maxSize;
            }

            return entries.ToArray();
        }

        /// <summary>
        /// Chooses the output path. In continuous mode it tries OutputFilename.001 through .099 in
        /// OutputFolder and returns the first absent one, or an empty string when all 99 exist or
        /// the folder is missing. Otherwise it returns OutputFilename.gdt whether or not that file
        /// exists, and PublishResults checks for it.
        /// </summary>
        private string GetFirstFreeEntry(bool useContinuous, string fileName)
        {
            if (useContinuous)
            {
                if (System.IO.Directory.Exists(_settings.OutputFolder))
                {
                    for (int suffix = 1; suffix < 100; suffix++)
                    {
                        // D3 pads the suffix to three digits, so 7 becomes "007". The whole name
                        // passes through GetValidFileName before the existence check.
                        string filePath = System.IO.Path.Combine(_settings.OutputFolder, FileSystemUtils.GetValidFileName(fileName + "." + suffix.ToString("D3"), "_"));
                        if (!System.IO.File.Exists(filePath))
                        {
                            return filePath;
                        }
                    }
                }
            }
            else
            {
                return System.IO.Path.Combine(_settings.OutputFolder, FileSystemUtils.GetValidFileName(fileName + ".gdt", "_"));
            }

            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Pairs a parsed subject with the path it came from and the date shown for it. Filename is
        /// the path SubjectScheduled and SubjectReviewed delete.
        /// </summary>
        private class GDTInputFileEntry
        {
            public string Filename;
            public ISubjectInfo SubjectInfo;
            public DateTime FileDateTime;
        }

        /// <summary>
        /// Works like ScheduledSubjects but over the review entries, returning a new array on every
        /// read.
        /// </summary>
        public IScheduledSubject[] ReviewSubjects
        {
            get
            {
                var subjects = new List<IScheduledSubject>();
                foreach (GDTInputFileEntry fileEntry in _reviewSubjects)
                {
                    var scheduledSubject = new GDTScheduledSubject(fileEntry.SubjectInfo, fileEntry.FileDateTime);
                    subjects.Add(scheduledSubject);
                }
                return subjects.ToArray();
            }
        }

        /// <summary>
        /// Removes the matching review entry and deletes its file, only when
        /// RemoveGDTFileAfterImport is set. The first pass matches the stored SubjectInfo by
        /// reference. If that finds nothing and the subject has an ID, a second pass matches by ID,
        /// ignoring case.
        /// </summary>
        public void SubjectReviewed(ISubjectInfo subject)
        {
            if (!_settings.RemoveGDTFileAfterImport)
            {
                return;
            }

            string filename = string.Empty;
            foreach (GDTInputFileEntry entry in _reviewSubjects)
            {
                if (entry.SubjectInfo == subject)
                {
                    filename = entry.Filename;
                    // The break right after Remove matters: continuing the foreach after the list
                    // changed would make the List enumerator throw InvalidOperationException.
                    _reviewSubjects.Remove(entry);
                    break;
                }
            }

            if (string.IsNullOrEmpty(filename) && !string.IsNullOrEmpty(subject.ID))
            {
                foreach (GDTInputFileEntry entry in _reviewSubjects)
                {
                    if (string.Compare(entry.SubjectInfo.ID, subject.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        filename = entry.Filename;
                        _reviewSubjects.Remove(entry);
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
        }

        /// <summary>
        /// Clears both kinds of entry for one subject. Each call does nothing unless
        /// RemoveGDTFileAfterImport is set, and either call may find no match.
        /// </summary>
        public void RemoveSubject(ISubjectInfo subject)
        {
            SubjectReviewed(subject);
            SubjectScheduled(subject);
        }

        public void RecordingOpening(IApplication application)
        { }

        public void RecordingOpened(IWorkspace workspace)
        { }

        /// <summary>
        /// With PublishWhenRecordingCloses, asks whether to publish a recording whose workspace
        /// lacks the GDT.Published flag. Yes runs PublishResults, which sets the flag after saving.
        /// </summary>
        public void RecordingClosing(IWorkspace workspace)
        {
            if (_settings.PublishWhenRecordingCloses)
            {
                if (!workspace.Properties.GetBoolValue("GDT.Published", false))
                {
                    if (MessageBoxEx.Show(workspace.GetService(typeof(IWin32Window)) as IWin32Window,
                        CommonStrings.Strings.GDT_ThisRecordingHasNotBeenPublished,
                        CommonStrings.Strings.GDT_PublishRecording,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        PublishResults(workspace);
                    }
                }
            }
        }

        public void RecordingClosed(IApplication application)
        { }

        public async Task ApplicationLoaded(IApplication application)
        {
            // check if we're switching back from workspace
            bool switchingBack = application.Settings.GetBoolValue("GDT.Switch", false);
            // The flag is reset before it is checked, so a single true value triggers exactly one
            // CheckIncoming. Passing null lets CheckIncoming pick the first open workspace.
            application.Settings.SetBoolValue("GDT.Switch", false);
            if (!switchingBack)
            {
                return;
            }

            await CheckIncoming(application, null);
        }

        public void ApplicationClosing(IApplication application)
        { }

        public void ApplicationStarting(IApplication application)
        { }

        /// <summary>
        /// Rescans the input folder, offers the available actions in a task dialog and carries out
        /// the chosen one. Without a workspace the first open one is used, and its window becomes
        /// the parent of every dialog.
        /// </summary>
        public async Task CheckIncoming(IApplication application, IWorkspace workspace)
        {
            IWin32Window parent = null;
            if (workspace == null && application.Workspaces.Length > 0)
            {
                workspace = application.Workspaces[0];
            }

            if (workspace != null)
            {
                parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            }

            LoadSettings();
            LoadGDTSchedules();

            // hide dialogs while in review mode
            if (workspace != null && workspace.CurrentDevice is IOnlineDevice)
            {
                // While the current device is an IOnlineDevice, the lists are still refreshed by
                // the scan above, but no dialog is shown.
                return;
            }

            // GetGDTFiles returns every candidate file that opens, not only those that qualified
            // for the lists. With none, the information message at the end is shown instead of the
            // dialog.
            GDTFile[] files = GetGDTFiles();
            if (files.Length > 0)
            {
                var allOptions = new List<TaskButton>();

                var reviewButtons = new List<TaskButton>();

                TaskButton reviewSubject = null;

                TaskButton addReview = null;
                TaskButton downloadReview = null;

                // Record and download options need a workspace with a download device. Without
                // one, and without AllowReviewForAllMessages, a dialog waits for a device and on
                // OK restarts CheckIncoming with that device's workspace; either way this call
                // ends. With AllowReviewForAllMessages, new-study entries are already in the
                // review list and are offered below.
                if (ScheduledSubjects.Length > 0)
                {
                    if (TestIfDevicesAreAvailable(application))
                    {
                        IWorkspace workspaceWithDevice = GetWorkspaceWithDownloadDevice(application);

                        addReview = new TaskButton(Properties.Resources.Add_Appointment_16_n_p,
                                                   CommonStrings.Strings.GDT_NewRecording,
                                                   string.Format(CommonStrings.Strings.GDT_Option_NewRecording,
                                                                 workspaceWithDevice.SelectedDownloadDeviceInfo.Name,
                                                                 workspaceWithDevice.SelectedDownloadDeviceInfo.Serial));
                        allOptions.Add(addReview);

                        downloadReview = new TaskButton(Properties.Resources.Down_Folder_16_n_p,
                                                        CommonStrings.Strings.GDT_DownloadRecording,
                                                        string.Format(CommonStrings.Strings.GDT_Option_DownloadRecording,
                                                                      workspaceWithDevice.SelectedDownloadDeviceInfo.Name,
                                                                      workspaceWithDevice.SelectedDownloadDeviceInfo.Serial));
                        allOptions.Add(downloadReview);
                    }
                    else
                    {
                        if (!_settings.AllowReviewForAllMessages)
                        {
                            // wait for device to be connected
                            using (var dialog = new GDTWaitForDeviceDialog(application))
                            {
                                if (dialog.ShowDialog(parent) == DialogResult.OK)
                                {
                                    await CheckIncoming(application, dialog.DeviceWorkspace);
                                    return;
                                }
                            }

                            return;
                        }
                    }
                }

                if (ReviewSubjects.Length > 0)
                {
                    // Each review subject gets its own button, whose Tag carries the subject for
                    // the lookup after the dialog closes.
                    foreach (IScheduledSubject scheduledSubject in ReviewSubjects)
                    {
                        string message = string.Format(CommonStrings.Strings.GDT_NameAndID, scheduledSubject.Subject.FullName, scheduledSubject.Subject.ID);
                        var taskButton = new TaskButton(Properties.Resources.User_Group_1_16_n_p, CommonStrings.Strings.GDT_ReviewPatient, message);
                        taskButton.Tag = scheduledSubject;

                        allOptions.Add(taskButton);
                        reviewButtons.Add(taskButton);
                    }

                    // When only review entries exist, the first review button is the dialog's
                    // default.
                    if (ScheduledSubjects.Length == 0)
                    {
                        reviewSubject = reviewButtons[0];
                    }
                }

                TaskButton clearAll = new TaskButton(Properties.Resources.Delete_Database_Record_16_n_p,
                                                     CommonStrings.Strings.GDT_ClearAllEntries,
                                                     CommonStrings.Strings.GDT_Option_ClearAllEntries);
                allOptions.Add(clearAll);

                TaskButton cancel = TaskButton.Cancel;
                allOptions.Add(cancel);

                TaskButton result = TaskDialog.Show(parent, null,
                    CommonStrings.Strings.GDT_GDTOPtions,
                    null,
                    CommonStrings.Strings.GDT_Option_Options,
                    allOptions.ToArray(),
                    reviewSubject,
                    cancel);

                if (result == cancel)
                {
                    return;
                }

                // After confirmation, every file GetGDTFiles opened is deleted, including files
                // that did not qualify as scheduled or review entries.
                if (result == clearAll)
                {
                    if (MessageBoxEx.Show(parent,
                            CommonStrings.Strings.GDT_RemoveAllFiles,
                            CommonStrings.Strings.GDT_RemoveGDTEntries,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }

                    foreach (GDTFile entry in files)
                    {
                        entry.Delete();
                    }
                }
                else if (result == addReview)
                {
                    IWorkspace workspaceWithDevice = GetWorkspaceWithDownloadDevice(application);
                    if (workspaceWithDevice == null)
                    {
                        return;
                    }

                    IDeviceUIHandler deviceUIHandler = workspaceWithDevice.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                    if (deviceUIHandler == null)
                    {
                        return;
                    }

                    if (workspaceWithDevice.SelectedDownloadDeviceInfo != null)
                    {
                        // The scheduled subject is assigned to the device workspace only when
                        // exactly one exists; with several, the device is configured without a
                        // subject.
                        if (ScheduledSubjects.Length == 1)
                        {
                            workspaceWithDevice.SubjectInfo = ScheduledSubjects[0].Subject;
                        }

                        deviceUIHandler.ConfigureDownloadDevice(workspaceWithDevice, workspaceWithDevice.SelectedDownloadDeviceInfo);
                    }
                }
                else if (result == downloadReview)
                {
                    IWorkspace workspaceWithDevice = GetWorkspaceWithDownloadDevice(application);
                    IDeviceUIHandler deviceUIHandler = ((IServiceProvider)workspaceWithDevice).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                    if (deviceUIHandler == null)
                    {
                        return;
                    }

                    if (workspaceWithDevice.SelectedDownloadDeviceInfo == null)
                    {
                        return;
                    }

                    if (ScheduledSubjects.Length == 0)
                    {
                        return;
                    }

                    // After the download, the first scheduled subject goes to SubjectScheduled,
                    // which deletes its input file if configured.
                    await deviceUIHandler.StartDownloadAsync(workspaceWithDevice, workspaceWithDevice.SelectedDownloadDeviceInfo);
                    SubjectScheduled(ScheduledSubjects[0].Subject);
                }
                else
                {
                    IScheduledSubject scheduledSubject = null;
                    // The chosen button is matched against the review buttons. A match whose Tag
                    // is not an IScheduledSubject sets result to null, so nothing opens.
                    foreach (TaskButton taskButton in reviewButtons)
                    {
                        if (taskButton == result)
                        {
                            scheduledSubject = taskButton.Tag as IScheduledSubject;
                            if (!(taskButton.Tag is IScheduledSubject))
                            {
                                result = null;
                            }
                            break;
                        }
                    }

                    if (result != null && scheduledSubject != null)
                    {
                        // A false result means no recording was found for the subject, which the
                        // message below reports.
                        if (!await HandleReviewSubject(application, parent, scheduledSubject))
                        {
                            MessageBoxEx.Show(parent,
                                string.Format(CommonStrings.Strings.GDT_PatientNotFound, scheduledSubject.Subject.FullName, scheduledSubject.Subject.ID),
                                CommonStrings.Strings.GDT_SubjectNotFound,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            else
            {
                MessageBoxEx.Show(parent, CommonStrings.Strings.GDT_NoValidGDTFiles, CommonStrings.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens a recording for a review subject after searching the index by ID and full name.
        /// True means the case was handled: a recording opened, an open failure was shown, or the
        /// user cancelled. False means no recording was found, the subject was null or the dialog
        /// returned nothing.
        /// </summary>
        private async Task<bool> HandleReviewSubject(IApplication application, IWin32Window parent, IScheduledSubject subject)
        {
            if (subject != null)
            {
                var recordings = (await application.RecordingIndexer.FindBySubject(subject.Subject.ID, subject.Subject.FullName)).ToList();

                if (recordings.Count == 1)
                {
                    application.Open(recordings[0].Path);
                    return true;
                }
                else if (recordings.Count > 1)
                {
                    // With several matches, the first recording dated on the same day as the
                    // subject's ModifiedDate opens directly. An open failure shows an error but
                    // still counts as handled.
                    foreach (RecordingEntry entry in recordings)
                    {
                        if (entry.RecordingDate.HasValue)
                        {
                            if (subject.ModifiedDate.Value.Date == entry.RecordingDate.Value.Date)
                            {
                                try
                                {
                                    application.Open(entry.Path);
                                }
                                catch (Exception)
                                {
                                    MessageBoxEx.Show(parent, CommonStrings.Strings.Failed_to_open_recording_,
                                        CommonStrings.Strings.GDT_OpenRecordingError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                return true;
                            }
                        }
                    }

                    // Otherwise the user picks from one button per recording, labelled with its
                    // date and kept in the same order as recordings, so a button's index in
                    // options is its recording's index.
                    var options = new List<TaskButton>();

                    foreach (RecordingEntry entry in recordings)
                    {
                        options.Add(new TaskButton(Properties.Resources.User_Group_1_16_n_p, entry.RecordingDate.ToString(),
                            CommonStrings.Strings.GDT_SelectOpenRecording));
                    }

                    var cancelOption = TaskButton.Cancel;
                    options.Add(cancelOption);

                    TaskButton result = TaskDialog.Show(parent,
                        null,
                        CommonStrings.Strings.OpenRecording,
                        null,
                        string.Format(CommonStrings.Strings.GDT_Option_OpenRecording, subject.Subject.FullName, subject.Subject.ID),
                        options.ToArray(),
                        options[0],
                        cancelOption);

                    if (result == cancelOption)
                    {
                        return true;
                    }

                    if (result != null)
                    {
                        // The loop finds the chosen button's position, which selects the recording
                        // at the same index; cancel was handled above.
                        int selectedIndex = 0;
                        for (; selectedIndex < recordings.Count; selectedIndex++)
                        {
                            if (result == options[selectedIndex])
                            {
                                break;
                            }
                        }

                        try
                        {
                            application.Open(recordings[selectedIndex].Path);
                        }
                        catch (Exception)
                        {
                            MessageBoxEx.Show(parent, CommonStrings.Strings.Failed_to_open_recording_,
                                CommonStrings.Strings.GDT_OpenRecordingError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        private bool TestIfDevicesAreAvailable(IApplication application)
        {
            return GetWorkspaceWithDownloadDevice(application) != null;
        }

        /// <summary>
        /// Returns the first workspace that is not loaded and has a selected download device, or
        /// null when there is none or the application is null. TestIfDevicesAreAvailable relies on
        /// this null result.
        /// </summary>
        private IWorkspace GetWorkspaceWithDownloadDevice(IApplication application)
        {
            if (application == null)
            {
                return null;
            }

            foreach (IWorkspace workspace in application.Workspaces)
            {
                if (!workspace.IsLoaded && workspace.SelectedDownloadDeviceInfo != null)
                {
                    return workspace;
                }
            }

            return null;
        }

        /// <summary>
        /// Opens every candidate file and returns those that parse, oldest creation time first
        /// through the SortedList's key order.
        /// </summary>
        private GDTFile[] GetGDTFiles()
        {
            string[] fileNames = GetGDTFileNames();
            var sortedFiles = new SortedList<DateTime, GDTFile>();
            var random = new Random();

            foreach (string filepath in fileNames)
            {
                var file = new GDTFile();
                if (file.Open(filepath, _settings.CharacterSet))
                {
                    var fileInfo = new System.IO.FileInfo(filepath);
                    DateTime datetime = fileInfo.CreationTime;
                    if (sortedFiles.ContainsKey(datetime))
                    {
                        // SortedList.Add throws on a duplicate key, so a colliding creation time
                        // gets a random offset of under 1000 ticks, which is less than 0.1 ms.
                        datetime = datetime.AddTicks((long)(random.NextDouble() * 1000));
                    }

                    sortedFiles.Add(datetime, file);
                }
            }

            var resultingFiles = new List<GDTFile>(sortedFiles.Values);

            return resultingFiles.ToArray();
        }
    }
}
