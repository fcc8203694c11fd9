/*
 * Declares listing and saving recording types and deleting one by its Guid identifier.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IRecordingTypeSettingsProvider
    {
        IEnumerable<RecordingType> GetRecordingTypes();
        void SaveRecordingType(RecordingType recordingType);
        void DeleteRecordingType(Guid recordingTypeId);
    }
}
