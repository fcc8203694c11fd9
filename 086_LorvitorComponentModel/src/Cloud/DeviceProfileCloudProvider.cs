/*
 * Adapts an ICloudSettingsProvider to the IDeviceProfileProvider contract, passing each get, save
 * and delete of recording templates straight to it with no caching or checks of its own.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel.Cloud
{
    public class DeviceProfileCloudProvider : IDeviceProfileProvider
    {
        private readonly ICloudSettingsProvider _cloudSettingsProvider;

        public DeviceProfileCloudProvider(ICloudSettingsProvider cloudSettingsProvider)
        {
            _cloudSettingsProvider = cloudSettingsProvider;
        }

        public IEnumerable<RecordingTemplate> GetDeviceProfiles()
        {
            return _cloudSettingsProvider.GetDeviceProfiles();
        }

        public void SaveDeviceProfile(RecordingTemplate template)
        {
            _cloudSettingsProvider.SaveDeviceProfile(template);
        }

        public void DeleteDeviceProfile(RecordingTemplate template)
        {
            _cloudSettingsProvider.DeleteDeviceProfile(template);
        }
    }
}
