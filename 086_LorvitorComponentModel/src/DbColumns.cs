/*
 * Column names shared by the code that reads and writes stored records, so every query uses one
 * spelling. The values are const, so the compiler copies them into each calling assembly: a
 * changed value needs those assemblies rebuilt, and it no longer matches data already stored under
 * the old name. Spellings mix snake_case, PascalCase and run-together lowercase and must be kept
 * exactly as written.
 */
namespace Lorvitor.ComponentModel
{
    public static class DbColumns
    {
        /// <summary>
        /// Inside this class, a simple name such as Action, Guid, Type, Version or System resolves
        /// to these constants before any type or namespace, so code added here must write
        /// global::System.Guid and similar to reach the framework types.
        /// </summary>
        public const string Action = "action";
        /// <summary>
        /// Unlike most names here, Address, City, Duration, Email, Phone, PostalCode, State and
        /// System are PascalCase; where lookups are case-sensitive the capitals matter.
        /// </summary>
        public const string Address = "Address";
        public const string AliasType = "alias_type";
        public const string Category = "category";
        public const string City = "City";

        public const string Classification = "classification";

        public const string ClassName = "class_name";

        public const string Data = "data";
        /// <summary>
        /// Timestamps use two naming schemes, date_created and date_modified here and created_at
        /// and edited_at near the end; each is a separate column name, not an alias.
        /// </summary>
        public const string DateCreated = "date_created";
        public const string DateModified = "date_modified";
        public const string DateCompleted = "date_completed";
        public const string DateOfBirth = "date_of_birth";
        public const string Definition = "definition";
        public const string Description = "description";
        public const string Duration = "Duration";
        public const string DeviceID = "device_id";
        public const string Email = "Email";
        public const string EndsAt = "ends_at";
        public const string Firmware = "firmware";
        public const string FirstName = "first_name";
        public const string FullName = "full_name";
        public const string Gender = "gender";
        public const string GroupId = "group_id";
        /// <summary>
        /// Guid and Id are different columns; per the note at RecordingTypeEnum, Id is the database
        /// row id.
        /// </summary>
        public const string Guid = "guid";
        public const string Height = "height";
        public const string Id = "id";
        public const string Image = "image";
        public const string InReport = "in_report";
        public const string IsDeleted = "is_deleted";
        public const string IsOnlineDevice = "is_online_device";
        public const string IsScoring = "is_scoring";
        public const string Key = "key";
        public const string KeyId = "key_id";
        public const string Label = "label";
        public const string LastName = "last_name";
        public const string LastUpdate = "last_update";
        public const string Location = "location";
        public const string LocationGroup = "location_group";
        public const string LocationType = "location_type";
        public const string MainType = "main_type";
        /// <summary>
        /// Run-together lowercase names such as markertypes, highfrequency and deviceandtemplateids
        /// have no underscore, and adding one would name a different column.
        /// </summary>
        public const string MarkerTypes = "markertypes";
        public const string MiddleName = "middle_name";
        public const string Name = "name";
        public const string ProfileName = "profilename"; //case sensitive!!
        public const string Notes = "notes";
        public const string Offset = "offset";
        public const string Owner = "owner";
        public const string Path = "path";
        public const string PatientInformation = "patient_information";
        public const string Phone = "Phone";
        public const string PostalCode = "PostalCode";
        public const string Properties = "properties";
        public const string Protocol = "protocol";
        public const string Reference = "reference";
        public const string ScheduleDate = "schedule_date";
        public const string ScoringId = "scoring_id";
        public const string Serial = "serial";
        public const string SignalLabel = "signal_label";
        /// <summary>
        /// SignalType and SignalTypes differ only by a trailing s and are separate columns, as are
        /// Step and Steps, so a one-letter slip silently targets the other column.
        /// </summary>
        public const string SignalType = "signal_type";
        public const string SignalTypes = "signal_types";
        public const string SourceType = "source_type";
        public const string Species = "species";
        public const string StartsAt = "starts_at";
        public const string State = "State";
        public const string StudyNumber = "study_number";
        public const string StudyType = "study_type";
        public const string SubType = "sub_type";
        public const string System = "System";
        public const string Tags = "tags";
        public const string Template = "template";
        public const string SubjectID = "subject_identifier";
        public const string RecordingID = "recording_identifier";
        public const string Time = "time";
        public const string Type = "type";
        public const string Unit = "unit";
        public const string Value = "value";
        public const string Version = "version";
        public const string Weight = "weight";
        public const string Workspace = "workspace";

        public const string Step = "step";
        public const string Steps = "steps";

        public const string Result = "result";

        public const string HighFrequency = "highfrequency";
        public const string LowFrequency = "lowfrequency";
        public const string Powerline = "powerline";

        public const string Locked = "locked";

        public const string UserName = "username";

        public const string Channels = "channels";

        public const string IsAccessPoint = "is_access_point";
        public const string IsAutomatic = "is_automatic";
        public const string IsBusy = "is_busy";

        // Reference table
        public const string Formula = "formula";

        public const string Active = "active";
        public const string OriginalValue = "original_value";
        public const string DesiredValue = "desired_value";

        // Signal table
        public const string PhysicalMaximum = "physical_maximum";

        /// <summary>
        /// Like markertypes, these four names are all lowercase with no separators, unlike the
        /// snake_case columns above.
        /// </summary>
        public const string DeviceAndTemplateIds = "deviceandtemplateids";
        public const string WorkspaceLayoutId = "workspacelayoutid";
        public const string AnalysisName = "analysisname";
        public const string ReportName = "reportname";

        //Id was already taken by database row id
        /// <summary>
        /// Use the id in the RecordingType class.
        /// </summary>
        public const string RecordingTypeEnum = "recordingtypeenum";

        /// <summary>
        /// Processing status for analysis.
        /// </summary>
        public const string Status = "status";


        public const string RecordingState = "recording_state";


        public const string InLab = "in_lab";

        public const string RemovedByUser = "removed_by_user";
        public const string BoundsString = "bounds_string";

        /// <summary>
        /// created_by and created_at pair the creator with a time, and edited_by and edited_at pair
        /// the last editor with a time; use the scheme the record already uses rather than
        /// date_created or date_modified.
        /// </summary>
        public const string CreatedBy = "created_by";
        public const string CreatedAt = "created_at";
        public const string EditedBy = "edited_by";
        public const string EditedAt = "edited_at";

    }
}
