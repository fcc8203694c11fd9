/*
 * Keeps custom field templates and per-patient field values in two in-memory lists and edits them
 * by property ID, ignoring case with the current culture. Adding templates or fields and removing
 * fields raise Modified, while template updates and removals and both Load methods do not. The
 * lists can be written to an IData store in one transaction and read back, or written to XML and
 * read back. The store write compares against stored rows, rewrites only rows that differ and
 * deletes rows no longer held. CreateField stamps new fields with the guid held here, which
 * SetPatientGuid can change later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace BraneRix.DataEngine
{
    public class MemoryCustomSubjectFields : ICustomPatientFields
    {
        public MemoryCustomSubjectFields(string patientGuid)
        {
            // Kept for CreateField, which gives every new field this guid.
            _patientGuid = patientGuid;
        }

        public void SetPatientGuid(string patientGuid)
        {
            _patientGuid = patientGuid;
            // Rewrites the guid on every field already held, so all held fields share it
            // afterwards.
            foreach (IPatientField field in _patientFields)
            {
                field.PatientGuid = patientGuid;
            }
        }

        public IList<IPatientFieldTemplate> AllFieldTemplates()
        {
            // Returns the list itself, not a copy, so a caller's edits change this store without
            // raising Modified.
            return _fieldTemplates;
        }

        public int AllFieldTemplatesCount
        {
            get => _fieldTemplates.Count;
        }

        public void AddFieldTemplate(IPatientFieldTemplate template)
        {
            _fieldTemplates.Add(template);
            RaiseModifiedChanged();
        }

        /// <summary>
        /// IndexOf and Remove match by the template's own equality. If a match is found, the passed
        /// instance takes its place at the same position, so order is kept: for [A, B, C], updating
        /// B removes it at index 1 and inserts it there again. Otherwise the template is appended.
        /// Modified is not raised.
        /// </summary>
        public void UpdateFieldTemplate(IPatientFieldTemplate template, string initialPropertyID)
        {
            int index = _fieldTemplates.IndexOf(template);
            _fieldTemplates.Remove(template);
            if (index != -1)
            {
                _fieldTemplates.Insert(index, template);
                return;
            }
            _fieldTemplates.Add(template);
        }

        public void RemoveFieldTemplate(string propertyID)
        {
            // Only the first matching template is removed. Returning right after Remove keeps the
            // foreach from going on over a list it has just changed, which would throw.
            foreach (IPatientFieldTemplate template in _fieldTemplates)
            {
                if (String.Compare(template.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _fieldTemplates.Remove(template);
                    return;
                }
            }
        }

        public bool ContainsFieldTemplate(string propertyID)
        {
            foreach (IPatientFieldTemplate template in _fieldTemplates)
            {
                if (String.Compare(template.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public IPatientFieldTemplate CreateFieldTemplate()
        {
            return new PatientFieldTemplate();
        }

        public IEnumerable<IPatientField> GetFields(string patientID)
        {
            return _patientFields;
        }

        public IPatientField CreateField()
        {
            // Gets the current guid; Load(string) overwrites it when the XML names a patient.
            return new PatientField { PatientGuid = _patientGuid };
        }

        public IPatientField FindField(string propertyId)
        {
            return FindField(propertyId, string.Empty);
        }

        public IPatientField FindField(string propertyID, string subjectGuid)
        {
            // Returns the first field whose property ID matches, or null when none does.
            return _patientFields.Find(p => String.Compare(p.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public void AddField(IPatientField field, IPatientFieldTemplate template)
        {
            // A template is added only when one is given and none with the same ID exists, so
            // templates stay unique by ID. The field itself is always appended, even when it
            // duplicates one already held. When a template is added, Modified fires twice.
            if (template != null && !ContainsFieldTemplate(template.PropertyID))
            {
                AddFieldTemplate(template);
            }

            _patientFields.Add(field);
            RaiseModifiedChanged();
        }

        public void RemoveField(IPatientField field)
        {
            foreach (IPatientField patientField in _patientFields)
            {
                // A match needs the same guid, compared ordinally, and the same property ID,
                // compared ignoring case. The break after Remove stops the enumeration of the
                // changed list. Modified fires even when nothing matched.
                if (patientField.PatientGuid == field.PatientGuid && (String.Compare(patientField.PropertyID, field.PropertyID, StringComparison.CurrentCultureIgnoreCase) == 0))
                {
                    _patientFields.Remove(patientField);
                    break;
                }
            }

            RaiseModifiedChanged();
        }

        /// <summary>
        /// Removes every field whose PropertyID matches.
        /// </summary>
        public void RemoveAllFields(string propertyID)
        {
            // ToList takes a snapshot, so fields can be removed from the live list inside the
            // loop.
            foreach (IPatientField field in _patientFields.ToList())
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _patientFields.Remove(field);
                }
            }

            RaiseModifiedChanged();
        }

        public void RemoveField(string propertyID, string subjectGuid)
        {
            // Removes only the first field with this property ID, whichever patient it belongs to.
            foreach (IPatientField field in _patientFields)
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _patientFields.Remove(field);
                    break;
                }
            }

            RaiseModifiedChanged();
        }

        public void RemoveFields(string propertyID)
        {
            // Works like RemoveAllFields: the snapshot allows every match to be removed.
            foreach (IPatientField field in _patientFields.ToList())
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _patientFields.Remove(field);
                }
            }

            RaiseModifiedChanged();
        }

        private void RaiseModifiedChanged()
        {
            // Handlers run synchronously on the caller's thread; with no subscribers this does
            // nothing.
            Modified?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs as one transaction: any exception cancels every change and is rethrown to the
        /// caller.
        /// </summary>
        public void Save(IData data)
        {
            data.BeginTransaction();

            try
            {
                // Both tables are read before any write, so the comparisons below see the stored
                // state from before this save.
                var existingFieldTemplates = data.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
                var existingPatientFields = data.All<PatientField>().ConvertTo<PatientField>();

                foreach (var fieldTemplate in _fieldTemplates)
                {
                    // Stored rows are matched by ordinal, case-sensitive ID, unlike the in-memory
                    // lookups. A new template gets null here, so Equals is false and it is
                    // written.
                    var existingFieldTemplate = existingFieldTemplates.FirstOrDefault(t => t.PropertyID == fieldTemplate.PropertyID);
                    if (!fieldTemplate.Equals(existingFieldTemplate))
                    {
                        // add new or update existing field template
                        data.Delete<PatientFieldTemplate>("PropertyID = @propertyId", new object[] { fieldTemplate.PropertyID });
                        // Delete followed by Write acts as an upsert keyed by PropertyID. The cast
                        // throws for any other template implementation, which cancels the whole
                        // save.
                        data.Write((PatientFieldTemplate)fieldTemplate);
                    }
                }

                //Clean up other deleted templates
                var deletedFieldTemplates = existingFieldTemplates.Where(t => _fieldTemplates.All(ft => ((PatientFieldTemplate)ft).PropertyID != t.PropertyID));
                // Every stored template whose ID no longer appears in memory is deleted.
                foreach (var deletedFieldTemplate in deletedFieldTemplates)
                {
                    data.Delete<PatientFieldTemplate>("PropertyID = @propertyId", new object[] { deletedFieldTemplate.PropertyID });
                }

                foreach (var field in _patientFields)
                {
                    var existingPatientField = existingPatientFields.FirstOrDefault(f => f.PropertyID == field.PropertyID && f.PatientGuid == field.PatientGuid);
                    // Fields are keyed by property ID and patient guid together; the guid is bound
                    // to the PatientID column.
                    if (!field.Equals(existingPatientField))
                    {
                        // add new or update existing subject field
                        data.Delete<PatientField>("PropertyID = @propertyId AND PatientID = @patientId", new object[] { field.PropertyID, field.PatientGuid });
                        data.Write((PatientField)field);
                    }
                }

                //Clean up other deleted fields
                var deletedFields = existingPatientFields.Where(f => !_patientFields.Any(pf => pf is PatientField && ((PatientField)pf).PropertyID == f.PropertyID && ((PatientField)pf).PatientGuid == f.PatientGuid));
                // A stored field is deleted unless a held field of type PatientField has the same
                // ID and guid.
                foreach (var deletedField in deletedFields)
                {
                    data.Delete<PatientField>("PropertyID = @propertyId AND PatientID = @patientId", new object[] { deletedField.PropertyID, deletedField.PatientGuid });
                }
            }
            catch (Exception)
            {
                data.CancelTransaction();
                throw;
            }

            // Reached only when every step succeeded, since the catch rethrows.
            data.CommitTransaction();
        }

        public void Load(IData data)
        {
            // Both tables are read before the lists are cleared, so a failing read leaves the
            // current contents in place. The guid is not changed, and Modified is not raised.
            var fieldTemplates = data.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
            var patientFields = data.All<PatientField>().ConvertTo<PatientField>();

            _fieldTemplates.Clear();
            _patientFields.Clear();
            _fieldTemplates.AddRange(fieldTemplates);
            _patientFields.AddRange(patientFields);
        }

        public void Save(XmlWriter writer)
        {
            // Writes one CustomFields element with all FieldTemplate children first and then all
            // CustomField children. Load(string) finds them by these names. Enum and bool values
            // are written with ToString so that Enum.Parse and Boolean.Parse can read them back.
            writer.WriteStartElement("CustomFields");

            foreach (var fieldTemplate in _fieldTemplates)
            {
                writer.WriteStartElement("FieldTemplate");
                writer.WriteElementString("Description", fieldTemplate.Description);
                writer.WriteElementString("Label", fieldTemplate.Label);
                writer.WriteElementString("FieldType", fieldTemplate.Type.ToString());
                writer.WriteElementString("IsSystem", fieldTemplate.IsSystem.ToString());
                writer.WriteElementString("TabGroupLabel", fieldTemplate.TabGroupLabel);
                writer.WriteElementString("Category", fieldTemplate.Category);
                writer.WriteElementString("PropertyID", fieldTemplate.PropertyID);
                writer.WriteElementString("Choices", fieldTemplate.Choices);
                writer.WriteElementString("DefaultValue", fieldTemplate.DefaultValue);
                writer.WriteElementString("FieldSize", fieldTemplate.FieldSize.ToString());
                writer.WriteElementString("UnitLabel", fieldTemplate.UnitLabel);

                writer.WriteEndElement();
            }

            foreach (var patientField in _patientFields)
            {
                writer.WriteStartElement("CustomField");
                // The field's guid goes under the PatientID element name, which Load(string) reads
                // back into PatientGuid.
                writer.WriteElementString("PatientID", patientField.PatientGuid);
                writer.WriteElementString("PropertyID", patientField.PropertyID);
                writer.WriteElementString("Value", patientField.Value);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public void Load(string xml)
        {
            // Null or empty text leaves the lists unchanged. Otherwise items are appended without
            // clearing, so loading the same XML twice duplicates every entry.
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            var doc = new XmlDocument();
            // With no resolver, the document cannot pull in external resources such as DTDs or
            // external entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // The "//" path finds FieldTemplate elements at any depth, not only under
            // CustomFields.
            var fieldTemplateNodes = doc.SelectNodes("//FieldTemplate");
            foreach (XmlNode fieldTemplateNode in fieldTemplateNodes)
            {
                // Each template is parsed on its own. An unknown FieldType or FieldSize, or an
                // IsSystem that is not "True" or "False", drops only that template. A missing
                // child element leaves the default value from PatientFieldTemplate.
                try
                {
                    var fieldTemplate = CreateFieldTemplate();
                    if (fieldTemplateNode["Description"] != null)
                        fieldTemplate.Description = fieldTemplateNode["Description"].InnerText;
                    if (fieldTemplateNode["Category"] != null)
                        fieldTemplate.Category = fieldTemplateNode["Category"].InnerText;
                    if (fieldTemplateNode["Label"] != null)
                        fieldTemplate.Label = fieldTemplateNode["Label"].InnerText;
                    if (fieldTemplateNode["FieldType"] != null)
                        fieldTemplate.Type = (PatientFieldType)System.Enum.Parse(typeof(PatientFieldType), fieldTemplateNode["FieldType"].InnerText, true);
                    if (fieldTemplateNode["IsSystem"] != null)
                        fieldTemplate.IsSystem = Boolean.Parse(fieldTemplateNode["IsSystem"].InnerText);
                    if (fieldTemplateNode["TabGroupLabel"] != null)
                        fieldTemplate.TabGroupLabel = fieldTemplateNode["TabGroupLabel"].InnerText;
                    if (fieldTemplateNode["PropertyID"] != null)
                        fieldTemplate.PropertyID = fieldTemplateNode["PropertyID"].InnerText;
                    if (fieldTemplateNode["Choices"] != null)
                        fieldTemplate.Choices = fieldTemplateNode["Choices"].InnerText;
                    if (fieldTemplateNode["DefaultValue"] != null)
                        fieldTemplate.DefaultValue = fieldTemplateNode["DefaultValue"].InnerText;
                    if (fieldTemplateNode["FieldSize"] != null)
                        fieldTemplate.FieldSize = (FieldSize)System.Enum.Parse(typeof(FieldSize), fieldTemplateNode["FieldSize"].InnerText, true);
                    if (fieldTemplateNode["UnitLabel"] != null)
                        fieldTemplate.UnitLabel = fieldTemplateNode["UnitLabel"].InnerText;

                    _fieldTemplates.Add(fieldTemplate);
                }
                catch
                {
                    /* continue */
                }
            }

            var patientFieldNodes = doc.SelectNodes("//CustomField");
            foreach (XmlNode patientFieldNode in patientFieldNodes)
            {
                try
                {
                    // The guid set by CreateField stays only when the node has no PatientID
                    // element.
                    var patientField = CreateField();
                    if (patientFieldNode["PatientID"] != null)
                        patientField.PatientGuid = patientFieldNode["PatientID"].InnerText;
                    if (patientFieldNode["PropertyID"] != null)
                        patientField.PropertyID = patientFieldNode["PropertyID"].InnerText;
                    if (patientFieldNode["Value"] != null)
                        patientField.Value = patientFieldNode["Value"].InnerText;

                    _patientFields.Add(patientField);
                }
                catch
                {
                    /* continue */
                }
            }
        }

        public IPatientFieldTemplate FindTemplate(string propertyID)
        {
            // Returns the first template whose ID matches ignoring case, or null.
            return _fieldTemplates.FirstOrDefault(t => String.Compare(t.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public event EventHandler Modified;

        public void Import(ICustomPatientFields fields, string subjectGuid)
        {
            // Each source field object is added itself, not copied, and each add raises Modified.
            foreach (var field in fields.GetFields(subjectGuid))
            {
                // FindTemplate may return null, and AddField then adds only the field.
                AddField(field, fields.FindTemplate(field.PropertyID));
            }
        }

        public IEnumerable<RecordingEntry> GetEntries(string propertyID, string value)
        {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }

        private readonly List<IPatientFieldTemplate> _fieldTemplates = new List<IPatientFieldTemplate>();
        private readonly List<IPatientField> _patientFields = new List<IPatientField>();
        private string _patientGuid = string.Empty;
    }
}
