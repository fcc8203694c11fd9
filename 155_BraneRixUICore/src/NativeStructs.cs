using System;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Native structures of this part's delegates (written from NativeDelegates).
    /// </summary>
    public sealed class NativeStructs
    {
        private NativeStructs()
        { }

        /// <summary>Win32 OVERLAPPED: file position and event of an asynchronous I/O operation.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct OVERLAPPED
        {
            public UIntPtr Internal;
            public UIntPtr InternalHigh;
            public uint Offset;
            public uint OffsetHigh;
            public IntPtr hEvent;
        }
    }
}
