using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// Supports filtering objects in a folder's view. By implementing IFolderFilter and associating it with a folder
    /// (using IFolderFilterSite), a folder's view can be filtered when the view is in the Details or Report modes.
    /// For file system objects, from either a folder or namespace extension, the users can also specify filters on their own.
    /// A namespace extension can provide the available filter values for each column on request.
    /// </summary>
    [ComImport, Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFolderFilter
    {
        /// <summary>
        /// Return values are raw HRESULTs, and the member order must follow the native vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        Int32 ShouldShow([MarshalAs(UnmanagedType.Interface)] object psf, IntPtr pidlFolder, IntPtr pidlItem);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        Int32 GetEnumFlags([MarshalAs(UnmanagedType.Interface)] object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags);
    }
}
