/*
 * Holds the native library name as a compile-time string constant.
 */
namespace SignalProcessingIpp
{
    static class IppConfig
    {
        public const string Libname = "ipps";
    }
}
