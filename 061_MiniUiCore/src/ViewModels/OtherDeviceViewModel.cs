using MiniUi.Core.Helpers;

using Lorvitor.ComponentModel;

namespace MiniUi.Core.ViewModels;

/// <summary>
/// ViewModel for the connected device template
/// </summary>
public class OtherDeviceViewModel
{
    /// <summary>
    /// Held as given and never changed, so the view model reflects the template at construction
    /// time only.
    /// </summary>
    private readonly SPPTemplate _template;

    /// <summary>
    /// default constructor
    /// </summary>
    /// <param name="template"></param>
    public OtherDeviceViewModel(SPPTemplate template)
    {
        // A null template is allowed; every member then falls back to empty strings or null
        // instead of throwing.
        _template = template;
    }

    /// <summary>
    /// Returns if device information is populated
    /// </summary> 
    public bool IsConnectedDevice => _template != null;

    /// <summary>
    /// Returns the bluetooth id or String.Empty if no device connected
    /// </summary>
    public string ConfiguredBluetoothId => _template?.BluetoothID ?? string.Empty;  
    
    /// <summary>
    /// Returns the pin number or String.Empty if no device connected
    /// </summary>
    public string ConfigurePinNumber => _template?.PinNumber ?? string.Empty;

    /// <summary>
    /// Returns the deviceId as string resource
    /// </summary>
    public string DeviceResourceString => ResourceStringHelper.DeviceIdToResourceString(_template?.DeviceID);

    /// <summary>
    ///  Returns the DeviceName
    /// </summary>
    public string DeviceNameDisplayString => DeviceResourceString.GetLocalized();

    /// <summary>
    ///  Returns the asset path for the device diagram
    /// </summary>
    public string DeviceImageAssetPath => ResourceStringHelper.ResourceStringToImageAssetPath(DeviceResourceString);

    /// <summary>
    ///  Returns the Device ID
    /// </summary>
    public string DeviceId => _template?.DeviceID;

}
