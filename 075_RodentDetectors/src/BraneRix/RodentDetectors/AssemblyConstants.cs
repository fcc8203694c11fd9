// Written from its callers: the constants ActivityDetectorPlugin reads.
namespace BraneRix.RodentDetectors
{
    internal static class AssemblyConstants
    {
        /// <summary>The activity detector plugin's identifier (its full type name: no other came with the part).</summary>
        internal const string ID = "BraneRix.RodentDetectors.ActivityDetectorPlugin";
    }
}
