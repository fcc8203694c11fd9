/*
 * Adapts the cloud settings provider to the recording type provider interface. Get and save pass
 * straight through to the cloud provider held since construction, and delete converts its id
 * first.
 */
using System.Collections.Generic;
using System;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel
{
    public class RecordingTypeCloudProvider : IRecordingTypeSettingsProvider
    {
        readonly ICloudSettingsProvider _cloudSettingsProvider;

        public RecordingTypeCloudProvider(ICloudSettingsProvider cloudSettingsProvider)
        {
            _cloudSettingsProvider = cloudSettingsProvider;
        }

        public IEnumerable<RecordingType> GetRecordingTypes()
        {
            return _cloudSettingsProvider.GetRecordingTypes();
        }

        public void SaveRecordingType(RecordingType recordingType)
        {
            _cloudSettingsProvider.SaveRecordingType(recordingType);
        }

        /// <summary>
        /// The cloud call takes the id as a string, so the Guid is formatted with ToString(), which
        /// gives the default hyphenated 32-digit form.
        /// </summary>
        public void DeleteRecordingType(Guid recordingTypeId)
        {
            _cloudSettingsProvider.DeleteRecordingType(recordingTypeId.ToString());
        }
    }
}
