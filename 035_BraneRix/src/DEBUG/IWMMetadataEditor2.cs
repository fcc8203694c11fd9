// Written from its callers: the COM interface of the Windows Media Format
// SDK (WMVCore.dll) that WindowsMediaWrapper.CreateEditor hands out. No member of it is called, so
// none is declared; WMVCore.dll is Windows-only (elsewhere CreateEditor fails with DllNotFoundException).
using System.Runtime.InteropServices;

namespace BraneRix.DEBUG
{
    [ComImport]
    [Guid("203CFFE3-2E18-4fdf-B59D-6E71530534CF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMMetadataEditor2
    {
    }
}
