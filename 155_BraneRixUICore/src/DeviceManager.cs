/*
 * Exposes the device, recording template, recording type and sensor collections. Each is created
 * on first access from the plugins or settings providers given to the constructor, then reused.
 * The two databases are static, set through SetDatabases and shared by every instance; Load hands
 * them to the recording types. Load and Clear act on sensors, templates and types in that order,
 * and Save writes sensors then templates.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;
using System;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Manages device & recording information.
    /// </summary>
    public class DeviceManager : IDeviceManager
    {
        IDevices _devices;
        IRecordingTemplates _recordingTemplates;
        IRecordingTypes _recordingTypes;
        ISensors _sensors;
        static IData _localData;
        static IData _globalData;
        private readonly IDeviceListenerPlugin[] _deviceListenerPlugins;
        private SettingsProviderFactory _settingsProviderFactory;
        private static ILog Logger = LogManager.GetLogger(typeof(DeviceManager));

        #region Constructor

        public DeviceManager(IDeviceListenerPlugin[] deviceListenerPlugins, SettingsProviderFactory settingsProviderFactory)
        {
            _deviceListenerPlugins = deviceListenerPlugins;
            _settingsProviderFactory = settingsProviderFactory;
        }

        /// <summary>
        /// Call this before Load; otherwise Types.Load receives null for both databases.
        /// </summary>
        public static void SetDatabases(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        #endregion Constructor

        #region IDeviceManager Members

        public IDevices Devices
        {
            get
            {
                if (_devices == null)
                {
                    // Room and device settings come through the factory's RoomAndDeviceProvider,
                    // and the listener plugins are passed on to Devices.
                    var roomAndDeviceManager = new Lorvitor.DataManagementFW.RoomAndDeviceManager(this._settingsProviderFactory.RoomAndDeviceProvider);
                    _devices = new Devices(_deviceListenerPlugins, roomAndDeviceManager);
                }
                return _devices;
            }
        }

        public IRecordingTemplates Templates
        {
            get
            {
                if (_recordingTemplates == null)
                    _recordingTemplates = new Lorvitor.DataManagementFW.RecordingTemplates(_settingsProviderFactory.DeviceProfileProvider);

                return _recordingTemplates;
            }
        }

        public IRecordingTypes Types
        {
            get
            {
                // RecordingTypes takes no provider; its data comes from the databases in Load.
                if (_recordingTypes == null)
                    _recordingTypes = new RecordingTypes();

                return _recordingTypes;
            }
        }

        public ISensors Sensors
        {
            get
            {
                if (_sensors == null)
                    _sensors = new Sensors(_settingsProviderFactory.SensorSettingsProvider);

                return _sensors;
            }
        }


        /// <summary>
        /// Call to save data.
        /// </summary>
        public void Save()
        {
            // Templates are saved even if Sensors.Save throws; any failure is logged, not rethrown,
            // so Application.Close still releases its databases.
            try
            {
                try
                {
                    Sensors.Save();
                }
                finally
                {
                    Templates.Save();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error saving device data ", e);
            }
        }

        public void Load()
        {
            try
            {
                // The first failure skips the remaining loads and is logged, not rethrown.
                Sensors.Load();
                Templates.Load();
                Types.Load(_localData, _globalData);
            }
            catch (Exception e)
            {
                Logger.Error("Error loading device data ", e);
                return;
            }
        }

        public void Clear()
        {
            try
            {
                // Any exception stops the remaining clears and is discarded without logging.
                Sensors.Clear();
                Templates.Clear();
                Types.Clear();
            }
            catch
            {
            }
        }

        #endregion


    }
}
