/*
 * A central table of column-name strings, so code that reads or writes records names a field by a
 * constant instead of repeating the literal.
 */
using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// All members are const, so their values are copied into each calling assembly at compile
    /// time. Changing a literal means rebuilding those callers, and the stored data must already
    /// use the new name.
    /// </summary>
    public static class DbColumns
    {
        public const string Action = "action";
        /// <summary>
        /// The case style varies: this value is PascalCase while most others, such as
        /// DateCreated's, are snake_case. An ordinal comparison treats "address" as a different
        /// column.
        /// </summary>
        public const string Address = "Address";
        public const string AliasType = "alias_type";
        public const string Category = "category";
        public const string City = "City";
        public const string Classification = "classification";
        public const string ClassName = "class_name";
        public const string Data = "data";
        public const string DateCreated = "date_created";
        public const string DateModified = "date_modified";
        public const string DateOfBirth = "date_of_birth";
        public const string Definition = "definition";
        public const string Description = "description";
        public const string Duration = "Duration";
        /// <summary>
        /// DeviceID maps to device_id, while SubjectID and RecordingID below do not follow that
        /// pattern.
        /// </summary>
        public const string DeviceID = "device_id";
        public const string Email = "Email";
        public const string EndsAt = "ends_at";
        public const string Firmware = "firmware";
        public const string FirstName = "first_name";
        public const string FullName = "full_name";
        public const string Gender = "gender";
        public const string GroupId = "group_id";
        public const string Guid = "guid";
        public const string Height = "height";
        public const string Image = "image";
        public const string InReport = "in_report";
        public const string IsDeleted = "is_deleted";
        public const string IsOnlineDevice = "is_online_device";
        public const string IsScoring = "is_scoring";
        public const string Key = "key";
        public const string Label = "label";
        public const string LastName = "last_name";
        public const string LastUpdate = "last_update";
        public const string Location = "location";
        public const string LocationGroup = "location_group";
        public const string LocationType = "location_type";
        public const string MainType = "main_type";
        /// <summary>
        /// This value has no underscore between its words, unlike signal_types below. The literal,
        /// not the constant name, is what must match the stored data.
        /// </summary>
        public const string MarkerTypes = "markertypes";
        public const string MiddleName = "middle_name";
        public const string Name = "name";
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
        public const string SignalType = "signal_type";
        /// <summary>
        /// It differs from SignalType ("signal_type") only by a trailing s. Step and Steps differ
        /// in the same way.
        /// </summary>
        public const string SignalTypes = "signal_types";
        public const string SourceType = "source_type";
        public const string Species = "species";
        public const string StartsAt = "starts_at";
        public const string State = "State";
        public const string StudyNumber = "study_number";
        public const string StudyType = "study_type";
        public const string SubType = "sub_type";
        /// <summary>
        /// A member named System hides the System namespace inside DbColumns, so any code placed in
        /// this class would need global::System to reach it.
        /// </summary>
        public const string System = "System";
        public const string Tags = "tags";
        public const string Template = "template";
        /// <summary>
        /// The constant names end in ID, but the stored names spell out identifier, as in
        /// subject_identifier and recording_identifier.
        /// </summary>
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
        /// <summary>
        /// HighFrequency, LowFrequency and Powerline are single lowercase words with no separator.
        /// </summary>
        public const string HighFrequency = "highfrequency";
        public const string LowFrequency = "lowfrequency";
        public const string Powerline = "powerline";
        public const string Locked = "locked";
        public const string UserName = "username";
        public const string Channels = "channels";
        public const string IsAccessPoint = "is_access_point";
        public const string IsAutomatic = "is_automatic";
        public const string IsBusy = "is_busy";
    }
}
