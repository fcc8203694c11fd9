/*
 * Keeps recording templates found by device id and name, lists those for a device given as object
 * or id, and saves and loads with local and global data. The alias points RecordingTemplate at a
 * type from another namespace.
 */
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
#region Namespaces

#endregion

namespace BraneRix.ComponentModel
{
    public interface IRecordingTemplates
    {
        RecordingTemplate CreateNew(bool add);

        void Add(RecordingTemplate template);
        bool Remove(RecordingTemplate template);
        void Clear();
        RecordingTemplate[] Items { get; }
        RecordingTemplate Find(string deviceID, string name);
        RecordingTemplate[] FindForDevice(IDevice device);
        RecordingTemplate[] FindForDevice(string deviceID);

        void Save(IData localData, IData globalData);
        void Load(IData localData, IData globalData);
    }
}
