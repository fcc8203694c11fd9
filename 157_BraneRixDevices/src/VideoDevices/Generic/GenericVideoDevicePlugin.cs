/*
 * Registers two plugins: one creates the UPnP camera listener, the other creates
 * GenericVideoDevice instances, either blank or from a DeviceInformation's Properties, restricted
 * to single-file recordings.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.VideoDevices.Generic
{
  public class DLinkIpCameraDeviceListenerPlugin : DeviceListenerPlugin
  {
    public override IDeviceListener CreateListener(IRoomAndDeviceManager manager)
    {
      return new GenericVideoDeviceListener();
    }

    public override string ID
    {
      get { return "TelmeTec.GenericVideoDeviceListener"; }
    }

    public override string Name
    {
      get { return "Generic IP Camera Listener"; }
    }
  }


  public class GenericVideoDevicePlugin : DevicePlugin
  {
    public override string ID
    {
      // Equals the Id the listener stamps on discovered cameras.
      get { return "TelmeTec.GenericVideo"; }
    }

    public override string Name
    {
      get { return Strings.VideoDevice; }
    }

    public override IDevice CreateDevice()
    {
      return new GenericVideoDevice();
    }

    public override IDevice CreateDevice(DeviceInformation deviceInformation)
    {
      GenericVideoDevice device = new GenericVideoDevice();
      // Loads the properties the listener set, such as IPAddress, the source and URL entries and
      // the credentials.
      device.LoadProperties(deviceInformation.Properties);
      return device;
    }

    public override DeviceCategory Category
    {
      get { return DeviceCategory.VideoCamera; }
    }

    public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
    {
      // Any other recording type reports the device as unusable.
      return recordingType == RecordingTypeEnum.SingleFile;
    }
  }
}
