// STAND-IN while Core leaves out 098's second-generation download device (098's LorvitorSecondGenDownloadDevice.cs,
// the devices issue's): its type only, which 061's configure step checks for (pairing needed); nothing makes one
// here. build/MiniUiCore takes this file only while build/Core/parts/098_QuadeZo.props leaves 098's file out.
namespace QuadeZo.QuadeZo.Common;

public abstract class LorvitorSecondGenDownloadDevice
{
}
