// STAND-IN while Core leaves out 098's second-generation download device (098's LorvitorSecondGenDownloadDevice.cs,
// the devices issue's): its type only, which 061's configure step checks for (pairing needed); nothing makes one
// here. Drop it once Core builds 098's file.
namespace QuadeZo.QuadeZo.Common;

public abstract class LorvitorSecondGenDownloadDevice
{
}
