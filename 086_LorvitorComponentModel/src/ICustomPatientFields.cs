using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// An archive that stores custom patient fields
    /// </summary>
    public interface ICustomPatientFields
    {
        /// <summary>
        /// Raised when fields are modified
        /// </summary>
        event EventHandler Modified;

        /// <summary>
        /// Gets a collection of all the field templates
        /// </summary>
        /// <returns></returns>
        IList<IPatientFieldTemplate> AllFieldTemplates();

        /// <summary>
        /// Gets the count of all field templates
        /// </summary>
        int AllFieldTemplatesCount { get; }

        /// <summary>
        /// Finds a field template based on the id
        /// </summary>
        /// <param name="propertyID"></param>
        /// <returns></returns>
        IPatientFieldTemplate FindTemplate(string propertyID);

        /// <summary>
        /// Adds a new field template
        /// </summary>
        /// <param name="field"></param>
        void AddFieldTemplate(IPatientFieldTemplate field);

        /// <summary>
        /// Updates an already existing field template
        /// </summary>
        /// <param name="field"></param>
        /// <param name="initialPropertyID"></param>
        void UpdateFieldTemplate(IPatientFieldTemplate field, string initialPropertyID);

        /// <summary>
        /// Removes a field template
        /// </summary>
        /// <param name="propertyEntry"></param>
        void RemoveFieldTemplate(string propertyEntry);

        /// <summary>
        /// Creates a new field template
        /// </summary>
        /// <returns></returns>
        IPatientFieldTemplate CreateFieldTemplate();

        /// <summary>
        /// Gets the field data for a specific patient
        /// </summary>
        /// <returns></returns>
        IEnumerable<IPatientField> GetFields(string patientID);

        /// <summary>
        /// Creates a new field
        /// </summary>
        /// <returns></returns>
        IPatientField CreateField();

        /// <summary>
        /// Adds a new field for a patient with the specified field template (<paramref name="template"/>)
        /// </summary>
        /// <param name="field"></param>
        /// <param name="template"></param>
        void AddField(IPatientField field, IPatientFieldTemplate template);

        /// <summary>
        /// Removes a field
        /// </summary>
        /// <param name="field"></param>
        void RemoveField(IPatientField field);

        /// <summary>
        /// Finds a patient field for a specified field id
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        IPatientField FindField(string propertyId);

        /// <summary>
        /// Finds a specific patient field for a patient
        /// </summary>
        /// <param name="propertyID"></param>
        /// <param name="subjectGuid"></param>
        /// <returns></returns>
        IPatientField FindField(string propertyID, string subjectGuid);

        /// <summary>
        /// Removes a patient field for a specific patient
        /// </summary>
        /// <param name="propertyID"></param>
        /// <param name="subjectGuid"></param>
        void RemoveField(string propertyID, string subjectGuid);

        /// <summary>
        /// Removes all patient fields for a specific field model
        /// </summary>
        /// <param name="propertyID"></param>
        void RemoveAllFields(string propertyID);

        /// <summary>
        /// Imports patient fields from one patient to another
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="subjectGuid"></param>
        void Import(ICustomPatientFields fields, string subjectGuid);


        /// <summary>
        /// Gets recording entries based on a patient value and field id
        /// </summary>
        /// <param name="propertyID"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<RecordingLibrary.RecordingEntry> GetEntries(string propertyID, string value);
    }
}
