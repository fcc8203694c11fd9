// STAND-IN (in no part; 097's T3 plugin makes it): the T3 recorder's download device, a device that is not rebuilt here.
// Only its type and the member 061 asks of it (Path), so that 061's checks for a connected T3 compile; nothing makes
// one here, so those checks answer false. Drop it once Core builds the T3 download device.
namespace QuadeZo.QuadeZo.T3;

public abstract class LorvitorT3DownloadDevice
{
    /// <summary>The recorder's folder, where 061 reads its SETUP.INI.</summary>
    public abstract string Path { get; }
}
