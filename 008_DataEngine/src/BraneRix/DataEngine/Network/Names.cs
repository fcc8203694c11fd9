namespace BraneRix.DataEngine.Network
{
    /// <summary>
    /// Texts UPnPDescription falls back to (written for this build: the class stood in no part).
    /// </summary>
    internal static class Names
    {
        /// <summary>Stands for a value the device description does not give.</summary>
        public const string UnknownString = "Unknown";
    }
}
