// Written for this build: the plugin's ID (in no part); a chosen value.
namespace BraneRix.SpectrumExport
{
    internal static class PluginIDs
    {
        internal const string SpectrumExport = "BraneRix.SpectrumExport.SRIExportPlugin";
    }
}
