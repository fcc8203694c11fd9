// The logger name of the device code, written from LorvitorDeviceListener's use.
namespace QuadeZo.QuadeZo
{
    internal static class Warnings
    {
        internal const string LoggerName = "QuadeZo";
    }
}
