/*
 * Keeps custom patient data in two layers: field templates, found by property ID, and field
 * values, each added together with a template. Both kinds come from factory methods, and Modified
 * is a plain EventHandler with no change details.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    public interface ICustomPatientFields
    {
        event EventHandler Modified;

        #region Templates

        IEnumerable<IPatientFieldTemplate> AllFieldTemplates { get; }

        int AllFieldTemplatesCount { get; }

        IPatientFieldTemplate FindTemplate(string propertyID);

        void AddFieldTemplate(IPatientFieldTemplate field);

        /// <summary>
        /// Besides the template, UpdateFieldTemplate receives a second ID, initialPropertyID.
        /// </summary>
        void UpdateFieldTemplate(IPatientFieldTemplate field, string initialPropertyID);

        /// <summary>
        /// The parameter here is named propertyEntry, not propertyID.
        /// </summary>
        void RemoveFieldTemplate(string propertyEntry);

        IPatientFieldTemplate CreateFieldTemplate();

        #endregion

        #region Fields

        IEnumerable<IPatientField> GetFields(string patientID);

        IPatientField CreateField();

        void AddField(IPatientField field, IPatientFieldTemplate template);

        void RemoveField(IPatientField field);

        /// <summary>
        /// A field is identified by a property ID paired with a subject GUID, while GetFields takes
        /// a patientID.
        /// </summary>
        IPatientField FindField(string propertyID, string subjectGuid);

        void RemoveField (string propertyID, string subjectGuid);

        /// <summary>
        /// Takes only a property ID, with no subject.
        /// </summary>
        void RemoveAllFields(string propertyID);

        #endregion

        /// <summary>
        /// Import takes another ICustomPatientFields and exactly one subject GUID.
        /// </summary>
        void Import(ICustomPatientFields fields, string subjectGuid);

        //List of recordings with propertyID = value
        IEnumerable<RecordingEntry> GetEntries(string propertyID, string value);
    }
}
