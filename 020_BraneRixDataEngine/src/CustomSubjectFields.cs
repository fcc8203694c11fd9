/*
 * Manages custom subject field definitions (templates) and the values stored for each subject.
 * Templates are written to and deleted from the local settings store. Templates in the optional
 * global settings store are only read, and are flagged non-local. Both sets are merged into a
 * cache that is rebuilt lazily once a template change marks it dirty. Field values live in the
 * repository, and reads fill in template defaults for properties a subject has no stored value
 * for. Writes raise Modified, and Import reconciles the repository with another field source for
 * one subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.RecordingLibrary;
using log4net;

namespace BraneRix.DataEngine
{
    public class CustomSubjectFields : ICustomPatientFields
    {
        private readonly ICustomFieldRepository _recordingIndexRepo;

        public event EventHandler Modified;

        /// <summary>
        /// globalSettings may be null, in which case only local templates are read and checked.
        /// </summary>
        public CustomSubjectFields(ICustomFieldRepository repository, IData localSettings, IData globalSettings)
        {
            _localSettings = localSettings;
            _globalSettings = globalSettings;
            _recordingIndexRepo = repository;
        }

        private readonly IData _localSettings;
        private readonly IData _globalSettings;

        /// <summary>
        /// Starts dirty so the first template read loads from the stores; adding, updating or
        /// removing a template sets it again.
        /// </summary>
        private bool _templateCacheIsDirty = true;
        private List<IPatientFieldTemplate> _templateCache = new List<IPatientFieldTemplate>();

        public IList<IPatientFieldTemplate> AllFieldTemplates()
        {
            UpdateTemplateCache();
            // Returns a copy, so callers cannot alter the cache.
            return _templateCache.ToList();
        }

        private void UpdateTemplateCache()
        {
            if (!_templateCacheIsDirty)
                return;
            _templateCache = new List<IPatientFieldTemplate>();
            // Local templates go first, so a lookup by PropertyID finds a local template before a
            // global one with the same ID. The typed range variable casts each item and throws if
            // one is not a PatientFieldTemplate.
            _templateCache.AddRange(from PatientFieldTemplate t in _localSettings.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>() select t);
            if (_globalSettings != null)
            {
                var globalTemplates = from PatientFieldTemplate t in _globalSettings.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>() select t;
                foreach (PatientFieldTemplate template in globalTemplates)
                {
                    // Global templates are marked non-local as they load; local ones keep the
                    // IsLocal value they were read with.
                    template.IsLocal = false;
                    _templateCache.Add(template);
                }
            }
            _templateCacheIsDirty = false;
        }

        public IPatientFieldTemplate FindTemplate(string propertyID)
        {
            UpdateTemplateCache();
            // Exact, case-sensitive match; null when no template has that ID.
            return _templateCache.FirstOrDefault(t => t.PropertyID == propertyID);
        }

        public int AllFieldTemplatesCount
        {
            // Rebuilds the cache if it is dirty and copies the whole list only to count it.
            get { return AllFieldTemplates().Count; }
        }

        /// <summary>
        /// initialPropertyID names the template as it was, so a different field.PropertyID renames
        /// it: the old local row is deleted and the template is written under the new ID.
        /// </summary>
        public void UpdateFieldTemplate(IPatientFieldTemplate field, string initialPropertyID)
        {
            var template = (PatientFieldTemplate) FindTemplate(initialPropertyID);
            if (template is null)
            {
                // With no existing template this is a plain add, which does nothing if field's ID
                // already exists in either store.
                RemoveFieldTemplate(initialPropertyID);
                AddFieldTemplate(field);
            }

            else
            {
                // The cached instance is overwritten and written back. A template that was found
                // only in global settings ends up in local settings this way, with its IsLocal
                // flag unchanged. Modified is raised twice on this path.
                RemoveFieldTemplate(initialPropertyID);

                template.Description = field.Description;
                template.Category = field.Category;
                template.TabGroupLabel = field.TabGroupLabel;
                template.Type = field.Type;
                template.Label = field.Label;
                template.Choices = field.Choices;
                template.PropertyID = field.PropertyID;
                template.IsSystem = field.IsSystem;
                template.DefaultValue = field.DefaultValue;
                template.FieldSize = field.FieldSize;
                template.UnitLabel = field.UnitLabel;
                _localSettings.Write(template);

                RaiseModified();
            }
            _templateCacheIsDirty = true;
        }

        public void AddFieldTemplate(IPatientFieldTemplate template)
        {
            // Null templates, blank IDs and IDs already present in local or global settings are
            // ignored without raising Modified.
            if (template is null ||
                string.IsNullOrWhiteSpace(template.PropertyID) ||
                ContainsFieldTemplate(template.PropertyID))
                return;

            // Throws InvalidCastException for other implementations; CreateFieldTemplate returns a
            // suitable instance.
            _localSettings.Write((PatientFieldTemplate) template);
            RaiseModified();
            _templateCacheIsDirty = true;
        }

        public void RemoveFieldTemplate(string propertyID)
        {
            // Only local templates are deleted, so a global template with the same ID reappears
            // when the cache is rebuilt. Modified is raised even when no row matched.
            _localSettings.Delete<PatientFieldTemplate>("PropertyID = @propertyId", propertyID);
            RaiseModified();
            _templateCacheIsDirty = true;
        }

        public bool ContainsFieldTemplate(string propertyID)
        {
            // Queries the stores directly rather than the cache.
            bool containsLocal = _localSettings.CountFiltered<PatientFieldTemplate>("PropertyID = @propertyId", propertyID) > 0;
            if (_globalSettings != null)
            {
                bool containsGlobal = _globalSettings.CountFiltered<PatientFieldTemplate>("PropertyID = @propertyId", propertyID) > 0;
                return containsLocal || containsGlobal;
            }
            else
            {
                return containsLocal;
            }
        }

        public IPatientFieldTemplate CreateFieldTemplate()
        {
            return new PatientFieldTemplate();
        }

        public IEnumerable<IPatientField> GetFields(string subjectGuid)
        {
            // A one-argument call binds here, not to the overload with the optional parameter.
            return GetFields(subjectGuid, populateEmptyWithDefaultValue: true);
        }
        
        public IEnumerable<IPatientField> GetFields(string subjectGuid, bool populateEmptyWithDefaultValue = true)
        {
            var fields = new List<IPatientField>();
            // Stored values come first, so they take precedence over defaults.
            fields.AddRange(_recordingIndexRepo.GetPatientFields(subjectGuid));

            // Include fields with default values
            var defaults = AllFieldTemplates().Where(t => !string.IsNullOrEmpty(t.DefaultValue) && !ContainsField(fields, t));
            foreach (var template in defaults)
            {
                // With populateEmptyWithDefaultValue false, each defaulted property still appears,
                // but with an empty value.
                var newField = populateEmptyWithDefaultValue
                    ? new PatientField(subjectGuid, template.PropertyID, template.DefaultValue)
                    : new PatientField(subjectGuid, template.PropertyID, string.Empty);
                fields.Add(newField);
            }

            return fields.ToArray();
        }

        private static bool ContainsField(IEnumerable<IPatientField> fields, IPatientFieldTemplate template)
        {
            foreach (var field in fields)
            {
                if (field.PropertyID == template.PropertyID)
                    return true;
            }
            return false;
        }

        private static readonly ILog _logger = LogManager.GetLogger(typeof(CustomSubjectFields));

        public IEnumerable<RecordingEntry> GetEntries(string propertyID, string value)
        {
            try
            {
                // Any exception is logged and an empty array is returned instead.
                return _recordingIndexRepo.GetEntriesForSubject(propertyID, value); 
            }
            catch (Exception exception)
            {
                _logger.Error("Error when retrieving custom properties", exception);
            }
            return new RecordingEntry[]{};
        }

        public IPatientField CreateField()
        {
            return new PatientField();
        }

        public void AddField(IPatientField field, IPatientFieldTemplate template)
        {
            // The template is ignored if its ID already exists; the field is added in either case.
            AddFieldTemplate(template);
            AddField(field);
        }

        private void AddField(IPatientField field)
        {
            // Fields without a subject GUID or with a blank PropertyID are dropped without raising
            // Modified.
            if (string.IsNullOrEmpty(field.PatientGuid) || string.IsNullOrWhiteSpace(field.PropertyID))
                return;

            _recordingIndexRepo.AddField(field);
            RaiseModified();
        }

        public IPatientField FindField(string propertyId)
        {
            return FindField(propertyId, string.Empty);
        }

        public IPatientField FindField(string propertyId, string subjectGuid)
        {
            var field = _recordingIndexRepo.FindField(subjectGuid, propertyId);
            if (field != null)
                return field;

            // With no stored value, the first template with this ID and a non-empty default yields
            // a new field carrying that default. This field is not written to the repository. The
            // result is null if neither source has the property.
            foreach (var template in AllFieldTemplates())
            {
                if (template.PropertyID == propertyId &&
                    !string.IsNullOrEmpty(template.DefaultValue))
                {
                    return new PatientField(subjectGuid, template.PropertyID, template.DefaultValue);
                }
            }
            return null;

        }

        public void RemoveField(IPatientField field)
        {
            RemoveField(field.PropertyID, field.PatientGuid);
        }

        public void RemoveField(string propertyID, string subjectGuid)
        {
            _recordingIndexRepo.DeleteField(propertyID, subjectGuid);
            RaiseModified();
        }

        public void RemoveAllFields(string propertyID)
        {
            _recordingIndexRepo.DeleteAllFields(propertyID);
            RaiseModified();
        }

        private void RaiseModified()
        {
            Modified?.Invoke(this, EventArgs.Empty);
        }

        public void Import(ICustomPatientFields customPatientFields, string subjectGuid)
        {
            // The source's GetFields fills in template defaults, so defaulted properties count as
            // values to import.
            var uiFields = customPatientFields.GetFields(subjectGuid);
            var dbFields = _recordingIndexRepo.GetPatientFields(subjectGuid);

            var intersectWithDb = dbFields.Where(f => uiFields.Select(x => x.PropertyID).Contains(f.PropertyID)).ToList();
            // Pairs for IDs present on both sides whose values differ.
            var pairs = dbFields.Join(uiFields, db => db.PropertyID, ui => ui.PropertyID, (fromDb, fromUi) => (fromDb, fromUi)).Where(t => t.fromDb.Value != t.fromUi.Value).ToList();
            var modifyExisting = pairs.Any();
            // Counts differ when the source has IDs the repository lacks. For example, source A,
            // B, C against repository A, B gives 2 against 3. Duplicate IDs can also make the
            // counts differ.
            var addMissing = intersectWithDb.Count != uiFields.Count();

            if (!modifyExisting && !addMissing) 
                return;

            bool modificationsWasMade = true; // use this to initiate a RaiseModify if there were additions or modifications
            try
            {
                // Add missing patient fields
                if (addMissing)
                {
                    var missingPatientFields = uiFields.Where(u => !dbFields.Select(d=>d.PropertyID).Contains(u.PropertyID)).ToList();
                    // When the mismatch came only from duplicates, nothing is missing, nothing is
                    // written and the flag is cleared.
                    if (missingPatientFields.Any())
                        _recordingIndexRepo.WritePatientFields(missingPatientFields.Cast<PatientField>().Where(f => f != null));
                    else
                        modificationsWasMade = false;
                }

                // Update modified patient fields
                if (modifyExisting)
                {
                    // Only the source side of each differing pair is sent.
                    _recordingIndexRepo.UpdateExistingPatientFields(subjectGuid, pairs.Select(x => x.fromUi).Cast<PatientField>());
                }
            }
            catch (Exception exception)
            {
                // delete + write method for when something is going wrong wit the update method
                _logger.Error("Error using update method, fallback to old delete+write method", exception);
                // Replaces all of the subject's stored fields with the source's fields; the
                // as-cast drops non-PatientField items. Exceptions thrown here are not caught.
                _recordingIndexRepo.DeletePatientFields(subjectGuid);
                _recordingIndexRepo.WritePatientFields(uiFields.Select(f => f as PatientField).Where(f => f != null));
            }
            
            if (modificationsWasMade)
                RaiseModified();
        }
    }
}
