using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities;
using Strings = BraneRix.CommonStrings.Strings;
using Utilities = Lorvitor.ComponentModel.Utilities;

namespace Lorvitor.DynamicParameters
{
   /// <summary>
   /// The general report parameters (subject, recording, technician, user and company) of
   /// GeneralParametersPlugin, registered in the style of PSGParameters: each one is identified by
   /// its Definition string, so changing a Definition changes the key that reports use.
   /// </summary>
   public static class GeneralParameters
   {
      public static void RegisterParameters(IParameters parameters)
      {
         RegisterSubjectInformation(parameters);
         RegisterRecording(parameters);
         RegisterTechnicianInformation(parameters);
         RegisterUserAndCompanyInformation(parameters);
      }

      private static SystemUnits Units(ICommonAppSettings settings)
      {
         // Read on every call, so a change in the settings takes effect the next time a value is read.
         return new SystemUnits { System = (SystemUnits.UnitSystem)settings.GetIntValue("UnitSystem", 0) };
      }

      private static void Add<T>(IParameters parameters, T parameter, string definition, string label, string category, string unit = null, string description = null) where T : ParameterBase, IParameter
      {
         parameter.Definition = definition;
         parameter.Label = label;
         parameter.Category = category;
         if (unit != null) parameter.Unit = unit;
         if (description != null) parameter.Description = description;
         parameters.Add(parameter);
      }

      private static void RegisterUserAndCompanyInformation(IParameters parameters)
      {
         var category = Strings.CategoryUserAndCompany;
         // Any unit system other than Metric or US gives an empty label.
         Add(parameters, new SettingsParameter(s => Units(s).System == SystemUnits.UnitSystem.Metric ? "cm" : Units(s).System == SystemUnits.UnitSystem.US ? "in" : string.Empty),
            "UserHeightUnit", Strings.HeightUnit, category);
         Add(parameters, new SettingsParameter(s => Units(s).System == SystemUnits.UnitSystem.Metric ? "kg" : Units(s).System == SystemUnits.UnitSystem.US ? "lbs" : string.Empty),
            "UserWeightUnit", Strings.WeightUnit, category);
         Add(parameters, new SettingsParameter(s => s.UserName), "UserName", Strings.Parameter_UserName, category);
         Add(parameters, new SettingsParameter(s => s.UserInitials), "UserInitials", Strings.Parameter_UserInitialis, category);
         Add(parameters, new SettingsParameter(s => s.UserEmail), "UserEmail", Strings.Parameter_UserEmail, category);
         Add(parameters, new SettingsParameter(s => s.CompanyAddress), "CompanyAddress", Strings.Parameter_CompanyAddress, category);
         Add(parameters, new SettingsParameter(s => s.CompanyEmail), "CompanyEmail", Strings.Parameter_CompanyEmail, category);
         Add(parameters, new SettingsParameter(s => s.CompanyLogo), "CompanyLogo", Strings.Parameter_CompanyLogo, category);
         Add(parameters, new SettingsParameter(s => s.CompanyName), "CompanyName", Strings.Parameter_CompanyName, category);
         Add(parameters, new SettingsParameter(s => s.CompanyWebSite), "CompanyWebSite", Strings.Parameter_CompanyWebSite, category);
         // Taken when read, in the current culture's default date and time format.
         Add(parameters, new SettingsParameter(s => DateTime.Now.ToString()), "CurrentDateTime", Strings.Parameter_CurrentDateTime, category);
      }

      private static void RegisterTechnicianInformation(IParameters parameters)
      {
         // Without a recording, this and the other recording-based parameters return an empty string.
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Info.TechnicianInfo.FullName),
            "TechnicianName", Strings.Parameter_TechnicianName, Strings.ParameterCategoryTechnicianInformation);
         // The technician info's notes, then one "<time> - <notes>" line per technician-note marker of the unfiltered
         // active statistics (filtering does not hide them).
         Add(parameters, new RecordingStatisticsParameter((r, statistics) =>
         {
            if (r == null) return string.Empty;
            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(r.Info.TechnicianInfo.Notes)) builder.AppendLine(r.Info.TechnicianInfo.Notes);
            foreach (Marker note in statistics.Active.Unfiltered.Markers[FullTypes.Technician.Note].Items.ToMarkers())
               builder.AppendLine(string.Format("{0} - {1}", BraneRix.ComponentModel.ReportFormat.Time(note.Period.From), note.Properties["notes"].Value));
            return builder.ToString();
         }), "TechnicianNotes", Strings.TechnicianNotes, Strings.ParameterCategoryTechnicianInformation);
         // Belongs in the Recording category, though registered beside the technician parameters.
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Info.InterpretationNotes),
            "InterpretationNotes", Strings.InterpertationNotes, Strings.ParameterCategoryRecording);
      }

      /// <summary>Signals' start to stop, not the times in Recording.Info.</summary>
      private static Period RecordingPeriod(IRecording recording)
      {
         return new Period(recording.Signals.StartTime, recording.Signals.StopTime);
      }

      /// <summary>Empty without a recording, NA without a stored duration (or stop time, when <paramref name="byStop"/>).</summary>
      private static RecordingParameter FromRecording(bool byStop, Func<IRecording, object> value)
      {
         return new RecordingParameter(r =>
         {
            if (r == null) return string.Empty;
            if (byStop ? !r.Info.RecordingStop.HasValue : !r.Info.RecordingDuration.HasValue) return Strings.NA;
            return value(r);
         });
      }

      private static void RegisterRecording(IParameters parameters)
      {
         var category = Strings.ParameterCategoryRecording;
         Add(parameters, new PeriodsParameter(periods => periods.Active), "ActivePeriod", Strings.RecordingPeriod, category, description: Strings.RecordingPeriodDescription);
         Add(parameters, new RecordingParameter(r => r != null ? Path.GetFileName(r.Info.Storage.Directory) : string.Empty),
            "FolderName", Strings.FolderName, category, description: Strings.FolderNameDescription);
         // Session length from signal start to stop, gaps included (unlike RecordingDuration).
         Add(parameters, FromRecording(false, r => RecordingPeriod(r).Duration.TotalMinutes),
            "RecordingDurationSessionTotal", Strings.Parameter_RecordingDurationSessionTotal, category, Strings.Unit_Minute);
         // Minutes covered by the signal periods themselves.
         Add(parameters, FromRecording(false, r => r.Signals.ToPeriods().Duration.TotalMinutes),
            "RecordingDuration", Strings.RecordingDuration, category, Strings.Unit_Minute);
         Add(parameters, FromRecording(false, r => r.Signals.ToPeriods().Duration.TotalHours),
            "RecordingDurationH", Strings.RecordingDuration + "(" + Strings.Unit_Hour + ")", category, Strings.Unit_Hour);
         Add(parameters, FromRecording(true, r => RecordingPeriod(r).From.ToShortTimeString()), "RecordingStartTime", Strings.RecordingStartTime, category);
         Add(parameters, FromRecording(true, r => RecordingPeriod(r).From.ToShortDateString()), "RecordingStartDate", Strings.RecordingStartDate, category);
         Add(parameters, FromRecording(true, r => RecordingPeriod(r).To.ToShortTimeString()), "RecordingStopTime", Strings.RecordingStopTime, category);
         Add(parameters, FromRecording(true, r => RecordingPeriod(r).To.ToShortDateString()), "RecordingStopDate", Strings.RecordingStopDate, category);
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : Utilities.StatusToText(r.Info.Status)), "RecordingStatus", Strings.Status, category);
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Info.RecordingTags), "RecordingTags", Strings.Tags, category);
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Info.Type), "RecordingFileType", Strings.RecordingFileType, category);
         // NA when the active scoring has no group.
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Scorings.Active.Group == null ? Strings.NA : r.Scorings.Active.Group.Name),
            "ScoringName", Strings.ScoringName, category, description: Strings.ScoringNameDescription);
         Add(parameters, new RecordingParameter(r => r == null ? string.Empty : r.Info.RecID), "RecordingID", Strings.Parameter_RecordingID, category);
         Add(parameters, new RecordingParameter(r => r != null ? r.Info.DeviceInfo.Serial : string.Empty), "DeviceSerial", Strings.Parameter_DeviceSerialNumber, category);
         Add(parameters, new RecordingParameter(r => r != null ? r.Info.DeviceInfo.Name : string.Empty), "DeviceType", Strings.Parameter_DeviceType, category);
         Add(parameters, new RecordingParameter(r => r != null ? r.Info.DeviceInfo.FirmwareVersion : string.Empty), "DeviceFirmwareVersion", Strings.Parameter_DeviceFirmware, category);
      }

      private static SubjectInfoWriteableParameter Text(Func<ISubjectInfo, string> get, Action<ISubjectInfo, string> set)
      {
         // A null value is ignored and keeps the current one.
         return new SubjectInfoWriteableParameter(s => get(s), (s, value) => { if (value != null) set(s, value.ToString()); });
      }

      private static void RegisterSubjectInformation(IParameters parameters)
      {
         var category = Strings.ParameterCategoryPatientInfo;
         Add(parameters, Text(s => s.ID, (s, v) => s.ID = v), "SubjectID", Strings.PatientID, category, description: Strings.PatientIdDescription);
         // Notes stored as RTF become plain text with line breaks joined by commas, so the value
         // stays on one line in a report; null or empty notes are returned as they are.
         Add(parameters, new SubjectInfoParameter(s =>
         {
            var notes = s.Notes;
            if (string.IsNullOrEmpty(notes)) return notes;
            if (notes.StartsWith(@"{\rtf")) notes = new RichTextBox { Rtf = notes }.Text.Replace("\r\n", ",").Replace("\n", ",");
            return notes;
         }), "SubjectNotes", Strings.PatientNotes, category, description: Strings.PatientNotesDescription);
         Add(parameters, new SubjectInfoParameter(s => s.FullName), "SubjectName", Strings.FullName, category, description: Strings.PatientNameDescription);
         // true gives the US name order.
         Add(parameters, new SubjectInfoParameter(s => s.GetFullName(true)), "SubjectNameUS", Strings.Parameter_FullNameUS, category, description: Strings.PatientNameDescription);
         Add(parameters, Text(s => s.FirstName, (s, v) => s.FirstName = v), "SubjectFirstName", Strings.FirstName, category);
         Add(parameters, Text(s => s.LastName, (s, v) => s.LastName = v), "SubjectLastName", Strings.LastName, category);
         Add(parameters, Text(s => s.Address, (s, v) => s.Address = v), "SubjectAddress", Strings.SubjectAddress, category);
         // Empty without a recording, null without a recording start, empty when the age is unknown, else the age at the recording's start.
         Add(parameters, new RecordingSubjectInfoParameter((r, s) =>
         {
            if (r == null) return string.Empty;
            if (!r.Info.RecordingStart.HasValue) return null;
            var age = s.GetAgeAt(r.Info.RecordingStart);
            return age != null ? (object)age.Value : "";
         }), "SubjectAge", Strings.Age, category);
         Add(parameters, new SubjectInfoParameter(s => ReportFormat.Value(s.BMI)), "SubjectBMI", Strings.BMI, category);
         Add(parameters, Text(s => s.City, (s, v) => s.City = v), "SubjectCity", Strings.City, category);
         Add(parameters, new SubjectInfoWriteableParameter(s => s.DateOfBirth != null ? s.DateOfBirth.Value.ToShortDateString() : "", (s, value) =>
         {
            // Null clears the date; a DateTime is stored; a string only if DateTime.TryParse takes it.
            if (value == null) { s.DateOfBirth = null; return; }
            if (value is DateTime date) { s.DateOfBirth = date; return; }
            if (value is string && DateTime.TryParse(value.ToString(), out var parsed)) s.DateOfBirth = parsed;
         }), "SubjectDOB", Strings.DateOfBirth, category);
         Add(parameters, Text(s => s.Email, (s, v) => s.Email = v), "SubjectEmail", Strings.Email, category);
         // Height and weight are shown in the settings' unit system; zero or less gives an empty string.
         Add(parameters, new SubjectInfoSettingsWriteableParameter((s, settings) => s.Height > 0 ? (object)Units(settings).ToLength(s.Height) : string.Empty,
            (s, settings, value) => { var h = FromUnits(Units(settings).FromLength, value); if (h.HasValue) s.Height = h.Value; }), "SubjectHeight", Strings.Height, category);
         Add(parameters, new SubjectInfoSettingsWriteableParameter((s, settings) => s.Weight > 0 ? (object)Units(settings).ToWeight(s.Weight) : string.Empty,
            (s, settings, value) => { var w = FromUnits(Units(settings).FromWeight, value); if (w.HasValue) s.Weight = w.Value; }), "SubjectWeight", Strings.Weight, category);
         Add(parameters, Text(s => s.MiddleName, (s, v) => s.MiddleName = v), "SubjectMiddleName", Strings.MiddleName, category);
         Add(parameters, Text(s => s.Phone, (s, v) => s.Phone = v), "SubjectPhone", Strings.Phone, category);
         Add(parameters, Text(s => s.PostalCode, (s, v) => s.PostalCode = v), "SubjectPostalCode", Strings.PostalCode, category);
         Add(parameters, Text(s => s.SocialSecurity, (s, v) => s.SocialSecurity = v), "SubjectSocialSecurity", Strings.SocialSecurity, category);
         Add(parameters, Text(s => s.State, (s, v) => s.State = v), "SubjectState", Strings.State, category);
         // Shown as text; only a GenderType value is written back.
         Add(parameters, new SubjectInfoWriteableParameter(s => Utilities.GenderToString(s.Gender), (s, value) => { if (value is GenderType g) s.Gender = g; }),
            "SubjectGender", Strings.Gender, category);
      }

      /// <summary>A double, or a string as a number (invalid text changes nothing), converted from the unit system.</summary>
      private static double? FromUnits(Func<double, double> convert, object value)
      {
         if (value is double d) return convert(d);
         if (value is string)
         {
            try { return convert(DoubleUtils.DoubleStringToValue(value.ToString())); }
            catch { }
         }
         return null;
      }
   }
}
