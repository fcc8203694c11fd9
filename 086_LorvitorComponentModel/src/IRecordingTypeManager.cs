/*
 * Lists, saves and deletes recording types; deletion is by Guid rather than by object.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IRecordingTypeManager
    {
        IEnumerable<RecordingType> GetRecordingTypes();

        void SaveRecordingType(RecordingType recordingType);
        void DeleteRecordingType(Guid recordingTypeId);
    }
}
