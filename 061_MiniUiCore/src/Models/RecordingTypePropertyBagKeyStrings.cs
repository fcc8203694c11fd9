// Written from its caller ConfigureDeviceServiceBase: the keys of a recording
// template's property bag that the configure step sets. Their texts are the keys the setup parsers read and write
// (LorvitorDeviceConstants' Key_Language, Key_UserInterface, Key_DeviceStartupType).
using BraneRix.DataEngine.DeviceSupport;

namespace MiniUi.Core.Models;

public static class RecordingTypePropertyBagKeyStrings
{
    public const string Language = LorvitorDeviceConstants.Key_Language;
    public const string UserInterface = LorvitorDeviceConstants.Key_UserInterface;
    public const string DeviceStartupType = LorvitorDeviceConstants.Key_DeviceStartupType;
}
