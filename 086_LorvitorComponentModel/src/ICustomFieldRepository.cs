/*
 * Stores custom patient field values keyed by subject guid and property id. Fields can be read per
 * subject, found one at a time, written, updated in place, or deleted per field, per subject or
 * per property.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface ICustomFieldRepository
    {
        IEnumerable<IPatientField> GetPatientFields(string subjectGuid);

        /// <summary>
        /// Finds recording entries whose subject has the given value for the given property id.
        /// </summary>
        IEnumerable<RecordingLibrary.RecordingEntry> GetEntriesForSubject(string propertyId, string value);

        void AddField(IPatientField field);

        PatientField FindField(string subjectGuid, string propertyId);

        void DeleteField(string propertyId, string subjectGuid);

        /// <summary>
        /// Deletes by property id alone, so that field's value goes for every subject, unlike
        /// DeleteField, which also takes a subject guid.
        /// </summary>
        void DeleteAllFields(string propertyId);

        void DeletePatientFields(string subjectGuid);

        void WritePatientFields(IEnumerable<PatientField> fields);

        /// <summary>
        /// Update existing patient fields, but add nonexisting field values if any
        /// </summary>
        void UpdateExistingPatientFields(string subjectGuid, IEnumerable<PatientField> fields);
    }
}
