// Written from its callers (EDFScanResult): the source name of the signals an EDF file brings, and
// the device name under which SignalMarkerMapper maps their types and labels.
namespace Lorvitor.CommonStrings
{
    internal static class LorvitorNames
    {
        public const string Recodaq = "Recodaq";
    }
}
