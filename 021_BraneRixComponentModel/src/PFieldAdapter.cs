/*
 * Presents a patient custom-field template as a workspace parameter that can be read and written.
 * A read looks up the field by the template's property ID and the subject GUID. It searches the
 * subject's own custom fields first, then the application recording indexer's fields, and adds the
 * template's unit label to the value text. A write uses only the subject's fields, creating and
 * registering a field when none is found.
 */
namespace BraneRix.ComponentModel
{
    internal class PFieldAdapter : IWorkspaceParameter, IWritableWorkspaceParameter
    {
        #region Variables

        /// <summary>
        /// Supplies the label, description, property ID and unit label, and is dereferenced without
        /// a null check.
        /// </summary>
        private IPatientFieldTemplate _template;

        #endregion

        #region Construction

        public PFieldAdapter( IPatientFieldTemplate template )
        {
            _template = template;
        }

        #endregion

        #region IWorkspaceParameter Members

        public string Unit
        {
            get
            {
                // Always empty, because GetValue puts the unit into the value text instead.
                return "";
            }
        }

        public string Label
        {
            get
            {
                return _template.Label;
            }
        }

        public string Category
        {
            get
            {
                return BraneRix.CommonStrings.Strings.ParameterCategoryPatientInfo;
            }
        }

        public object GetValue(IWorkspace workspace)
        {
            if (workspace == null)
                return null;
            // The subject's own field wins, and the indexer's fields are only a fallback.
            IPatientField field = workspace.SubjectInfo.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid) ?? workspace.Application.RecordingIndexer.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid);
            if (field == null)
                return string.Empty;

            // With no unit label the raw value is returned. Example: value "72" with unit label
            // "kg" gives "72 kg", while an empty value gives an empty string rather than a lone
            // unit.
            if (string.IsNullOrEmpty(_template.UnitLabel))
                return field.Value;

            string val = field.Value;
            if (!string.IsNullOrEmpty(val))
                return string.Format("{0} {1}", val, _template.UnitLabel);

            return string.Empty;
        }

        public string GetValueAsString(IWorkspace workspace)
        {
            object value = GetValue(workspace);
            if (value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }

        public void SetValue(IWorkspace workspace, object value)
        {
            if (workspace == null)
                return;
            // Unlike GetValue, this searches only the subject's fields, so a value found only
            // through the indexer gets a new subject-level field here.
            IPatientField field= workspace.SubjectInfo.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid);
            if (field == null)
            {
                field = workspace.SubjectInfo.CustomFields.CreateField();
                field.PropertyID = _template.PropertyID;
                workspace.SubjectInfo.CustomFields.AddField(field, _template);
            }

            // Stored as the value's ToString() text, so value must not be null.
            field.Value = value.ToString();
        }

        public string Definition
        {
            get { return _template.PropertyID; }
        }

        public string Description
        {
            get { return _template.Description; }
        }

        public bool CanWrite
        {
            get { return true; }
        }


        #endregion
    }


}
