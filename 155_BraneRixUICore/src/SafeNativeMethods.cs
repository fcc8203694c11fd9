using System.Runtime.InteropServices;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// user32 calls of this part (written from its caller, UserSessions).
    /// </summary>
    internal static class SafeNativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern int GetSystemMetrics(int nIndex);
    }
}
