using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.DataManagementFW
{
    /// <summary>
    /// The device profiles (recording templates) DeviceManager hands out, kept over the device profile
    /// provider of SettingsProviderFactory. Written from DeviceManager's calls and IRecordingTemplates.
    /// Add, Remove and Clear change the list only; Save writes the user's own (non-global) templates and
    /// deletes the ones removed since the last Load; Load reads them anew.
    /// </summary>
    public class RecordingTemplates : IRecordingTemplates
    {
        private readonly IDeviceProfileProvider _provider;
        private readonly List<RecordingTemplate> _templates = new List<RecordingTemplate>();
        private readonly List<RecordingTemplate> _removed = new List<RecordingTemplate>();

        public RecordingTemplates(IDeviceProfileProvider provider)
        {
            _provider = provider;
        }

        public void Add(RecordingTemplate template)
        {
            if (template == null || _templates.Contains(template)) return;
            _templates.Add(template);
            _removed.Remove(template);
        }

        public void Remove(RecordingTemplate template)
        {
            if (template != null && _templates.Remove(template) && !template.IsGlobal)
                _removed.Add(template);
        }

        public void Clear()
        {
            _templates.Clear();
            _removed.Clear();
        }

        public RecordingTemplate[] Items => _templates.ToArray();

        public RecordingTemplate Find(string deviceID, string name) =>
            _templates.FirstOrDefault(t => t.DeviceType == deviceID && t.Name == name);

        public RecordingTemplate[] FindForDevice(IDevice device) =>
            device == null ? new RecordingTemplate[0] : FindForDevice(device.TypeID);

        public RecordingTemplate[] FindForDevice(string deviceID) =>
            _templates.Where(t => t.DeviceType == deviceID).ToArray();

        public void Save()
        {
            foreach (var template in _removed)
                _provider.DeleteDeviceProfile(template);
            _removed.Clear();
            foreach (var template in _templates.Where(t => !t.IsGlobal && !t.IsTemporary))
                _provider.SaveDeviceProfile(template);
        }

        public void Load()
        {
            Clear();
            _templates.AddRange(_provider.GetDeviceProfiles());
        }
    }
}
