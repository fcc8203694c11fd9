// The logger name of QuadeZo's device code (in no part; written from LorvitorDeviceListener's use).
namespace QuadeZo.QuadeZo
{
    internal static class Warnings
    {
        internal const string LoggerName = "QuadeZo";
    }
}
