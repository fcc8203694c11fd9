/*
 * Discovers IP cameras from UPnP announcements by matching them against a camera table read from a
 * CSV file when the listener is built. Each announced device is filtered by manufacturer and
 * model; when at least one table entry matches, a DeviceInformation is filled with network, URL
 * and credential properties and raised through DeviceAdded. Nothing is raised when the table is
 * null, when nothing matches or when no handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;

namespace BraneRix.Devices.VideoDevices.Generic
{
  class GenericVideoDeviceListener : IDeviceListener, IDeviceUPnPListener
  {
    public event EventHandler<DeviceInformationEventArgs> DeviceAdded;
    public event EventHandler<DeviceInformationEventArgs> DeviceRemoved;

    public IEnumerable<DeviceInformation> GetConnectedRecordingDevices()
    {
      return new List<DeviceInformation>();
    }

    private IEnumerable<IPCameraEntry> _ipCameras;

    public GenericVideoDeviceListener()
    {
      // The table is read once per listener instance; if this yields null, every later
      // announcement is ignored.
      _ipCameras = IPCameraEntry.LoadFromCSV(Path.Combine(PathInfo.VideoProfilePath, "IPCameras.csv"));
    }

    public DeviceListenerCaps ListensTo
    {
      get { return 0; }
    }

    public void Scan()
    {
    }

    public DownloadDeviceInformation ScanDrive(string drive)
    {
      throw new NotImplementedException();
    }

    public void OnDeviceRemoved(DeviceInformation deviceInfo)
    {
    }

    public void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response)
    {
      if (_ipCameras == null)
        return;

      // Matching uses only the manufacturer and model number reported in the UPnP description.
      var filteredCameras = IPCameraEntry.FindForCamera(description.DeviceManufacturer, description.DeviceModelNumber, _ipCameras);
      if (filteredCameras.Any())
        CreateCamera(address, filteredCameras, description);
    }

    private void CreateCamera(IPAddress ipAddress, IEnumerable<IPCameraEntry> specificCameras, IUPnPDescription description)
    {
      // Returns before building anything when no handler is subscribed, so such announcements are
      // dropped rather than queued.
      if (DeviceAdded == null)
      {
        return;
      }

      var info = new DeviceInformation();
      info.Category = DeviceCategory.VideoCamera;
      info.ConnectionType = ConnectionType.Network;
      info.DisplaySerialNumber = true;
      info.Serial = string.IsNullOrEmpty(description.DeviceSerialNumber) ? ipAddress.ToString() : description.DeviceSerialNumber;
      info.Name = description.DeviceFriendlyName;
      // This Id equals the ID of GenericVideoDevicePlugin.
      info.Id = "TelmeTec.GenericVideo";
      info.DeviceSummary = description.DeviceModelDescription;
      info.Properties["IPAddress"] = ipAddress.ToString();
      info.Properties["GenericVideo.Source"] = VidGrab.TVideoSource.vs_IPCamera.ToString();
      // Only the first matching entry's ConnectionURL is used, passed with the address string to
      // DeviceUtilities.UpdateURL.
      info.Properties["GenericVideo.FileOrURL"] = DeviceUtilities.UpdateURL(specificCameras.First().ConnectionURL, ipAddress.ToString());
      // The default credentials depend only on the manufacturer name; unknown manufacturers get
      // empty strings.
      info.Properties["User"] = GetDefaultUserName(description.DeviceManufacturer);
      info.Properties["Password"] = GetDefaultPassword(description.DeviceManufacturer);

      info.Properties["Manufacturer"] = description.DeviceManufacturer;
      info.Properties["DeviceModel"] = description.DeviceModelNumber;

      DeviceAdded?.Invoke(this, new DeviceInformationEventArgs(info));

    }

    private object GetDefaultPassword(string deviceManufacturer)
    {
      // Lowercasing makes the comparison case-insensitive, so an uppercase manufacturer name
      // matches its lowercase case label too.
      deviceManufacturer = deviceManufacturer.ToLower();
      if (deviceManufacturer == "axis")
        return "buffy";
      return string.Empty;
    }

    private string GetDefaultUserName(string deviceManufacturer)
    {
      deviceManufacturer = deviceManufacturer.ToLower();
      switch (deviceManufacturer)
      {
        case "d-link": return "admin";
        case "axis": return "root";
        default: return string.Empty;
      }
    }
  }
}
