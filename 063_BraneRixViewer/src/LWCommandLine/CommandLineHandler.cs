/*
 * Groups fixed field names in a nested Schema class of string constants, covering configuration,
 * recording, channel, oximeter and patient details. Each constant's value is spelled exactly like
 * its identifier, so anything that looks values up by these strings depends on that exact
 * spelling. No logic lives here. The class only supplies shared names, so a typo in a literal
 * elsewhere is avoided by referring to these constants.
 */
namespace BraneRix.Viewer.LWCommandLine
{
    using System;

    internal static class CommandLineHandler
    {
        /// <summary>
        /// Changing a value here changes the text that callers match against. Renaming an
        /// identifier alone leaves the matched string as it was.
        /// </summary>
        internal static class Schema
        {
            internal const string Configuration = "Configuration";

            internal const string RecordingID = "RecordingID";

            internal const string SnoreSound = "SnoreSound";

            internal const string Pressure = "Pressure";

            /// <summary>
            /// Inside Schema, the names Type and DateTime refer to these strings. Code placed in
            /// this class must write System.Type or System.DateTime to reach the framework types.
            /// </summary>
            internal const string Type = "Type";

            internal const string Channel = "Channel";

            internal const string Number = "Number";

            internal const string Label = "Label";

            internal const string Unit = "Unit";

            internal const string Oximeter = "Oximeter";

            internal const string SerialNumber = "SerialNumber";

            internal const string Recording = "Recording";

            internal const string Duration = "Duration";

            internal const string StartAt = "StartAt";

            internal const string DateTime = "DateTime";

            internal const string Nights = "Nights";

            internal const string Patient = "Patient";

            internal const string ID = "ID";

            internal const string Name = "Name";

            internal const string Gender = "Gender";

            internal const string Height = "Height";

            internal const string Weight = "Weight";

            internal const string SignalStatus = "SignalStatus";

            internal const string DOB = "DOB";

            /// <summary>
            /// Patient identity and contact fields follow. They are still only names here; the
            /// values come from wherever the schema is applied.
            /// </summary>
            internal const string SocialSecurityNumber = "SocialSecurityNumber";

            internal const string Address = "Address";
            
            internal const string City = "City";

            internal const string State = "State";

            internal const string PostalCode = "PostalCode";

            internal const string Phone = "Phone";

            internal const string Email = "Email";
        }
    }
}
