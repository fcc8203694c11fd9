/*
 * Implements IRecordingTypeSettingsProvider by forwarding every recording-type call unchanged to
 * the injected ICloudSettingsProvider. It keeps no state of its own, so results and failures are
 * whatever the cloud provider returns or throws.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel.Cloud
{
    public class RecordingTypeCloudProvider : IRecordingTypeSettingsProvider
    {
        private readonly ICloudSettingsProvider _cloudSettingsProvider;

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

        public void DeleteRecordingType(Guid recordingTypeId)
        {
            // The cloud provider takes the id as a string, so the Guid is converted with ToString,
            // which gives the default hyphenated 32-digit form.
            _cloudSettingsProvider.DeleteRecordingType(recordingTypeId.ToString());
        }
    }
}
