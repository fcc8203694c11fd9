namespace BraneRix.ComponentModel
{
    internal static class ByteArrayExtensions
    {
        /// <summary>
        /// True when both arrays hold the same bytes in the same order (used by BluetoothAddress).
        /// </summary>
        public static bool ValuesEqual(this byte[] a, byte[] b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null || a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i]) return false;
            return true;
        }
    }
}
