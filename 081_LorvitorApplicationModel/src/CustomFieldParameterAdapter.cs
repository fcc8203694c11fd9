/*
 * Exposes one patient custom-field template as a writable parameter. GetValue finds the field with
 * the template's PropertyID for the workspace's subject, first among the subject's own custom
 * fields and then among the recording indexer's, and adds the template's unit label to non-empty
 * values. SetValue writes only to the subject's fields and creates and registers the field on its
 * first write. After a write, the subject's copy therefore hides any indexer copy. The IParameter
 * members forward explicitly to ParameterBase.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.ApplicationModel
{
	class CustomFieldParameterAdapter:ParameterBase, ICustomFieldParameter, IParameter, IWritableWorkspaceParameter
	{
		private readonly IPatientFieldTemplate _template;

		public CustomFieldParameterAdapter(IPatientFieldTemplate template)
		{
			_template = template;
			// Unit stays empty because GetValue appends the template's unit label to the value
			// text instead.
			this.Unit = string.Empty;
			this.Label = template.Label;
			this.Category = Lorvitor.CommonStrings.Strings.PatientInformationLabel;
			this.Definition = _template.PropertyID;
			this.Description = _template.Description;
			this.CanWrite = true;
		}

		#region ICustomFieldParameter Members

		public object GetValue(IWorkspace workspace)
		{
			if (workspace == null)
				return null;

			var val = workspace.SubjectInfo.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid)
				?? workspace.Application.RecordingIndexer.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid);

			// IndexData CustomFields missing match with PropertyID, most likely a new field considering lack of migration functionality
			if (val == null)
				return string.Empty;

			// Example: the value "72" with the unit label "kg" gives "72 kg"; an empty value gives
			// an empty string, never a bare unit.
			if ( !string.IsNullOrEmpty(_template.UnitLabel) )
			{
				var valueDouble = val.Value;
				
				if (!string.IsNullOrEmpty(valueDouble))
				{
					return string.Format("{0} {1}", valueDouble, _template.UnitLabel);
				}
				else
				{
					return string.Empty;
				}
			}
			else
			{
				return val.Value;
			}
		}

		/// <summary>
		/// Any null from GetValue becomes string.Empty. That covers a null workspace, and a field
		/// with a null value when the template has no unit label.
		/// </summary>
		public string GetValueAsString(IWorkspace workspace)
		{
			var val = GetValue(workspace);

			if (val != null)
				return val.ToString();

			return string.Empty;
		}

		public void SetValue(IWorkspace workspace, object value)
		{
			if (workspace == null)
				return;

			// The lookup here skips the indexer. A value that exists only in the indexer leads to
			// a new subject field rather than an update of the indexer copy.
			var patientField = workspace.SubjectInfo.CustomFields.FindField(_template.PropertyID, workspace.SubjectInfo.SubjectGuid);
			if (patientField == null)
			{
				patientField = workspace.SubjectInfo.CustomFields.CreateField();
				patientField.PropertyID = _template.PropertyID;
				workspace.SubjectInfo.CustomFields.AddField(patientField, _template);
			}

			patientField.Value = value.ToString();
		}

		#endregion

		#region IParameter Members

		string IParameter.Definition
		{
			get { return base.Definition; }
			set { base.Definition = value; }
		}

		string IParameter.Description
		{
			get { return base.Description; }
			set { base.Description = value; }
		}

		bool IParameter.CanWrite
		{
			get { return base.CanWrite; }
			set { base.CanWrite = value; }
		}

		string IParameter.Unit
		{
			get { return base.Unit; }
			set { base.Unit = value; }
		}

		string IParameter.Label
		{
			get { return base.Label; }
			set { base.Label = value; }
		}

		string IParameter.Category
		{
			get { return base.Category; }
			set { base.Category = value; }
		}

		string IParameter.Alias
		{
			get { return base.Alias; }
			set { base.Alias = value; }
		}

		string IParameter.GetExportId()
		{
			return base.GetExportId();
		}

		string IParameter.GetExportLabel()
		{
			return base.GetExportLabel();
		}

		#endregion
	}
}
