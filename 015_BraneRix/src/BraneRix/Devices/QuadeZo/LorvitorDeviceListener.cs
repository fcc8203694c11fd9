/*
 * Tracks attached devices in one keyed list and announces them through DeviceAdded and
 * DeviceRemoved events whose handlers can veto by setting Cancel. Scan first lists portable
 * devices through a DeviceManager, then walks removable drives and reads a settings file on each
 * to pick a device class. OnVolumeAdded and OnVolumeRemoved handle single volumes, and
 * OnUPnPDeviceFound handles network responses. Every path shares _devices and checks its key
 * before adding, so a stored device is not announced again. WPD and volume removals raise
 * DeviceRemoved and drop the entry only when no handler cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using Lorvitor.PortableDevices;
using System.IO;
using System.Net;

namespace BraneRix.Devices.QuadeZo
{
    /// <summary>
    /// This class triggers new WPD device
    /// </summary>
    public class LorvitorDeviceListener : IDeviceListener, IDeviceUPnPListener, IDeviceVolumeListener, IDisposable
    {
        /// <summary>
        /// Keys are the second '#' segment of a WPD id, a removable volume name, or an IP address
        /// string; UPnP entries hold null as their value and only reserve the address.
        /// </summary>
        private SortedList<string, IDevice> _devices;

        /// <summary>
        /// Creates a new instance of the LorvitorDeviceListener
        /// </summary>
        public LorvitorDeviceListener()
        {
            _devices = new SortedList<string, IDevice>();
        }

        private event EventHandler<DeviceEventArgs> _deviceAdded;

        /// <summary>
        /// Raised when a device is added
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceAdded
        {
            add { _deviceAdded += value; }
            remove { _deviceAdded -= value; }
        }

        private event EventHandler<DeviceEventArgs> _deviceRemoved;
        /// <summary>
        /// Raised when a device is removed
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceRemoved
        {
            add { _deviceRemoved += value; }
            remove { _deviceRemoved -= value; }
        }

        /// <summary>
        /// Gets what kind of devices this listener listens to
        /// </summary>
        public DeviceListenerCaps ListensTo
        {
            get { return DeviceListenerCaps.Media | DeviceListenerCaps.Network; }
        }

        /// <summary>
        /// Handles a single volume by going straight to the private VolumeAdded(string) checks
        /// rather than running a full Scan.
        /// </summary>
        public void OnVolumeAdded(string volumeName)
        {
            VolumeAdded(volumeName);
        }

        public void OnVolumeRemoved(string volumeName)
        {
            VolumeRemoved(volumeName);
        }

        /// <summary>
        /// Set for the duration of Scan, so a nested call made while a scan is running returns at
        /// once.
        /// </summary>
        private bool _currentlyScanning;

        /// <summary>
        /// Scans for new devices
        /// </summary>
        public void Scan()
        {
            if (!_currentlyScanning)
            {
                try
                {
                    _currentlyScanning = true;

                    // Registered WPD devices and removable drives
                    VolumeAdded();
                }
                catch { }
                finally
                {
                    // Reset in finally so an exception from the WPD or drive pass, which the empty
                    // catch absorbs, does not block later scans.
                    _currentlyScanning = false;
                }
            }
        }

        /// <summary>
        /// Builds a fresh DeviceManager on each call and subscribes OnWpdDeviceRemoved to it. It
        /// then announces each device whose first identity segment starts with the looked-up prefix
        /// and whose second segment is not yet a key. The device is stored only if no DeviceAdded
        /// handler cancels, so a vetoed device is offered again on the next scan.
        /// </summary>
        private void ScanNoxsViaWPD()
        {
            DeviceManager manager = new DeviceManager();
            manager.DeviceRemoved += OnWpdDeviceRemoved;
            LorvitorPortableDevice newDevice;
            IEnumerable<Device> wpdDevices = manager.GetAllDevices();
            List<IDevice> devicesToLeave = new List<IDevice>();
            devicesToLeave.AddRange(_devices.Values);
            List<string> addedDevices = new List<string>();
            foreach (Device device in wpdDevices)
            {
                var identities = GetDeviceIdentities(device);
                if (identities.First.StartsWith(StringResources.LookupString(850798938)))
                {
                    addedDevices.Add(identities.Second);
                    if (!_devices.ContainsKey(identities.Second))
                    {
                        newDevice = new LorvitorPortableDevice(device);
                        if (OnDeviceAdded(newDevice))
                        {
                            _devices.Add(identities.Second, newDevice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sender must be the WPD Device that went away. The as-cast skips entries whose value
        /// is not a LorvitorPortableDevice, including the null UPnP placeholders. The loop stops at
        /// the first id match whether or not removal was cancelled, which also avoids enumerating
        /// further after Remove changed the list.
        /// </summary>
        private void OnWpdDeviceRemoved(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, IDevice> device in _devices)
            {
                LorvitorPortableDevice wpd = device.Value as LorvitorPortableDevice;
                if (wpd != null)
                {
                    Device dev = (Device)sender;
                    if (dev.Id == wpd.GetDeviceIdentity())
                    {
                        if (RaiseDeviceRemoved(wpd))
                        {
                            _devices.Remove(wpd.Serial);
                            break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the id from its first '#' and splits on '#', so index 0 is an empty item:
        /// x#AA#BB#CC becomes #AA#BB#CC, then '', AA, BB, CC, giving First AA and Second BB. An id
        /// without '#' makes Substring throw, and an id with a single '#' leaves items[2] out of
        /// range.
        /// </summary>
        private Pair<string, string> GetDeviceIdentities(Device device)
        {
            string deviceid = device.Id;
            var start = deviceid.IndexOf('#');
            deviceid = deviceid.Substring(start, deviceid.Length - start);
            string[] items = deviceid.Split('#');
            return new Pair<string, string>(items[1], items[2]);
        }

        /// <summary>
        /// Scans removable drives on local machine
        /// </summary>
        private void VolumeAdded()
        {
            // WPD devices are handled before drives, and both passes run inside Scan's try, so an
            // exception here also skips the drive walk.
            ScanNoxsViaWPD();

            DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo volume in allDrives)
            {
                // Drives whose name contains either looked-up string are skipped before the type
                // check, and the rest must report Removable to be passed on.
                if ((!volume.Name.Contains(StringResources.LookupString(850798891))) && (!volume.Name.Contains(StringResources.LookupString(850798882))))
                {
                    if (volume.DriveType == System.IO.DriveType.Removable)
                    {
                        // VolumeAdded(string) repeats the removable test and also requires the
                        // settings file to exist on the drive.
                        VolumeAdded(volume.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Only volumes stored under their name are found here; a cancelled DeviceRemoved keeps the
        /// entry, so a later call raises the event again.
        /// </summary>
        private void VolumeRemoved(string volumeName)
        {
            if (_devices.ContainsKey(volumeName))
            {
                IDevice device = _devices[volumeName];
                if (RaiseDeviceRemoved(device))
                {
                    _devices.Remove(volumeName);
                }
            }
        }

        private void VolumeAdded(string volumeName)
        {
            // An already known volume is ignored, so repeated arrival notices do not reopen its
            // settings file.
            if (!_devices.ContainsKey(volumeName))
            {
                if (IsRemovableVolume(volumeName))
                {
                    IniModel iniFile = IniFile.Open(GetDeviceIniPath(volumeName));
                    // A missing or empty settings file yields no device.
                    if ((iniFile != null) && (iniFile.Count > 0))
                    {
                        LoadDevices(volumeName, iniFile);
                    }
                }
            }
        }


        /// <summary>
        /// Returns true only when the drive type is Removable, the root directory exists and the
        /// settings file is present in it; constructing DriveInfo from an invalid name throws
        /// instead of returning false.
        /// </summary>
        private static bool IsRemovableVolume(string volume)
        {
            DriveInfo drive = new DriveInfo(volume);
            if (drive.DriveType == System.IO.DriveType.Removable)
            {
                string driveInfo = GetDeviceIniPath(volume);
                if ((System.IO.Directory.Exists(volume)) && System.IO.File.Exists(driveInfo))
                {
                    return true;
                }
            }
            return false;
        }

        private static string GetDeviceIniPath(string volume)
        {
            // The settings file sits under a fixed, looked-up relative name beneath the volume
            // root.
            return System.IO.Path.Combine(volume, StringResources.LookupString(850800203));
        }

        private void LoadDevices(string volumeName, IniModel iniFile)
        {
            // Without the looked-up section nothing is created; within the section, the class
            // entry picks the device type.
            if (!iniFile.Contains(StringResources.LookupString(850800625)))
            {
                return;
            }
            IniRoot mediaPlayersDevices = iniFile[StringResources.LookupString(850800625)];
            if ((mediaPlayersDevices != null) && (mediaPlayersDevices.Contains(StringResources.LookupString(850798905))))
            {
                string deviceClass = mediaPlayersDevices[StringResources.LookupString(850798905)].Value;
                IDevice newDevice = null;
                // Matching ignores case under the current culture, and a class value equal to
                // neither string leaves newDevice null, so the volume stays unregistered and is
                // tried again on its next arrival.
                if (string.Compare(deviceClass, StringResources.LookupString(850800244), StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    newDevice = new DownloadableDevice(volumeName, iniFile);
                }
                else if (string.Compare(deviceClass, StringResources.LookupString(850798862), StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    newDevice = new LorvitorDownloadDevice(volumeName, iniFile);
                }
                if ((newDevice != null) && OnDeviceAdded(newDevice))
                {
                    // SortedList.Add throws on a duplicate key, so the key is checked again after
                    // the DeviceAdded handlers have run.
                    if (!_devices.ContainsKey(volumeName))
                    {
                        _devices.Add(volumeName, newDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when a handler sets Cancel on the shared event args, and each caller
        /// stores the device only on true.
        /// </summary>
        private bool OnDeviceAdded(IDevice device)
        {
            if (_deviceAdded != null)
            {
                DeviceEventArgs e = new DeviceEventArgs(device);
                _deviceAdded(this, e);
                return !e.Cancel;
            }
            //no-one listens... continue as normal
            return true;
        }

        /// <summary>
        /// Follows the same veto rule as OnDeviceAdded, and callers drop the entry only when this
        /// returns true.
        /// </summary>
        private bool RaiseDeviceRemoved(IDevice device)
        {
            if (_deviceRemoved != null)
            {
                DeviceEventArgs e = new DeviceEventArgs(device);
                _deviceRemoved(this, e);
                return !e.Cancel;
            }
            //no-one listens... device can be released
            return true;
        }

        #region IDisposable Members

        /// <summary>
        /// Destroys the object
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region IDeviceListener Members


        /// <summary>
        /// Drops the entry that holds this exact instance without raising DeviceRemoved; the break
        /// is required because Remove changes the SortedList and continuing the foreach would
        /// throw.
        /// </summary>
        public void OnDeviceRemoved(IDevice device)
        {
            foreach (KeyValuePair<string, IDevice> deviceEntry in _devices)
            {
                if (deviceEntry.Value == device)
                {
                    _devices.Remove(deviceEntry.Key);
                    break;
                }
            }
        }

        #endregion

        #region IDeviceUPnPListener Members

        public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response)
        {
            // Both the model name and the manufacturer must start with their looked-up prefixes,
            // compared without case; otherwise the response is ignored.
            if (!description.DeviceModelName.StartsWith(StringResources.LookupString(850798853), StringComparison.CurrentCultureIgnoreCase) ||
                !description.DeviceManufacturer.StartsWith(StringResources.LookupString(850798866), StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            if (!_devices.ContainsKey(address.ToString()))
            {
                // The address is reserved with a null value before the event, so later responses
                // from the same address are ignored even when no handler is attached or a handler
                // cancels, since Cancel is not read here.
                _devices.Add(address.ToString(), null);                
                if (_deviceAdded != null)
                {
                    DelegatingDevice device = new DelegatingDevice(address, description, response);
                    _deviceAdded(this, new DeviceEventArgs(device));
                }
            }
        }

        #endregion
    }
}
