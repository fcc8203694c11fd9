/*
 * Keeps a list of DevicePreference items that can be created, added, removed, cleared, and saved
 * to or loaded from a single data store.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    public interface IDevicePreferences
    {
        DevicePreference CreateNew(bool add);

        void Add(DevicePreference preference);
        bool Remove(DevicePreference preference);
        void Clear();
        DevicePreference[] Items { get; }
        /// <summary>
        /// Find has two overloads: by device id and serial it returns every match as an array, and
        /// with a name added it returns one preference.
        /// </summary>
        DevicePreference[] Find(string deviceID, string deviceSerial);
        DevicePreference Find(string deviceID, string deviceSerial, string name);

        void Save(IData data);
        void Load(IData data);
    }
}
