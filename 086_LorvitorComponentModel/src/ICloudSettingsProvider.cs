/*
 * Cloud-side source of recording types, device profiles and analysis protocols; recording types
 * and profiles can be saved and deleted, while protocols are only read.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface ICloudSettingsProvider
    {
        IEnumerable<RecordingType> GetRecordingTypes();

        void SaveRecordingType(RecordingType recordingType);

        /// <summary>
        /// RecordingTypeCloudProvider passes the recording type's Guid here, converted to a string.
        /// </summary>
        void DeleteRecordingType(string toString);

        IEnumerable<RecordingTemplate> GetDeviceProfiles();

        void SaveDeviceProfile(RecordingTemplate template);

        void DeleteDeviceProfile(RecordingTemplate template);

        IEnumerable<IAnalysisProtocol> GetAnalysisProtocols();
    }
}
