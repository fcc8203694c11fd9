// Written from its callers: the Win32 PROPSPEC that IFilter.cs's FULLPROPSPEC holds is in no part.
// Its layout only (ulKind, then the propid / lpwstr union as one pointer-sized field); nothing reads it.
using System;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Forms.Indexing
{
    [StructLayout(LayoutKind.Sequential)]
    public struct PROPSPEC
    {
        public uint ulKind;
        public IntPtr propidOrLpwstr;
    }
}
