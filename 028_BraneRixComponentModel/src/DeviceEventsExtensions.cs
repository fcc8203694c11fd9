namespace BraneRix.ComponentModel
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Extension methods for reading packed device events
    /// </summary>
    public static class DeviceEventsExtensions
    {
        /// <summary>
        /// Drains queued bundles first, removing each as it is read, then yields once any bundle
        /// still returned by lookup.
        /// </summary>
        public static IEnumerable<Marker> EnumerateMarkers(this DeviceSource device)
        {
            MarkersBundle st;
            while (device.Values.TryRemove(typeof(MarkersBundle).GetTypeHashCode(), out st))
                foreach (var b in st.Markers)
                    yield return b;
            // Lookup does not remove the bundle, so it is read once.
            if ((st = device.Values.GetOrDefault(typeof(MarkersBundle).GetTypeHashCode()) as MarkersBundle) != null)
                foreach (var b in st.Markers)
                    yield return b;
        }
    }
}
