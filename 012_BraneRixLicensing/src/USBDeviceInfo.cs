/*
 * Holds a USB device's device id, Plug and Play id and description, all set once by the
 * constructor and read-only afterwards.
 */
namespace BraneRix.Licensing
{
  public class USBDeviceInfo
  {
    private string deviceID;
    private string pnpDeviceID;
    private string description;

    /// <summary>
    /// Values are stored as given, with no null or format checks.
    /// </summary>
    public USBDeviceInfo( string deviceID, string pnpDeviceID, string description )
    {
      setDeviceID( deviceID );
      setPnpDeviceID( pnpDeviceID );
      setDescription( description );
    }

    public string DeviceID {
      get {
        return deviceID;
      }
    }

    private void setDeviceID( string value )
    {
      deviceID = value;
    }

    public string PnpDeviceID {
      get {
        return pnpDeviceID;
      }
    }

    private void setPnpDeviceID( string value )
    {
      pnpDeviceID = value;
    }

    public string Description {
      get {
        return description;
      }
    }

    private void setDescription( string value )
    {
      description = value;
    }
  }
}
