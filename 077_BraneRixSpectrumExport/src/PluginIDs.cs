// Written from its callers: the plugin's ID; a chosen value.
namespace BraneRix.SpectrumExport
{
    internal static class PluginIDs
    {
        internal const string SpectrumExport = "BraneRix.SpectrumExport.SRIExportPlugin";
    }
}
