/*
 * Groups devices, recording templates, sensors and device preferences behind one disposable
 * service; Save and Load each take a local and a global data store.
 */
using System;


namespace BraneRix.ComponentModel
{
    public interface IDeviceManager : IDisposable
    {
        IDevices Devices { get; }
        IRecordingTemplates Templates { get; }
        ISensors Sensors { get; }
        IDevicePreferences DevicePreferences { get; }

        void Save(IData localData, IData globalData);
        void Load(IData localData, IData globalData);
    }
}
