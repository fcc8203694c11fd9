/*
 * Adapts the cloud settings provider to the device profile provider interface. Each method hands
 * its call and arguments straight to the cloud provider that was injected once through the
 * constructor, and returns its result unchanged.
 */
using System.Collections.Generic;
using System;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.ComponentModel
{
    public class DeviceProfileCloudProvider : IDeviceProfileProvider
    {
        readonly ICloudSettingsProvider _cloudSettingsProvider;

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

        /// <summary>
        /// The profile id, name and device id are passed on exactly as given, with no checks or
        /// conversion here.
        /// </summary>
        public void DeleteDeviceProfile(Guid profileId, string name, string deviceId)
        {
            _cloudSettingsProvider.DeleteDeviceProfile(profileId, name, deviceId);
        }
    }
}
