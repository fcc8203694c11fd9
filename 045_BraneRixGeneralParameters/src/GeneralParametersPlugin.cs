/*
 * Registers a fixed set of report parameters with the host application. Each parameter's value is
 * computed from the current workspace when it is evaluated, not when it is registered.
 * OnRegisterParameters passes the application's parameter collection to five registration methods
 * in turn: subject, recording, technician, user and company, and document, the last of which adds
 * nothing. Each parameter gets a Definition key, a localized Label and Category, and sometimes a
 * Description or Unit before it is added. Read-only entries wrap one getter delegate, while
 * DynamicReadWriteParameter entries for subject data also carry a setter that writes back into
 * workspace.SubjectInfo.
 */
namespace BraneRix.GeneralParameters {
    using BraneRix.CommonStrings;
    using BraneRix.ComponentModel;
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Plugin that supplies general-purpose parameters (subject, recording, technician, user and
    /// company) through the ParameterPlugin registration hook.
    /// </summary>
    public class GeneralParametersPlugin : ParameterPlugin {
        
        /// <summary>
        /// Constant identifier for this plugin, independent of the localized Name below.
        /// </summary>
        public override string ID {
            get {
                return "BraneRix.Parameters.General";
            }
        }
        
        public override string Name {
            get {
                return Strings.GeneralParameters;
            }
        }
        
        /// <summary>
        /// A new Version instance is built on each read, but it always equals 1.0.0.
        /// </summary>
        public override System.Version Version {
            get {
                return new Version(1, 0, 0);
            }
        }
        
        /// <summary>
        /// Every registration method adds to the same application.Parameters collection, so the
        /// call order here is the order in which the entries are added.
        /// </summary>
        protected override void OnRegisterParameters(IApplication application) {
            this.RegisterSubjectInformation(application.Parameters);
            this.RegisterRecording(application.Parameters);
            this.RegisterTechnicianInformation(application.Parameters);
            this.RegisterUserAndCompanyInformation(application.Parameters);
            // RegisterDocumentParameters has an empty body, so this call adds no entries.
            this.RegisterDocumentParameters(application.Parameters);
        }
        
        /// <summary>
        /// Adds the unit labels, user and company details from application settings, and the
        /// current date and time. None of these entries depends on an open recording.
        /// </summary>
        private void RegisterUserAndCompanyInformation(IParameters parameters) {
            // The unit system is read from settings on each evaluation, so the returned label
            // follows the setting at evaluation time. Metric gives "cm", Imperial gives "in", and
            // any other enum value gives an empty string.
            DynamicParameter temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        var system = new SystemUnits();
                        // The stored integer is cast directly to the enum, and 0 is the default
                        // when the "UnitSystem" setting is absent. An integer matching neither
                        // Metric nor Imperial falls through to string.Empty below.
                        var unitSystem = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                        system.System = unitSystem;
                        if ((system.System == SystemUnits.UnitSystem.Metric)) {
                            return "cm";
                        }
                        if ((system.System == SystemUnits.UnitSystem.Imperial)) {
                            return "in";
                        }
                        return string.Empty;
                    });
            // The Definition string is the key under which the parameter is added. Label and
            // Category are the localized texts shown alongside it.
            temp.Definition = "UserHeightUnit";
            temp.Label = Strings.HeightUnit;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            // The local variable temp is reused for every entry. Each new instance is fully
            // configured before parameters.Add, and the next assignment starts a separate
            // parameter.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        // Same unit-system lookup as the height unit, but it maps Metric to "kg"
                        // and Imperial to "lbs".
                        var system = new SystemUnits();
                        var unitSystem = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                        system.System = unitSystem;
                        if ((system.System == SystemUnits.UnitSystem.Metric)) {
                            return "kg";
                        }
                        if ((system.System == SystemUnits.UnitSystem.Imperial)) {
                            return "lbs";
                        }
                        return string.Empty;
                    });
            temp.Definition = "UserWeightUnit";
            temp.Label = Strings.WeightUnit;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            // The user and company entries below return the settings property as it stands, with
            // no conversion or null handling.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.UserName;
                    });
            temp.Definition = "UserName";
            temp.Label = Strings.Parameter_UserName;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.UserInitials;
                    });
            temp.Definition = "UserInitials";
            temp.Label = Strings.Parameter_UserInitialis;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.UserEmail;
                    });
            temp.Definition = "UserEmail";
            temp.Label = Strings.Parameter_UserEmail;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.CompanyAddress;
                    });
            temp.Definition = "CompanyAddress";
            temp.Label = Strings.Parameter_CompanyAddress;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.CompanyEmail;
                    });
            temp.Definition = "CompanyEmail";
            temp.Label = Strings.Parameter_CompanyEmail;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.CompanyLogo;
                    });
            temp.Definition = "CompanyLogo";
            temp.Label = Strings.Parameter_CompanyLogo;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.CompanyName;
                    });
            temp.Definition = "CompanyName";
            temp.Label = Strings.Parameter_CompanyName;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Application.Settings.CompanyWebSite;
                    });
            temp.Definition = "CompanyWebSite";
            temp.Label = Strings.Parameter_CompanyWebSite;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
            // DateTime.Now is read at evaluation time and formatted with the current culture's
            // default format. The same parameter therefore yields a different string on each
            // evaluation.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return DateTime.Now.ToString();
                    });
            temp.Definition = "CurrentDateTime";
            temp.Label = Strings.Parameter_CurrentDateTime;
            temp.Category = Strings.CategoryUserAndCompany;
            parameters.Add(temp);
        }
        
        /// <summary>
        /// Registers no parameters. The body is empty.
        /// </summary>
        private void RegisterDocumentParameters(IParameters parameters) {
        }
        
        /// <summary>
        /// Adds the technician name, the combined technician notes, and the interpretation notes.
        /// Each of these returns string.Empty when no recording is open.
        /// </summary>
        private void RegisterTechnicianInformation(IParameters parameters) {
            DynamicParameter temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return ((workspace.Recording == null)? string.Empty : workspace.Recording.Info.TechnicianInfo.FullName);
                    });
            temp.Definition = "TechnicianName";
            temp.Label = Strings.Parameter_TechnicianName;
            temp.Category = Strings.ParameterCategoryTechnicianInformation;
            parameters.Add(temp);
            // Builds a multi-line text. It starts with the technician's free-text notes, if any,
            // then adds one line per technician note marker in the active unfiltered statistics.
            // Every line, including the last, ends with a line terminator from AppendLine.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        StringBuilder builder = new StringBuilder();
                        // Empty or null notes add no line, so the output can start directly with
                        // the marker lines.
                        if (!string.IsNullOrEmpty(workspace.Recording.Info.TechnicianInfo.Notes)) {
                            builder.AppendLine(workspace.Recording.Info.TechnicianInfo.Notes);
                        }
                        // Markers come from workspace.Statistics.Active.Unfiltered, not from the
                        // recording. If that set holds no technician note markers, only the
                        // free-text notes appear.
                        foreach (Marker note in workspace.Statistics.Active.Unfiltered.Markers[FullTypes.Technician.Note].Items.ToMarkers()) {
                            // Each line is the marker's start time formatted by ReportFormat.Time,
                            // a " - " separator, and the marker's "notes" property value. A marker
                            // at the time shown as 23:15 with notes "electrode loose" gives "23:15
                            // - electrode loose".
                            builder.AppendLine(string.Format("{0} - {1}", ReportFormat.Time(note.Period.From), note.Properties["notes"].Value));
                        }
                        return builder.ToString();
                    });
            temp.Definition = "TechnicianNotes";
            temp.Label = Strings.TechnicianNotes;
            temp.Category = Strings.ParameterCategoryTechnicianInformation;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return ((workspace.Recording == null)? string.Empty : workspace.Recording.Info.InterpretationNotes);
                    });
            // This entry is registered in the technician method but is placed under the recording
            // category.
            temp.Definition = "InterpretationNotes";
            temp.Label = Strings.InterpertationNotes;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
        }
        
        /// <summary>
        /// Adds the recording-level entries: active period, folder, durations, start and stop date
        /// and time, status, tags, file type, scoring name, ID and device details. Most of them
        /// return string.Empty when no recording is open and Strings.NA when the recording lacks
        /// the field they depend on.
        /// </summary>
        private void RegisterRecording(IParameters parameters) {
            // Returns the workspace's active period object as is, without checking for a
            // recording. Its display form depends on how the consumer formats that object.
            DynamicParameter temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.Periods.Active;
                    });
            temp.Definition = "ActivePeriod";
            temp.Label = Strings.RecordingPeriod;
            temp.Description = Strings.RecordingPeriodDescription;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            // Path.GetFileName on a directory path returns its last segment. For example, a
            // directory ending in "\Data\Night1" yields "Night1", and a path ending with a
            // separator yields an empty string.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            return Path.GetFileName(workspace.Recording.Info.Location.Directory);
                        }
                        return string.Empty;
                    });
            temp.Definition = "FolderName";
            temp.Label = Strings.FolderName;
            temp.Description = Strings.FolderNameDescription;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            // Returns a double, or a string for the NA and no-recording cases, so consumers see
            // mixed value types. When RecordingDuration has a value, the figure is the span from
            // the signals' StartTime to StopTime. For example, 22:00 to 06:30 gives 510 minutes.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingDuration.HasValue) {
                                var temporal = this.GetRecordingPeriod(workspace);
                                return temporal.Duration.TotalMinutes;
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingDurationSessionTotal";
            temp.Label = Strings.Parameter_RecordingDurationSessionTotal;
            temp.Category = Strings.ParameterCategoryRecording;
            temp.Unit = Strings.Unit_Minute;
            parameters.Add(temp);
            // Gated on RecordingDuration like the session total. The value, however, is the
            // Duration of whatever Signals.ToPeriods() returns, not the plain start-to-stop span.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingDuration.HasValue) {
                                if ((workspace.Recording != null)) {
                                    return workspace.Recording.Signals.ToPeriods().Duration.TotalMinutes;
                                }
                                return Double.NaN;
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingDuration";
            temp.Label = Strings.RecordingDuration;
            temp.Category = Strings.ParameterCategoryRecording;
            temp.Unit = Strings.Unit_Minute;
            parameters.Add(temp);
            // Same computation as RecordingDuration but expressed in TotalHours. For example, 90
            // minutes of signal periods gives 1.5.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingDuration.HasValue) {
                                if ((workspace.Recording != null)) {
                                    return workspace.Recording.Signals.ToPeriods().Duration.TotalHours;
                                }
                                return Double.NaN;
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingDurationH";
            // The label is built by concatenation, so a localized RecordingDuration of "Duration"
            // and Unit_Hour of "h" gives "Duration(h)", with no space before the parenthesis.
            temp.Label = (Strings.RecordingDuration + ("(" + (Strings.Unit_Hour + ")")));
            temp.Category = Strings.ParameterCategoryRecording;
            temp.Unit = Strings.Unit_Hour;
            parameters.Add(temp);
            // The four start and stop entries check RecordingStop.HasValue, yet their times come
            // from the signals' StartTime and StopTime through GetRecordingPeriod.
            // ToShortTimeString and ToShortDateString use the current culture's short patterns.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingStop.HasValue) {
                                var period = this.GetRecordingPeriod(workspace);
                                return period.From.ToShortTimeString();
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingStartTime";
            temp.Label = Strings.RecordingStartTime;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingStop.HasValue) {
                                var period = this.GetRecordingPeriod(workspace);
                                return period.From.ToShortDateString();
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingStartDate";
            temp.Label = Strings.RecordingStartDate;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingStop.HasValue) {
                                var period = this.GetRecordingPeriod(workspace);
                                return period.To.ToShortTimeString();
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingStopTime";
            temp.Label = Strings.RecordingStopTime;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            if (workspace.Recording.Info.RecordingStop.HasValue) {
                                var period = this.GetRecordingPeriod(workspace);
                                return period.To.ToShortDateString();
                            }
                            return Strings.NA;
                        }
                        return string.Empty;
                    });
            temp.Definition = "RecordingStopDate";
            temp.Label = Strings.RecordingStopDate;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            // Converts the recording status to text through Utilities.StatusToText, passing false
            // as its second argument.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        return Utilities.StatusToText(workspace.Recording.Info.Status, false);
                    });
            temp.Definition = "RecordingStatus";
            temp.Label = Strings.Status;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        return workspace.Recording.Info.RecordingTags;
                    });
            temp.Definition = "RecordingTags";
            temp.Label = Strings.Tags;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        return workspace.Recording.Info.Type;
                    });
            temp.Definition = "RecordingFileType";
            temp.Label = Strings.RecordingFileType;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            // Three outcomes: no recording gives empty, a recording whose active scoring has no
            // group gives NA, and otherwise the group's name is returned.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        if ((workspace.Recording.Scorings.Active.Group == null)) {
                            return Strings.NA;
                        }
                        return workspace.Recording.Scorings.Active.Group.Name;
                    });
            temp.Definition = "ScoringName";
            temp.Label = Strings.ScoringName;
            temp.Description = Strings.ScoringNameDescription;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        return workspace.Recording.Info.RecID;
                    });
            temp.Definition = "RecordingID";
            temp.Label = Strings.Parameter_RecordingID;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            // The three device entries read DeviceInfo from the recording info and return the
            // property unchanged.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            return workspace.Recording.Info.DeviceInfo.Serial;
                        }
                        return string.Empty;
                    });
            temp.Definition = "DeviceSerial";
            temp.Label = Strings.Parameter_DeviceSerialNumber;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            return workspace.Recording.Info.DeviceInfo.Name;
                        }
                        return string.Empty;
                    });
            temp.Definition = "DeviceType";
            temp.Label = Strings.Parameter_DeviceType;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording != null)) {
                            return workspace.Recording.Info.DeviceInfo.FirwareVersion;
                        }
                        return string.Empty;
                    });
            temp.Definition = "DeviceFirmwareVersion";
            temp.Label = Strings.Parameter_DeviceFirmware;
            temp.Category = Strings.ParameterCategoryRecording;
            parameters.Add(temp);
        }
        
        /// <summary>
        /// Builds a Period from the recording's signal start and stop times. It dereferences
        /// workspace.Recording without a null check, so callers must test for a recording first, as
        /// every caller in this class does.
        /// </summary>
        private Period GetRecordingPeriod(IWorkspace workspace) {
            return new Period(workspace.Recording.Signals.StartTime, workspace.Recording.Signals.StopTime);
        }
        
        /// <summary>
        /// Adds the subject (patient) entries, all in the patient-info category. Most are
        /// read-write. Their setters ignore a null value and leave the stored field unchanged,
        /// except date of birth, where null clears it.
        /// </summary>
        private void RegisterSubjectInformation(IParameters parameters) {
            string category = Strings.ParameterCategoryPatientInfo;
            // The getter reads the ID through workspace.Recording.Info.SubjectInfo without
            // checking for a recording, while the setter writes to workspace.SubjectInfo.ID.
            DynamicParameter temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.Recording.Info.SubjectInfo.ID;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.ID = value.ToString();
                    });
            temp.Definition = "SubjectID";
            temp.Label = Strings.SubjectID;
            // Label is assigned twice in a row, so the parameter ends up labelled with
            // Strings.PatientID.
            temp.Label = Strings.PatientID;
            temp.Category = category;
            temp.Description = Strings.PatientIdDescription;
            parameters.Add(temp);
            // Returns null or empty notes unchanged. Notes beginning with the RTF header are
            // converted to plain text, and other text is returned as is.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        var temporal = workspace.Recording.Info.SubjectInfo.Notes;
                        if (string.IsNullOrEmpty(temporal)) {
                            return temporal;
                        }
                        // An RTF string is loaded into a temporary Windows Forms RichTextBox to
                        // extract its plain text. Each line break then becomes a comma, so two
                        // lines "Snores" and "Mild" become "Snores,Mild". CRLF is replaced before
                        // LF so that no stray characters are left behind.
                        if (temporal.StartsWith(@"{\rtf")) {
                            temporal = new RichTextBox() {
                                Rtf=temporal
                            }.Text.Replace("\r\n", ",").Replace("\n", ",");
                        }
                        return temporal;
                    });
            temp.Definition = "SubjectNotes";
            temp.Label = Strings.PatientNotes;
            temp.Description = Strings.PatientNotesDescription;
            temp.Category = Strings.ParameterCategoryPatientInfo;
            parameters.Add(temp);
            // FullName and GetFullName(true) are both computed by SubjectInfo. The US variant
            // differs only by the true argument passed.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.FullName;
                    });
            temp.Definition = "SubjectName";
            temp.Label = Strings.FullName;
            temp.Category = category;
            temp.Description = Strings.PatientNameDescription;
            parameters.Add(temp);
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.GetFullName(true);
                    });
            temp.Definition = "SubjectNameUS";
            temp.Label = Strings.Parameter_FullNameUS;
            temp.Category = category;
            temp.Description = Strings.PatientNameDescription;
            parameters.Add(temp);
            // The plain text setters below follow one pattern: null is ignored, and any other
            // value is stored through ToString(), so a non-string input is kept as its string
            // form.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.FirstName;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.FirstName = value.ToString();
                    });
            temp.Definition = "SubjectFirstName";
            temp.Label = Strings.FirstName;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.LastName;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.LastName = value.ToString();
                    });
            temp.Definition = "SubjectLastName";
            temp.Label = Strings.LastName;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.Address;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.Address = value.ToString();
                    });
            temp.Definition = "SubjectAddress";
            temp.Label = Strings.SubjectAddress;
            temp.Category = category;
            parameters.Add(temp);
            // Return depends on the recording: none gives string.Empty; one with a start time
            // gives the age value, or "" when no age is set; one without a start time gives null.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        if ((workspace.Recording == null)) {
                            return string.Empty;
                        }
                        if (workspace.Recording.Info.RecordingStart.HasValue) {
                            if ((workspace.SubjectInfo.Age != null)) {
                                return workspace.SubjectInfo.Age.Value;
                            }
                            return "";
                        }
                        return null;
                    });
            temp.Definition = "SubjectAge";
            temp.Label = Strings.Age;
            temp.Category = category;
            parameters.Add(temp);
            // BMI is computed by SubjectInfo and formatted by ReportFormat.Value, and the
            // parameter is read-only.
            temp = new DynamicParameter(delegate (IWorkspace workspace) {
                        return ReportFormat.Value(workspace.SubjectInfo.BMI);
                    });
            temp.Definition = "SubjectBMI";
            temp.Label = Strings.BMI;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.City;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.City = value.ToString();
                    });
            temp.Definition = "SubjectCity";
            temp.Label = Strings.City;
            temp.Category = category;
            parameters.Add(temp);
            // The getter returns the date of birth as a culture-dependent short date string, or ""
            // when none is set.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        if ((workspace.SubjectInfo.DateOfBirth != null)) {
                            return workspace.SubjectInfo.DateOfBirth.Value.ToShortDateString();
                        }
                        return "";
                    }, delegate (IWorkspace workspace, object value) {
                        // A null value clears the stored date of birth, unlike the other setters,
                        // which leave their field unchanged on null.
                        if ((value == null)) {
                            workspace.SubjectInfo.DateOfBirth = default(Nullable<DateTime>);
                            return;
                        }
                        // A boxed DateTime is stored directly, keeping its time component.
                        if ((value is DateTime)) {
                            workspace.SubjectInfo.DateOfBirth = new Nullable<DateTime>(((DateTime)(value)));
                            return;
                        }
                        DateTime temporal;
                        // Strings are parsed with the current culture through DateTime.TryParse.
                        // An unparsable string, or any type other than DateTime or string, leaves
                        // the date unchanged.
                        if ((value is string) && DateTime.TryParse(value.ToString(), out temporal)) {
                            workspace.SubjectInfo.DateOfBirth = new Nullable<DateTime>(temporal);
                        }
                    });
            temp.Definition = "SubjectDOB";
            temp.Label = Strings.DateOfBirth;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.Email;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.Email = value.ToString();
                    });
            temp.Definition = "SubjectEmail";
            temp.Label = Strings.Email;
            temp.Category = category;
            parameters.Add(temp);
            // The getter converts the stored height into the active unit system with
            // SystemUnits.ToLength, and the setter converts back with FromLength. The stored value
            // is therefore the form FromLength produces, whatever unit the user sees.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        var height = workspace.SubjectInfo.Height;
                        // A height of zero or less means "not set" and is reported as an empty
                        // string rather than a converted 0.
                        if ((height > 0)) {
                            var temporal = new SystemUnits();
                            var temporal2 = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                            temporal.System = temporal2;
                            return temporal.ToLength(height);
                        }
                        return string.Empty;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        var system = new SystemUnits();
                        var unitSystem = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                        system.System = unitSystem;
                        // A double is taken as already being in the active unit system's length
                        // unit.
                        if ((value is double)) {
                            workspace.SubjectInfo.Height = system.FromLength(((double)(value)));
                        }
                        else if ((value is string)) {
                            // String input is parsed by Utilities.DoubleStringToValue. Any
                            // exception from parsing or conversion is caught, so the stored height
                            // stays unchanged. Values of other types are ignored.
                            try {
                                workspace.SubjectInfo.Height = system.FromLength(Utilities.DoubleStringToValue(value.ToString()));
                            }
                            catch {
                            }
                        }
                    });
            temp.Definition = "SubjectHeight";
            temp.Label = Strings.Height;
            temp.Category = category;
            parameters.Add(temp);
            // Mirrors the height entry with ToWeight and FromWeight. Weight of zero or less reads
            // as empty, and a string that fails to parse leaves the stored weight unchanged.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        var weight = workspace.SubjectInfo.Weight;
                        if ((weight > 0)) {
                            var temporal = new SystemUnits();
                            var temporal2 = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                            temporal.System = temporal2;
                            return temporal.ToWeight(weight);
                        }
                        return string.Empty;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        var system = new SystemUnits();
                        var unitSystem = (SystemUnits.UnitSystem)workspace.Application.Settings.GetIntValue("UnitSystem", 0);
                        system.System = unitSystem;
                        if ((value is double)) {
                            workspace.SubjectInfo.Weight = system.FromWeight(((double)(value)));
                        }
                        else if ((value is string)) {
                            try {
                                workspace.SubjectInfo.Weight = system.FromWeight(Utilities.DoubleStringToValue(value.ToString()));
                            }
                            catch {
                            }
                        }
                    });
            temp.Definition = "SubjectWeight";
            temp.Label = Strings.Weight;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.MiddleName;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.MiddleName = value.ToString();
                    });
            temp.Definition = "SubjectMiddleName";
            temp.Label = Strings.MiddleName;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.Phone;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.Phone = value.ToString();
                    });
            temp.Definition = "SubjectPhone";
            temp.Label = Strings.Phone;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.PostalCode;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.PostalCode = value.ToString();
                    });
            temp.Definition = "SubjectPostalCode";
            temp.Label = Strings.PostalCode;
            temp.Category = category;
            parameters.Add(temp);
            // Stored and returned as plain text, with the same null-ignoring setter pattern as the
            // other text fields.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.SocialSecurity;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.SocialSecurity = value.ToString();
                    });
            temp.Definition = "SubjectSocialSecurity";
            temp.Label = Strings.SocialSecurity;
            temp.Category = category;
            parameters.Add(temp);
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return workspace.SubjectInfo.State;
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        workspace.SubjectInfo.State = value.ToString();
                    });
            temp.Definition = "SubjectState";
            temp.Label = Strings.State;
            temp.Category = category;
            parameters.Add(temp);
            // The getter returns text from Utilities.GenderToString, but the setter only accepts a
            // GenderType value. Writing back a string, including the one the getter produced,
            // leaves the gender unchanged.
            temp = new DynamicReadWriteParameter(delegate (IWorkspace workspace) {
                        return Utilities.GenderToString(workspace.SubjectInfo.Gender);
                    }, delegate (IWorkspace workspace, object value) {
                        if ((value == null)) {
                            return;
                        }
                        if ((value is GenderType)) {
                            workspace.SubjectInfo.Gender = ((GenderType)(value));
                        }
                    });
            temp.Definition = "SubjectGender";
            temp.Label = Strings.Gender;
            temp.Category = category;
            parameters.Add(temp);
        }
    }
}
