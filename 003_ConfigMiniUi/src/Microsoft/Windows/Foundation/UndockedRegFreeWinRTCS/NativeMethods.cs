/*
 * Declares a P/Invoke binding to a native Windows App Runtime export that takes no arguments and
 * returns an int.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    #pragma warning disable 1591

    internal static class NativeMethods
    {
        /// <summary>
        /// ExactSpelling makes the runtime look up only this exact entry-point name, without trying
        /// A or W suffixed variants.
        /// </summary>
        [DllImport("Microsoft.WindowsAppRuntime.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern int WindowsAppRuntime_EnsureIsLoaded();
    }

    #pragma warning restore 1591
}
