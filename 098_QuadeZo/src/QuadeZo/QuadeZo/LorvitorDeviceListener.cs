using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.PortableDevices;
using System.IO;
using System.Net;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.QuadeZo
{
  /// <summary>
  /// Listens for QuadeZo
  /// </summary>
  public class LorvitorDeviceListener : IDeviceVolumeListener, IDeviceUPnPListener, IDeviceListenerExtended
  {
      private readonly SortedList<string, DeviceInformation> activeDeviceList;
      private readonly IRoomAndDeviceManager roomAndDeviceManager;
      private readonly object _lock = new object();
      private EventHandler<DeviceInformationEventArgs> _addEventHandler;

      protected bool InScan;
      private EventHandler<DeviceInformationEventArgs> _removeEventHandler;
      private readonly object _activeDeviceLock = new object();

      /// <summary>
      /// Constructor
      /// </summary>
      public LorvitorDeviceListener(IRoomAndDeviceManager manager)
      {
          activeDeviceList = new SortedList<string, DeviceInformation>();
          roomAndDeviceManager = manager;
      }

      private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Warnings.LoggerName);

      /// <summary>
      /// Event will be raised when a device has been connected
      /// </summary>
      public event EventHandler<DeviceInformationEventArgs> DeviceAdded
      {
          add
          {
              // Lock-free subscription: the handler field is replaced as a whole, so a reader that
              // copied it earlier keeps a consistent invocation list.
              EventHandler<DeviceInformationEventArgs> handler = _addEventHandler;
              EventHandler<DeviceInformationEventArgs> sndHandler;
              do
              {
                  sndHandler = handler;
                  var newHandler = (EventHandler<DeviceInformationEventArgs>)Delegate.Combine(sndHandler, value);
                  // CompareExchange only stores the combined delegate if no other thread changed
                  // the field since it was read; otherwise the loop retries with the newer value,
                  // so concurrent subscriptions are never lost.
                  handler = System.Threading.Interlocked.CompareExchange(ref _addEventHandler, newHandler, sndHandler);
              } while (handler != sndHandler);
          }
          remove
          {
              var handler = _addEventHandler;
              EventHandler<DeviceInformationEventArgs> sndHandler;
              do
              {
                  sndHandler = handler;
                  var newHandler = (EventHandler<DeviceInformationEventArgs>)Delegate.Remove(sndHandler, value);
                  // Same retry rule as in add; removing a handler that is not subscribed leaves
                  // the list unchanged and the loop ends on the first pass.
                  handler = System.Threading.Interlocked.CompareExchange(ref _addEventHandler, newHandler, sndHandler);
              } while (handler != sndHandler);
          }
      }

      /// <summary>
      /// Event will be raised when a device has been removed
      /// </summary>
      public event EventHandler<DeviceInformationEventArgs> DeviceRemoved
      {
          add
          {
              EventHandler<DeviceInformationEventArgs> handler = _removeEventHandler;
              EventHandler<DeviceInformationEventArgs> sndHandler;
              do
              {
                  sndHandler = handler;
                  var newHandler = (EventHandler<DeviceInformationEventArgs>)Delegate.Combine(sndHandler, value);
                  handler = System.Threading.Interlocked.CompareExchange(ref _removeEventHandler, newHandler, sndHandler);
              } while (handler != sndHandler);
          }
          remove
          {
              var handler = _removeEventHandler;
              EventHandler<DeviceInformationEventArgs> sndHandler;
              do
              {
                  sndHandler = handler;
                  var newHandler = (EventHandler<DeviceInformationEventArgs>)Delegate.Remove(sndHandler, value);
                  handler = System.Threading.Interlocked.CompareExchange(ref _removeEventHandler, newHandler, sndHandler);
              } while (handler != sndHandler);
          }
      }

      /// <summary>
      /// Indication of types of devices that this object can find
      /// </summary>
      public DeviceListenerCaps ListensTo => DeviceListenerCaps.LocalDevices | DeviceListenerCaps.NetworkDevices;

      /// <summary>
      /// Callback for when a device is connected to the volume
      /// </summary>
      /// <param name="volumeName"></param>
      public void OnVolumeAdded(string volumeName)
      {
          var info = LorvitorDownloadDeviceUtilities.GetDeviceInfoIfExists(volumeName);
          AddDeviceIfNotExists(volumeName, info);
      }

      /// <summary>
      /// Callback for when a device is disconnected from the volume
      /// </summary>
      /// <param name="volumeName"></param>
      public void OnVolumeRemoved(string volumeName)
      {
          DeviceManager_DeviceRemoved(volumeName);
      }

      /// <summary>
      /// Maintain backwards compatibility with scan
      /// </summary>
      public virtual void Scan()
      {
          // Guards against a re-entrant or overlapping scan. The flag is a plain field, so two
          // threads entering at the same moment can both pass.
          if(InScan)
          {
              return;
          }

          try
          {
              InScan = true;
              var deviceManager = new DeviceManager();

              // A fresh DeviceManager is created per scan; its removal event is how portable media
              // detachments reach this listener.
              deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;

              var foundDevices = new List<(string volumeName, DownloadDeviceInformation deviceInfo)>();

              // Keys is passed live rather than copied; it is read while the list may be changed
              // by other callbacks.
              foundDevices.AddRange(LocatePortableMediaDevices(deviceManager, activeDeviceList.Keys));
              foundDevices.AddRange(LocateOtherDevices());

              foreach(var (volumeName, deviceInfo) in foundDevices)
              {
                  AddDeviceIfNotExists(volumeName, deviceInfo);
              }
          }
          catch(Exception ex)
          {
              Log.Error(Strings.DeviceListenerErrorList , ex);
          }
          finally
          {
              // Reset in finally so a failed scan does not block every later scan.
              InScan = false;
          }                
      }

      private void DeviceManager_DeviceRemoved(object sender, EventArgs e)
      {
          var device = sender as Device;

          lock (_lock)
          {
              // Only A1 portable devices can be matched to a Device sender; other senders and an
              // empty list are ignored.
              if (device == null || activeDeviceList.Count == 0)
              {
                  return;
              }

              var a1Devices = activeDeviceList.Values
                                  .Where(d => d is A1.A1PortableDeviceInformation)
                                  .OfType<A1.A1PortableDeviceInformation>()
                                  .ToArray();

              if (!a1Devices.Any())
              {
                  return;
              }

              // Find devices that match vendorID and ProductID
              var removedDevice = a1Devices.FirstOrDefault(d => d.DeviceMatches(device));

              // The entry is dropped only if no subscriber cancelled the removal; a cancelled
              // removal keeps the device active. Removal uses Serial because portable media
              // entries are keyed by serial.
              if (removedDevice != null && RaiseDeviceRemoved(removedDevice))
              {
                  activeDeviceList.Remove(removedDevice.Serial);
              }
          }
      }

      /// <summary>
      /// Locate Portable Media Devices of interest.
      /// </summary>
      /// <param name="deviceManager">Lorvitor Device Manager.</param>
      /// <param name="volumeNames">List of device we know about</param>
      /// <returns>Enumeration of discovered volume names</returns>
      public static IEnumerable<(string volumeName, DownloadDeviceInformation deviceInfo)> LocatePortableMediaDevices(DeviceManager deviceManager, IList<string> volumeNames)
      {
          if (deviceManager == null)
          {
              deviceManager = new DeviceManager();
          }

          return GetPortableMediaDevices(deviceManager, volumeNames);
      }

      /// <summary>
      /// Get Portable Media Devices
      /// </summary>
      /// <param name="deviceManager"></param>
      /// <param name="volumeNames"></param>
      /// <returns></returns>
      private static IEnumerable<(string volumeName, DownloadDeviceInformation deviceInfo)> GetPortableMediaDevices(DeviceManager deviceManager, IList<string> volumeNames)
      {
          var downloadDevices = new List<(string volumeName, DownloadDeviceInformation deviceInfo)>();

          foreach(var device in deviceManager.GetAllDevices())
          {
              var (vid, serial) = GetVidAndSerial(device);

              // Is this an a1?
              if(vid.StartsWith(A1Constants.VendorId) && !volumeNames.Contains(serial))
              {
                  var deviceInfoObject = new A1.A1PortableDeviceInformation(device);
                  downloadDevices.Add((serial, deviceInfoObject));
              }
          }

          return downloadDevices;
      }

      /// <summary>
      /// Returns the vendor id (vid) and serial of the device
      /// </summary>
      /// <returns>Vendor id and serial</returns>
      private static (string vid, string serial) GetVidAndSerial(Device device)
      {
          var id = device.Id;

          var vidIndex = id.IndexOf('#');

          // The substring starts at the first '#', so after splitting, element 0 is always empty,
          // element 1 is the vendor id and element 2 the serial. An id such as "x#v1#s9#y" gives
          // ("v1", "s9"). An id with no '#' makes IndexOf return -1 and Substring throw, and fewer
          // than two '#' makes the indexing throw.
          var substring = id.Substring(vidIndex, id.Length - vidIndex);
          var splitIdents = substring.Split('#');

          return (splitIdents[1], splitIdents[2]);
      }

      /// <summary>
      /// Locate other, non-Portable Media devices
      /// </summary>
      /// <returns>Enumeration of discovered volume names</returns>
      public static IEnumerable<(string volumeName, DownloadDeviceInformation deviceInfo)> LocateOtherDevices()
      {
          return GetOtherQuadeZo();
      }

      /// <summary>
      /// Locate the other QuadeZo on system.  These devices do not support Portable Media, and we use an alternative mechanism to
      /// get the device information.
      /// </summary>
      /// <returns></returns>
      private static IEnumerable<(string volumeName, DownloadDeviceInformation deviceInfo)> GetOtherQuadeZo()
      {
          var downloadDevices = new List<(string volumeName, DownloadDeviceInformation deviceInfo)>();

          foreach(var drive in DriveInfo.GetDrives())
          {
              // Only removable drives are considered; recycle bin and system volume information
              // names are excluded outright.
              if(drive.Name.Contains(Strings.WindowsRecycleBin) || drive.Name.Contains(Strings.WindowsSystemVolumeInfo) || drive.DriveType != DriveType.Removable)
              {
                  continue;
              }

              var info = LorvitorDownloadDeviceUtilities.GetDeviceInfoIfExists(drive.Name);

              // Drives without recognisable device information are skipped rather than reported
              // with a null entry.
              if(info != null)
              {
                  downloadDevices.Add((drive.Name, info));
              }
          }

          return downloadDevices;
      }

      private void DeviceManager_DeviceRemoved(string volumeName)
      {
          // Volume-based devices are keyed by volume name. If that key is missing, the device is
          // looked up by its command drive name instead, and removal uses the key of the entry
          // that was found.
          var device = activeDeviceList.ContainsKey(volumeName)
                           ? activeDeviceList[volumeName]
                           : activeDeviceList.Values.FirstOrDefault(d => MatchDeviceToDriveName(d, volumeName));

          if (device != null && RaiseDeviceRemoved(device))
          {
              activeDeviceList.RemoveAt(activeDeviceList.IndexOfValue(device));
          }
      }

      private static bool MatchDeviceToDriveName(DeviceInformation inf, string drive)
          => inf is DownloadDeviceInformation downloadInfo &&
             string.Equals(drive, downloadInfo.CommandDriveName, StringComparison.CurrentCultureIgnoreCase);

      /// <summary>
      /// Check to see if the device exists. 
      /// </summary>
      /// <param name="volume">The volume</param>
      /// <param name="deviceInfo">Device information.</param>
      protected void AddDeviceIfNotExists(string volume, DownloadDeviceInformation deviceInfo)
      {
          // The list is checked and changed under the lock, but the event is raised after the lock
          // is released, so subscribers run without holding it.
          bool notExists;
          lock(_activeDeviceLock)
          {
              // A null deviceInfo is never added or announced. A volume that is already listed is
              // also ignored, so repeated callbacks raise DeviceAdded only once.
              notExists = deviceInfo != null && !activeDeviceList.ContainsKey(volume);
              if (notExists)
              {
                  // The property bag is filled before the device becomes visible in the list or to
                  // subscribers.
                  LorvitorDownloadDeviceUtilities.PopulatePropertyBag(deviceInfo.Properties, deviceInfo.Name, A1Constants.VendorId, deviceInfo.DriveName, deviceInfo.Model);
                  activeDeviceList.Add(volume, deviceInfo);
              }
          }

          if (notExists)
          {
              RaiseDeviceAdded(deviceInfo);
          }
      }

      /// <summary>
      /// Raise device added.
      /// </summary>
      /// <param name="deviceInfo">The device info</param>
      protected void RaiseDeviceAdded(DeviceInformation deviceInfo)
      {
          // The field is read twice, so a handler unsubscribed between the check and the call can
          // still leave a null delegate to invoke.
          if (_addEventHandler == null)
          {
              return;
          }

          var args = new DeviceInformationEventArgs(deviceInfo);
          _addEventHandler(this, args);
      }

      /// <summary>
      /// Raise the device removed event
      /// </summary>
      /// <param name="deviceInfo">Device info. to remove</param>
      /// <returns>True if the device can be removed</returns> 
      protected bool RaiseDeviceRemoved(DeviceInformation deviceInfo)
      {
          // With no subscribers nothing can cancel, so removal is always allowed.
          if (_removeEventHandler == null)
          {
              return true;
          }

          var args = new DeviceInformationEventArgs(deviceInfo);
          _removeEventHandler(this, args);

          // Any subscriber can veto removal by setting Cancel on the shared args.
          return !args.Cancel;
      }

      /// <summary>
      /// Used to dispose of allocated resources - implements IDispose.  This base listener doesn't
      /// need any resources, so the call is merely ignored.
      /// </summary>
      public void Dispose()
      {
      }

      /// <summary>
      /// A device matches only when both Id and Serial are equal. Unlike the other removal paths,
      /// it is removed before the event is raised and the cancel result is ignored.
      /// </summary>
      public void OnDeviceRemoved(DeviceInformation deviceInfo)
      {
          foreach(var pair in activeDeviceList)
          {
              if (pair.Value.Id != deviceInfo.Id || pair.Value.Serial != deviceInfo.Serial)
              {
                  continue;
              }

              // The loop breaks right after Remove, because enumerating the SortedList again after
              // changing it would throw.
              activeDeviceList.Remove(pair.Key);
              RaiseDeviceRemoved(pair.Value);

              break;
          }
      }

      /// <summary>
      /// A method to return all recordable devices connected to the system. This method will work 
      /// independently of the overall application and should be exposed for the Command Center UI to leverage.
      /// </summary>
      /// <returns>Collection of connected recording devices</returns>
      public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
      {
          var connectedDevices = new List<DeviceInformation>();

          // Only removable drive devices are returned; portable media and UPnP devices are not
          // scanned here.
          var newDevices = LocateOtherDevices();
          foreach (var (_, deviceInfo) in newDevices)
          {
            connectedDevices.Add(deviceInfo);
          }

          return connectedDevices;
      }

      /// <summary>
      /// Called when a UPnP device is found
      /// </summary>
      /// <param name="address">Device address</param>
      /// <param name="description">The UPnP description</param>
      /// <param name="response">Information for a A1 device</param>
      public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response)
      {
          // Only devices whose model name and manufacturer start with the A1 prefixes are handled;
          // any other UPnP device is ignored.
          if (!description.DeviceModelName.StartsWith(A1Constants.ModelId)
              || !description.DeviceManufacturer.StartsWith(A1Constants.VendorId))
          {
              return;
          }

          // A1 device discovered    
          var deviceInfoObject = new DeviceInformation
          {
              Id = A1Constants.ProductId,
              Name = description.DeviceFriendlyName,
              Serial = description.DeviceSerialNumber,
              Category = DeviceCategory.DownloadRecorder,
              HardwareVersion = description.SpecVersion,
              ConnectionType = ConnectionType.Other,
              FirmwareVersion = description.DeviceModelName.Split('/').LastOrDefault()
          };

          deviceInfoObject.Properties[Strings.PropertyBagConnectionURL] = description.PresentationUrl.Host;

          // Check to see if the device is known
          if (roomAndDeviceManager?.DeviceExists(deviceInfoObject.Serial, deviceInfoObject.Id) ?? false)
          {
              // A known device's stored record replaces the one built from the description, so its
              // saved properties are used instead.
              deviceInfoObject = roomAndDeviceManager.GetDevice(deviceInfoObject.Serial, deviceInfoObject.Id);

              // The device is saved only when a stored address exists and differs from the
              // discovered host; a record without any stored address is left unchanged.
              if (deviceInfoObject.Properties.ValueExists(Strings.PropertyBagConnectionURL)
                  && deviceInfoObject.Properties.GetString(Strings.PropertyBagConnectionURL, string.Empty) != description.PresentationUrl.Host)
              {
                  deviceInfoObject.Properties[Strings.PropertyBagConnectionURL] = description.PresentationUrl.Host;
                  roomAndDeviceManager.SaveDevice(deviceInfoObject);
              }
          }

          // UPnP devices are announced on every discovery and never enter the active list, so the
          // same device can raise DeviceAdded repeatedly.
          RaiseDeviceAdded(deviceInfoObject);
      }

      /// <summary>
      /// Get the active device information list.
      /// </summary>
      /// <returns></returns>
      public List<DeviceInformation> GetActiveDeviceInformationList()
      {
          // Returns a new list, but the DeviceInformation objects in it are the same instances
          // held in the active list.
          return activeDeviceList.Select(d=>d.Value).ToList();
      }

      /// <summary>
      /// Get all connected devices
      /// </summary>
      /// <returns></returns>
      public List<DownloadDeviceInformation> GetAllConnectedDevices()
      {
          return (from newDevice in LocateOtherDevices() select newDevice.deviceInfo).ToList();
      }
  }
}
