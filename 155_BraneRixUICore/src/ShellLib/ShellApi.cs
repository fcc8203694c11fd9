using System;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// shell32 declarations of this part's ShellLib files (written from their callers:
    /// IShellFolder's STRRET, ShellFileOperation's SHFileOperation). Under Mono, Core.dll.config maps
    /// SHFileOperation to the native stand-in stubs/Win32.
    /// </summary>
    public static class ShellApi
    {
        /// <summary>A string the shell returns: uType says which of the overlapping fields holds it.</summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct STRRET
        {
            [FieldOffset(0)] public uint uType;
            [FieldOffset(4)] public IntPtr pOleStr;
            [FieldOffset(4)] public uint uOffset;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;
            public string pFrom;
            public string pTo;
            public ushort fFlags;
            public int fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
    }
}
