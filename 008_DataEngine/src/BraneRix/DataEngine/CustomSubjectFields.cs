/*
 * Stores per-subject custom field values and the templates that define those fields, across up to
 * three IData stores. Values and recording entries live in the recording database. Templates are
 * edited in the local settings store and, when a global settings store is given, are also read
 * from it with IsLocal set to false, with local entries taking precedence in lookups. The
 * constructor moves any templates still held in the recording database into the local store. Reads
 * fill in template default values for subjects that have no stored value, most writes raise
 * Modified, and values placed into SQL text go through EscapeSql.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.Threading;

namespace BraneRix.DataEngine
{
    public class CustomSubjectFields : ICustomPatientFields
    {
        /// <summary>
        /// The backing delegate for Modified, changed only through the compare-exchange loops
        /// below.
        /// </summary>
        private EventHandler ModifiedHandler = null;
        private IData Database = null;
        private IData LocalSettings = null;
        private IData GlobalSettings = null;
        private CustomSubjectFields()
        {
        }
        public CustomSubjectFields(IData recordingDB, IData localSettings, IData globalSettings)
        {
            // Only the recording database is checked here; most members dereference LocalSettings
            // without a check, while GlobalSettings may be null.
            if (recordingDB == null)
                throw new NullReferenceException();
            this.LocalSettings = localSettings;
            this.GlobalSettings = globalSettings;
            this.Database = recordingDB;
            // Migration runs on every construction; once the recording database holds no
            // templates, there is nothing left to copy.
            MigratePatientFieldTemplatesToLocalDBs();
        }
        public event EventHandler Modified
        {
            add
            {
                EventHandler handler2;
                EventHandler source = this.ModifiedHandler;
                // A lock-free add: it combines the handler with the current delegate and publishes
                // the result only if no other thread replaced the delegate in the meantime,
                // otherwise it retries with the newer value.
                do
                {
                    handler2 = source;
                    EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
                    source = Interlocked.CompareExchange<EventHandler>(ref this.ModifiedHandler, handler3, handler2);
                }
                while (source != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler source = this.ModifiedHandler;
                // The same retry loop as in add, using Delegate.Remove.
                do
                {
                    handler2 = source;
                    EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
                    source = Interlocked.CompareExchange<EventHandler>(ref this.ModifiedHandler, handler3, handler2);
                }
                while (source != handler2);
            }
        }
        public IEnumerable<IPatientFieldTemplate> AllFieldTemplates
        {
            get
            {
                List<PatientFieldTemplate> templates = new List<PatientFieldTemplate>();
                // Local templates come first, then global ones; a PropertyID present in both
                // stores appears twice in the result.
                templates.AddRange(this.LocalSettings.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>());

                if (this.GlobalSettings != null)
                    foreach (PatientFieldTemplate tmp in this.GlobalSettings.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>())
                    {
                        tmp.IsLocal = false;
                        templates.Add(tmp);
                    }
                return templates;
            }
        }
        public IPatientFieldTemplate FindTemplate(string propertyID)
        {
            // The local store is searched first, so a local template hides a global one with the
            // same PropertyID; the result is null when neither store has it.
            PatientFieldTemplate[] arr = this.LocalSettings.Filtered<PatientFieldTemplate>("Properties.PropertyID=N'{0}'", propertyID).ConvertTo<PatientFieldTemplate>();
            if (arr.Length > 0)
                return arr[0];
            if (this.GlobalSettings != null)
            {
                arr = this.GlobalSettings.Filtered<PatientFieldTemplate>("Properties.PropertyID=N'{0}'", propertyID).ConvertTo<PatientFieldTemplate>();
                if (arr.Length > 0)
                {
                    arr[0].IsLocal = false;
                    return arr[0];
                }
            }
            return null;
        }
        public int AllFieldTemplatesCount
        {
            // The sum of both store counts, with duplicates across the stores included.
            get { return (int)this.LocalSettings.Count<PatientFieldTemplate>() + (this.GlobalSettings != null ? (int)this.GlobalSettings.Count<PatientFieldTemplate>() : 0); }
        }
        public void UpdateFieldTemplate(IPatientFieldTemplate field, string initialPropertyID)
        {
            // An existing template under the old ID is rewritten in the local store, which also
            // allows renaming it to field.PropertyID; Type and IsSystem are inserted unquoted
            // through their string form.
            if (FindTemplate(initialPropertyID) != null)
            {
                this.LocalSettings.RunNonQuery(string.Format("UPDATE [{0}] SET " +
                                                   "Properties.Description=N'{1}'," +
                                                   "Properties.Category=N'{2}'," +
                                                   "Properties.TabGroupLabel=N'{3}'," +
                                                   "Properties.Type={4}," +
                                                   "Properties.Label=N'{5}'," +
                                                   "Properties.Choices=N'{6}'," +
                                                   "Properties.PropertyID=N'{7}'," +
                                                   "Properties.IsSystem={8}," +
                                                   "Properties.DefaultValue=N'{9}', " +
                                                   "Properties.FieldSize=N'{10}', " +
                                                   "Properties.UnitLabel=N'{11}' " +
                                                   "WHERE Properties.PropertyID=N'{12}' ",
                                                   PatientFieldTemplate.DBSchema.TableName,
                                                   EscapeSql(field.Description),
                                                   EscapeSql(field.Category),
                                                   EscapeSql(field.TabGroupLabel),
                                                   field.Type,
                                                   EscapeSql(field.Label),
                                                   EscapeSql(field.Choices),
                                                   EscapeSql(field.PropertyID),
                                                   field.IsSystem,
                                                   EscapeSql(field.DefaultValue),
                                                   EscapeSql(field.FieldSize),
                                                   EscapeSql(field.UnitLabel),
                                                   EscapeSql(initialPropertyID)));

                this.OnModified();
            }
            else
            {
                // When no template has the old ID, the delete matches nothing and the field is
                // added as new; Modified fires for the delete and again for the add.
                RemoveFieldTemplate(initialPropertyID);
                AddFieldTemplate(field);
            }
        }
        public void AddFieldTemplate(IPatientFieldTemplate field)
        {
            // A PropertyID already defined in either store is skipped without an event; the cast
            // requires a PatientFieldTemplate instance.
            if (FindTemplate(field.PropertyID) == null)
            {
                this.LocalSettings.Write<PatientFieldTemplate>((PatientFieldTemplate)field);
                this.OnModified();
            }
        }
        public void RemoveFieldTemplate(string propertyID)
        {
            if (this.LocalSettings != null)
            {
                // Deletes from the local store only, and raises Modified whether or not a row
                // matched.
                this.LocalSettings.Delete<PatientFieldTemplate>(string.Format("Properties.PropertyID=N'{0}'", EscapeSql(propertyID)));
                this.OnModified();
            }
        }
        public bool ContainsFieldTemplate(string propertyID)
        {
            // True when either store has a template with this PropertyID; the global store is
            // queried even when the local one already matched.
            bool localFound = this.LocalSettings.CountFiltered<PatientFieldTemplate>(string.Format("Properties.PropertyID=N'{0}'", EscapeSql(propertyID))) > 0;

            if (this.GlobalSettings != null)
            {
                bool globalFound = this.GlobalSettings.CountFiltered<PatientFieldTemplate>(string.Format("Properties.PropertyID=N'{0}'", EscapeSql(propertyID))) > 0;
                
                if (localFound == false)
                    return globalFound;
                
                return true;
            }
            return localFound;
        }
        public IPatientFieldTemplate CreateFieldTemplate()
        {
            return new PatientFieldTemplate();
        }
        public IEnumerable<IPatientField> GetFields(string subjectGuid)
        {
            List<IPatientField> fields = new List<IPatientField>();

            fields.AddRange(this.Database.Filtered<StoredPatientField>( 
                                                            "Properties.PatientGuid=N'{0}'", subjectGuid)
                               .ConvertTo<StoredPatientField>());
                
            foreach (IPatientFieldTemplate ft in this.AllFieldTemplates)
            {
                // Synthesized default fields are added to the same list that IsValueSet checks, so
                // a PropertyID listed in both stores yields one default, the local one. For
                // example, a template Height with default 170 and no stored Height gives an
                // in-memory field with value 170 that is never written to the database.
                if(IsValueSet(fields, ft) == false && string.IsNullOrEmpty(ft.DefaultValue) == false)
                {
                    StoredPatientField subjectField = new StoredPatientField(subjectGuid, ft.PropertyID, ft.DefaultValue);
                    fields.Add(subjectField);
                }
            }
            return fields.ToArray();
        }
        private static bool IsValueSet(List<IPatientField> fields, IPatientFieldTemplate ft)
        {
            foreach (IPatientField pf in fields)
            {
                // PropertyIDs are compared with ordinal, case-sensitive string equality.
                if (pf.PropertyID == ft.PropertyID)
                    return true;
            }
            return false;
        }
        public IEnumerable<RecordingEntry> GetEntries(string propertyID, string value)
        {
            string sql;
            IEnumerable<RecordingEntry> result;

            try
            {
                // Matches entries whose type equals propertyID and whose value equals value, with
                // the value comparison collated case-insensitively.
                sql = string.Format("SELECT {0}.* FROM {0} WHERE {1}.EntryType=N'{2}' AND {1}.EntryValue=N'{3}' COLLATE NOCASE",
                                                                                            RecordingEntry.Schema.TableName,
                                                                                            "Properties",
                                                                                            EscapeSql(propertyID),
                                                                                            EscapeSql(value));

                result = this.Database.RunQueryFiltered<RecordingEntry>(sql);
            }
            catch
            {
                // Any failure while building or running the query gives an empty array instead of
                // an exception.
                return new RecordingEntry[0];
            }
            return result;
        }
        public IPatientField CreateField()
        {
            return new StoredPatientField();
        }
        public void AddField(IPatientField field, IPatientFieldTemplate template)
        {
            // A template, if one is given, is added to the local store unless either store already
            // defines its PropertyID.
            if (template != null)
            {
                if ( this.ContainsFieldTemplate(template.PropertyID) == false )
                {
                    this.AddFieldTemplate((PatientFieldTemplate)template);
                }
            }
            
            // Fields without a subject GUID are not stored and raise no event; otherwise any
            // stored value for the same subject and property is deleted before the new one is
            // written, so each pair keeps a single row.
            if (string.IsNullOrEmpty(field.PatientGuid) == false)
            {
                string query = string.Format("{0}=N'{1}' AND {2}=N'{3}' COLLATE NOCASE",
                                                "PatientGuid",
                                                EscapeSql(field.PatientGuid),
                                                "PropertyID",
                                                EscapeSql(field.PropertyID));

                this.Database.Delete<StoredPatientField>(query);
                this.Database.Write<StoredPatientField>((StoredPatientField)field);
                this.OnModified();
            }
        }
        public void RemoveField(IPatientField field)
        {
            string query = string.Format("{0}=N'{1}' AND {2}=N'{3}' COLLATE NOCASE",
                                                "PatientGuid",
                                                EscapeSql(field.PatientGuid),
                                                "PropertyID",
                                                EscapeSql(field.PropertyID));

            this.Database.Delete<StoredPatientField>(query);
            this.OnModified();
        }
        public IPatientField FindField(string propertyID, string subjectGuid)
        {
            // Subject GUIDs are compared ignoring case, in memory, after filtering by PropertyID;
            // with no stored match a template default is returned as a new unsaved field, and
            // otherwise null.
            var foundFields = this.Database.Filtered<StoredPatientField>("Properties.PropertyID=N'{0}'", propertyID).ConvertTo<StoredPatientField>();
            foreach (var field in foundFields)
            {
                if (string.Compare(field.PatientGuid, subjectGuid, true) == 0)
                    return field;
            }

            foreach (IPatientFieldTemplate ft in this.AllFieldTemplates)
            {
                if (ft.PropertyID == propertyID && string.IsNullOrEmpty(ft.DefaultValue) == false)
                {
                    StoredPatientField field = new StoredPatientField(subjectGuid, ft.PropertyID, ft.DefaultValue);
                    return field;
				}
            }
            return null;
        }
        public void RemoveField(string propertyID, string subjectGuid)
        {
            // Raises Modified even when no row was deleted; RemoveAllFields below does the same
            // for every subject at once.
            this.Database.Delete<StoredPatientField>(string.Format("Properties.PropertyID=N'{0}' AND Properties.PatientGuid=N'{1}'", 
                                                                                                    EscapeSql(propertyID), EscapeSql(subjectGuid)));
            this.OnModified();
        }
        public void RemoveAllFields(string propertyID)
        {
            this.Database.Delete<StoredPatientField>(string.Format("Properties.PropertyID=N'{0}'", EscapeSql(propertyID)));
            this.OnModified();
        }
        private void OnModified()
        {
            // Handlers run synchronously on the calling thread, after the store has changed.
            if (this.ModifiedHandler != null)
                this.ModifiedHandler(this, EventArgs.Empty);
        }
        public void Import(ICustomPatientFields fields, string subjectGuid)
        {
            // GetFields includes template defaults, so importing writes those defaults as stored
            // values; passing a null template means that no templates are created.
            IEnumerable<IPatientField> patientFields = fields.GetFields(subjectGuid);
            foreach (IPatientField pf in patientFields)
            {
                AddField(pf, null);
            }
        }
        private void MigratePatientFieldTemplatesToLocalDBs()
        {
            try
            {
                // Skipped in admin mode. Templates are written to the local store before the
                // recording database copy is deleted, so a failed write leaves the originals in
                // place; any exception is swallowed.
                if (Constants.Settings.AdminMode == false)
                {
                    PatientFieldTemplate[] localTemplates = this.Database.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
                    this.LocalSettings.Write<PatientFieldTemplate>(localTemplates);
                    this.Database.BeginTransaction();
                    this.Database.DeleteAll<PatientFieldTemplate>();
                    this.Database.CommitTransaction();
                }
            }
            catch { }
            return;
        }
        private static string EscapeSql(object value)
        {
            // Null stays null, which string.Format renders as an empty string; otherwise each
            // single quote is doubled, so it's becomes it''s.
            if (value == null)
                return null;
            return value.ToString().Replace("'", "''");
        }
    }
}
