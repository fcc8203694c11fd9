/*
 * Reports whether the process runs in a remote desktop session, using the Windows SM_REMOTESESSION
 * system metric.
 */
namespace BraneRix.UI.Core
{
    public sealed class UserSessions
    {
        private const int SM_REMOTESESSION = 0x1000;

        public static bool IsRemote()
        {
            var ret = SafeNativeMethods.GetSystemMetrics(SM_REMOTESESSION);
            return ret != 0;
        }
    }
}
