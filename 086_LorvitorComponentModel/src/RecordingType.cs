/*
 * Defines a recording type and keeps it in two forms: Json.NET text through Serialize and
 * Deserialize, and a database record through GetSchema, WriteTo and ReadFrom. The database form
 * stores only eight scalar fields; the channel, reference and property collections travel only in
 * the JSON or through the copy constructor. RecordLockingHelper adds extension methods on IData
 * that write, find and delete RecordingLock rows. IsLocked and GetActiveLock read whatever rows
 * exist, regardless of which user wrote them.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    public class RecordingType : IDbSerializable
    {
        public RecordingType()
        {
            DeviceAndTemplateIds = new Dictionary<string, string>();
            Properties = new PropertyBag();
            SPPChannels = new SPPTemplates();
            Channels = new ChannelTemplates();
            References = new ReferenceTemplates();
        }

        /// <summary>
        /// The device-to-template map is copied into a new dictionary, but Properties, SPPChannels,
        /// Channels and References are the same instances as the source's, so edits show in both.
        /// Id, Global and IsFromDevice are not copied and keep their defaults.
        /// </summary>
        public RecordingType(RecordingType baseRecordingType)
        {
            Name = baseRecordingType.Name;
            Description = baseRecordingType.Description;
            WorkspaceLayoutId = baseRecordingType.WorkspaceLayoutId;
            AnalysisName = baseRecordingType.AnalysisName;
            AnalysisProtocolId = baseRecordingType.AnalysisProtocolId;
            ReportName = baseRecordingType.ReportName;
            ReportTemplateId = baseRecordingType.ReportTemplateId;
            Type = baseRecordingType.Type;
            DeviceAndTemplateIds = new Dictionary<string, string>(baseRecordingType.DeviceAndTemplateIds);
            Properties = baseRecordingType.Properties;
            SPPChannels = baseRecordingType.SPPChannels;
            Channels = baseRecordingType.Channels;
            References = baseRecordingType.References;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid WorkspaceLayoutId { get; set; }
        public string AnalysisName { get; set; }
        public string ReportName { get; set; }
        public int ReportTemplateId { get; set; }
        public RecordingTypeEnum Type { get; set; }
        /// <summary>
        /// Stored in the database as one JSON text field rather than as separate rows.
        /// </summary>
        public Dictionary<string, string> DeviceAndTemplateIds { get; set; }
        public bool Global { get; set; }
        public bool IsFromDevice { get; set; }
        /// <summary>
        /// Excluded from Serialize output and absent from the database schema, so a JSON or
        /// database round trip leaves it null.
        /// </summary>
        [JsonIgnore]
        public string AnalysisProtocolId { get; set; }

        public ChannelTemplates Channels { get; private set; }
        public SPPTemplates SPPChannels { get; private set; }
        public ReferenceTemplates References { get; private set; }
        public PropertyBag Properties { get; private set; }

        public override string ToString()
        {
            // A type marked as coming from a device shows as its name followed by the localized
            // FromDevice text in parentheses.
            if (IsFromDevice)
            {
                return string.Format("{0} ({1})", Name, Strings.FromDevice);
            }

            return Name;
        }

        public static string RecordingTypeString(RecordingTypeEnum type)
        {
            // Only the three listed families map to a localized group label; any other value
            // yields an empty string.
            switch (type)
            {
                case RecordingTypeEnum.Online:
                    return Strings.OnlineRecordingTypeGroup;
                case RecordingTypeEnum.A1Ambulatory:
                    return Strings.A1AmbulatoryRecordingTypeGroup;
                case RecordingTypeEnum.T3Ambulatory:
                    return Strings.T3AmbulatoryRecordingTypeGroup;
                default:
                    return string.Empty;
            }
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static RecordingType Deserialize(string serializedRecordingType)
        {
            return JsonConvert.DeserializeObject<RecordingType>(serializedRecordingType);
        }

        /// <summary>
        /// Field names must match the keys used in WriteTo and ReadFrom. Global, IsFromDevice and
        /// the collections have no field here.
        /// </summary>
        public DbSchema GetSchema() {

            var schema = new DbSchema("recording", "type_entry");

            schema.AddField("Guid", FieldType.Text, true);
            schema.AddField("Name", FieldType.Text);
            schema.AddField("Description", FieldType.Text);
            schema.AddField("WorkspaceLayoutId", FieldType.Text);
            schema.AddField("AnalysisName", FieldType.Text);
            schema.AddField("ReportName", FieldType.Text);
            schema.AddField("DeviceAndTemplateIds", FieldType.Text);
            schema.AddField("RecordingTypeEnum", FieldType.Long);

            return schema;
        }

        public void WriteTo(Record record)
        {
            record["Guid"] = Id.ToString();
            record["Name"] = Name;
            record["Description"] = Description;
            // Guids go in as text to match the Text fields declared in GetSchema.
            record["WorkspaceLayoutId"] = WorkspaceLayoutId.ToString();
            record["AnalysisName"] = AnalysisName;
            record["ReportName"] = ReportName;
            record["DeviceAndTemplateIds"] = JsonConvert.SerializeObject(DeviceAndTemplateIds);
            // The enum is widened to long to fit the Long field and is narrowed back to int in
            // ReadFrom.
            record["RecordingTypeEnum"] = (long)Type;
        }
        public void ReadFrom(Record record)
        {
            // new Guid throws if the stored text is null or not a valid GUID.
            Id = new Guid((string)record["Guid"]);
            Name = (string)record["Name"];
            Description = (string)record["Description"];
            WorkspaceLayoutId = new Guid((string)record["WorkspaceLayoutId"]);
            AnalysisName = (string)record["AnalysisName"];
            ReportName = (string)record["ReportName"];
            // This replaces the dictionary created by the constructor with whatever the JSON text
            // holds.
            DeviceAndTemplateIds = JsonConvert.DeserializeObject<Dictionary<string, string>>((string)record["DeviceAndTemplateIds"]);
            // The stored value must be a boxed long, because unboxing it directly to int would
            // throw.
            Type = (RecordingTypeEnum)((int)(long)record["RecordingTypeEnum"]);
        }

        /// <summary>
        /// Holds the same element names as RecordingTemplate.Schema.
        /// </summary>
        public static class Schema
        {
            internal const string RecordingTemplate = "RecordingTemplate";
            internal const string Name = "Name";
            internal const string TemplateID = "TemplateID";
            internal const string RecordingID = "RecordingID";
            internal const string DeviceType = "DeviceType";
            internal const string StudyType = "StudyType";
            internal const string Description = "Description";
            internal const string Channels = "Channels";
            internal const string HASH = "HASH";
            internal const string Tags = "Tags";
            internal const string Properties = "Properties";
            internal const string SPPChannels = "SPPChannels";
            internal const string Files = "Files";
            internal const string File = "File";
            internal const string Schedules = "Schedules";
            internal const string References = "References";
        }
    }
    public static class RecordLockingHelper
    {
        /// <summary>
        /// True as soon as any lock row exists, regardless of which user wrote it.
        /// </summary>
        public static bool IsLocked(this IData db)
        {
            return db.Any<RecordingLock>();
        }

        public static void LockRecording(this IData db, string userName)
        {
            // Stamped with local time. No existing lock is checked, so several rows can coexist,
            // and GetActiveLock picks the newest one.
            var lockRecord = new RecordingLock(userName, DateTime.Now);
            db.Write(lockRecord);
        }

        /// <summary>
        /// Returns null when the lock table is missing or empty; otherwise it returns the lock with
        /// the latest TimeStamp.
        /// </summary>
        public static RecordingLock GetActiveLock(this IData db)
        {
            if (db.TableExists<RecordingLock>())
            {
                var locks = db.All<RecordingLock>().ConvertTo<RecordingLock>();
                var orderedLocks = locks.OrderByDescending(a => a.TimeStamp);

                return orderedLocks.FirstOrDefault();
            }

            return null;
        }

        public static void ClearLock(this IData db, string username)
        {
            if (db.TableExists<RecordingLock>())
            {
                // A null user name is treated as empty, and single quotes are doubled so the value
                // stays inside the quoted filter. For example, a'b becomes 'a''b'.
                var escapedUsername = (username ?? string.Empty).Replace("'", "''");
                // Every lock row for that user is deleted, not only the newest one.
                db.Delete<RecordingLock>(string.Format("{0} = '{1}'", "username", escapedUsername));
            }
        }

        public static void ClearLocks(this IData db)
        {
            if (db.TableExists<RecordingLock>())
            {
                db.DeleteAll<RecordingLock>();
            }
        }
    }
}
