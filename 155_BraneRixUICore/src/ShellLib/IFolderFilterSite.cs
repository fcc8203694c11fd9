using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// Gets or sets the IFolderFilter object associated with a shell folder object. (Inherits from IUnknown.)
    /// </summary>
    [ComImport, Guid("C0A651F5-B48B-11d2-B5ED-006097C686F6"),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFolderFilterSite
    {
        // Associates a filter object with a shell folder.
        [MethodImpl(MethodImplOptions.PreserveSig)]
        Int32 SetFilter([MarshalAs(UnmanagedType.Interface)] object punk);
    }
}
