namespace BraneRix.DataEngine.Network
{
    /// <summary>
    /// Texts UPnPDescription falls back to.
    /// </summary>
    internal static class Names
    {
        /// <summary>Stands for a value the device description does not give.</summary>
        public const string UnknownString = "Unknown";
    }
}
