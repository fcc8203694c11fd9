/*
 * Keeps custom subject field templates and field values in two in-memory lists, matching property
 * IDs case-insensitively under the current culture. Adding and removing methods raise Modified
 * through OnModified, while UpdateFieldTemplate, RemoveFieldTemplate and both Load methods change
 * the lists without raising it. State moves through an IData store or XML: Save(IData) replaces
 * the stored rows with the current lists and Load(IData) replaces the lists with the stored rows.
 * XML Save writes one element per template and per field, while XML Load appends parsed entries to
 * what is already held. Fields are tied to a subject by PatientGuid, which CreateField stamps on
 * new fields and SetPatientGuid pushes to every held field.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class MemoryCustomSubjectFields : ICustomPatientFields
    {
        /// <summary>
        /// Backing delegate for Modified; it is null while no handler is attached, which OnModified
        /// checks before invoking.
        /// </summary>
        EventHandler _modified;

        public event EventHandler Modified {
            add { _modified += value; }
            remove { _modified -= value; }
        }

        List<IPatientFieldTemplate> _templates = new List<IPatientFieldTemplate>();
        List<IPatientField> _fields = new List<IPatientField>();

        /// <summary>
        /// Subject guid stamped on fields made by CreateField; SetPatientGuid also rewrites it on
        /// the fields already held.
        /// </summary>
        string _patientGuid = String.Empty;


        public MemoryCustomSubjectFields(string patientGuid)
        {
            _patientGuid = patientGuid;
        }

        public void SetPatientGuid(string patientGuid)
        {
            _patientGuid = patientGuid;
            // Every held field is given the new guid, whatever guid it had before.
            foreach(IPatientField f in _fields) {
                f.PatientGuid = patientGuid;
            }
        }

        
		#region ICustomSubjectFields Members

        public IEnumerable<IPatientFieldTemplate> AllFieldTemplates
        {
            get { return _templates; }
        }

        public int AllFieldTemplatesCount
        {
            get { return _templates.Count; }
        }

        public void AddFieldTemplate(IPatientFieldTemplate field)
        {
            _templates.Add(field);
            OnModified();
        }

        public void UpdateFieldTemplate(IPatientFieldTemplate field, string initialPropertyID)
        {
            // The index is taken before removal so the same object is put back at its old
            // position, keeping template order; a template not yet in the list is appended
            // instead. IndexOf and Remove use the list's equality comparison, not the property ID.
            int index = _templates.IndexOf(field);
            _templates.Remove(field);
            if (index != -1)
            {
                _templates.Insert(index, field);
            }
            else
            {
                _templates.Add(field);
            }
        }

        public void RemoveFieldTemplate(string propertyID)
        {
            // Removes only the first template whose ID matches, then returns at once, so the
            // enumeration never continues over a list that has just changed.
            foreach (IPatientFieldTemplate ft in _templates)
            {
                if (String.Compare(ft.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _templates.Remove(ft);
                    return;
                }
            }

        }

        public bool ContainsFieldTemplate(string propertyID)
        {
            foreach (IPatientFieldTemplate ft in _templates)
            {
                if (String.Compare(ft.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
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

        /// <summary>
        /// The patientID argument is not used: the live list of all held fields is returned, so
        /// callers see later additions and removals.
        /// </summary>
        public IEnumerable<IPatientField> GetFields(string patientID)
        {
            return _fields;
        }

        public IPatientField CreateField()
        {
            return new PatientField { PatientGuid = _patientGuid };
        }

        public IPatientField FindField(string propertyID, string subjectGuid)
        {
            // Matches on property ID alone; subjectGuid is not compared, and the first match or
            // null is returned.
            return _fields.Find(f => { return string.Compare(f.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0; });
        }

        public void AddField(IPatientField field, IPatientFieldTemplate template)
        {
            // A template with the field's ID is added first when none exists, so each field added
            // here has a template; an existing field with the same ID is not checked, so
            // duplicates can be held.
            if (!ContainsFieldTemplate(template.PropertyID))
            {
                AddFieldTemplate(template);
            }

            _fields.Add(field);
            OnModified();
        }

        public void RemoveField(IPatientField field)
        {
            // Both the subject guid (ordinal equality) and the property ID (ignoring case) must
            // match; only the first match is removed, and the break ends enumeration of the
            // changed list. Modified is raised even when nothing matched.
            foreach (IPatientField f in _fields)
            {
                if (f.PatientGuid == field.PatientGuid && String.Compare(f.PropertyID, field.PropertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _fields.Remove(f);
                    break;
                }
            }
            OnModified();
        }

        public void RemoveAllFields(string propertyID)
        {
            foreach(IPatientField field in _fields.ToArray())
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    // Enumerating a copy lets every match be removed without changing the list
                    // being enumerated.
                    _fields.Remove(field);
                }
            }
            OnModified();
        }

        public void RemoveField(string propertyID, string subjectGuid)
        {
            // subjectGuid is not used here: the first field with the property ID is removed,
            // whichever subject it belongs to.
            foreach (IPatientField field in _fields)
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _fields.Remove(field);
                    break;
                }
            }
            OnModified();
        }

        public void RemoveFields(string propertyID)
        {
            // Uses the same matching and copy-based enumeration as RemoveAllFields, removing every
            // field with the property ID.
            foreach (IPatientField field in _fields.ToArray())
            {
                if (String.Compare(field.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _fields.Remove(field);
                }
            }
            OnModified();
        }

        /// <summary>
        /// Raises Modified with this object as sender; with no handler attached nothing happens.
        /// </summary>
        private void OnModified()
        {
            if (_modified != null)
                _modified(this, EventArgs.Empty);
        }

        #endregion

        #region ICustomSubjectFields Members

        public void Save(IData data)
        {
            // Clearing both tables first makes the store end up holding exactly the current lists,
            // with no rows left from an earlier save. Each item is cast to its concrete type
            // before writing, so an item of another implementing type throws.
            data.DeleteAll<PatientFieldTemplate>();
            data.DeleteAll<PatientField>();
            foreach (IPatientFieldTemplate template in _templates)
            {
                data.Write<PatientFieldTemplate>((PatientFieldTemplate)template);
            }
            foreach (IPatientField field in _fields)
            {
                data.Write<PatientField>((PatientField) field);
            }
        }

        public void Load(IData data)
        {
            // Both arrays are read before the lists are cleared, so a failure while reading leaves
            // the current templates and fields untouched.
            PatientFieldTemplate[] localtemps = data.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
            PatientField[] localFields = data.All<PatientField>().ConvertTo<PatientField>();


            _templates.Clear();
            _fields.Clear();

            _templates.AddRange(localtemps);
            _fields.AddRange(localFields);
        }

        public void Save(XmlWriter writer)
        {
            // One wrapper element holds all templates followed by all fields; in both kinds the
            // FieldGuid element carries the PropertyID, and enum and bool values are written with
            // ToString so Load can parse them back.
            writer.WriteStartElement(Strings.CustomPatientFields);
            foreach (IPatientFieldTemplate template in _templates)
            {
                writer.WriteStartElement(Strings.CustomPatientFieldTemplate);

                writer.WriteElementString(Strings.Description, template.Description);
                writer.WriteElementString(Strings.Label, template.Label);
                writer.WriteElementString(Strings.FieldType, template.Type.ToString());
                writer.WriteElementString(Strings.IsSystem, template.IsSystem.ToString());
                writer.WriteElementString(Strings.TabGroupLabel, template.TabGroupLabel);
                writer.WriteElementString(Strings.Category, template.Category);
                writer.WriteElementString(Strings.FieldGuid, template.PropertyID);
                writer.WriteElementString(Strings.Choices, template.Choices);
                writer.WriteElementString(Strings.DefaultValue, template.DefaultValue);
                writer.WriteElementString(Strings.FieldSize, template.FieldSize.ToString());
                writer.WriteElementString(Strings.UnitLabel, template.UnitLabel);

                writer.WriteEndElement();
            }
            foreach (IPatientField field in _fields)
            {
                writer.WriteStartElement(Strings.CustomPatientField);
                writer.WriteElementString(Strings.PatientIDLabel, field.PatientGuid);
                writer.WriteElementString(Strings.FieldGuid, field.PropertyID);
                writer.WriteElementString(Strings.Value, field.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void Load(string xml)
        {
            // Null or empty XML leaves the lists unchanged; otherwise parsed entries are appended
            // without clearing what is already held.
            if (string.IsNullOrEmpty(xml))
                return;

            XmlDocument doc = new XmlDocument();
            // With no resolver set, the parser does not fetch external resources such as
            // referenced DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            XmlNodeList templates = doc.SelectNodes(Strings.Descendants_CustomPatientTemplate);
            foreach (XmlNode node in templates)
            {
                // Each template is parsed on its own: missing child elements leave the template's
                // defaults, enum values are parsed ignoring case, and a value that fails to parse
                // (FieldType, IsSystem or FieldSize) throws, so the catch drops only that template
                // and the loop goes on.
                try
                {
                    IPatientFieldTemplate ptemplate = CreateFieldTemplate();

                    if (node[Strings.Description] != null)
                        ptemplate.Description = node[Strings.Description].InnerText;

                    if (node[Strings.Category] != null)
                        ptemplate.Category = node[Strings.Category].InnerText;

                    if (node[Strings.Label] != null)
                        ptemplate.Label = node[Strings.Label].InnerText;

                    if (node[Strings.FieldType] != null)
                        ptemplate.Type = (PatientFieldType)Enum.Parse(typeof(PatientFieldType), node[Strings.FieldType].InnerText, true);

                    if (node[Strings.IsSystem] != null)
                        ptemplate.IsSystem = bool.Parse(node[Strings.IsSystem].InnerText);

                    if (node[Strings.TabGroupLabel] != null)
                        ptemplate.TabGroupLabel = node[Strings.TabGroupLabel].InnerText;

                    if (node[Strings.FieldGuid] != null)
                        ptemplate.PropertyID = node[Strings.FieldGuid].InnerText;

                    if (node[Strings.Choices] != null)
                        ptemplate.Choices = node[Strings.Choices].InnerText;

                    if (node[Strings.DefaultValue] != null)
                        ptemplate.DefaultValue = node[Strings.DefaultValue].InnerText;

                    if (node[Strings.FieldSize] != null)
                        ptemplate.FieldSize = (FieldSize)Enum.Parse(typeof(FieldSize), node[Strings.FieldSize].InnerText, true);

                    if (node[Strings.UnitLabel] != null)
                        ptemplate.UnitLabel = node[Strings.UnitLabel].InnerText;


                    _templates.Add(ptemplate);

                }
                catch { }

            }
            templates = doc.SelectNodes(Strings.Descendants_CustomPatientField);
            foreach (XmlNode node in templates)
            {
                try
                {
                    // CreateField stamps the current subject guid, which a PatientIDLabel element
                    // in the XML then overrides; a malformed field node is skipped by the catch.
                    IPatientField field = CreateField();

                    if (node[Strings.PatientIDLabel] != null)
                        field.PatientGuid = node[Strings.PatientIDLabel].InnerText;

                    if (node[Strings.FieldGuid] != null)
                        field.PropertyID = node[Strings.FieldGuid].InnerText;

                    if (node[Strings.Value] != null)
                        field.Value = node[Strings.Value].InnerText;

                    _fields.Add(field);

                }
                catch { }

            }
        }

        #endregion

		/// <summary>
		/// Finds the field template based on property id.
		/// </summary>
		/// <param name="propertyID">The property id.</param>
		/// <returns>The template.</returns>
        public IPatientFieldTemplate FindTemplate(string propertyID)
        {
            // Returns the first template whose ID matches ignoring case, or null when none does.
            foreach (IPatientFieldTemplate ft in _templates)
            {
                if (String.Compare(ft.PropertyID, propertyID, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return ft;
                }
            }

            return null;
        }

        #region ICustomSubjectFields Members


        /// <summary>
        /// Import and GetEntries both throw NotSupportedException for any input, so callers must
        /// not rely on them for this in-memory store.
        /// </summary>
        public void Import(ICustomPatientFields fields, string subjectGuid)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<BraneRix.ComponentModel.RecordingEntry> GetEntries(string propertyID, string value)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
