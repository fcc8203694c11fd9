/*
 * Declares listing, saving and deleting device profiles, each one represented as a
 * RecordingTemplate.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IDeviceProfileProvider
    {
        IEnumerable<RecordingTemplate> GetDeviceProfiles();
        void SaveDeviceProfile(RecordingTemplate template);
        void DeleteDeviceProfile(RecordingTemplate template);
    }
}
