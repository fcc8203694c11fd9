/*
 * COM import of the Windows shell folder interface, used to navigate shell namespaces. Items are
 * addressed by item ID list pointers. Every method keeps its HRESULT as the int return value
 * instead of having it turned into an exception, so callers must check each result themselves.
 * Results such as bound objects and enumerators come back as raw IntPtr values that the caller
 * must marshal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ShellLib
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("000214E6-0000-0000-C000-000000000046")]
    public interface IShellFolder
    {
        /// <summary>
        /// PreserveSig returns the HRESULT directly; zero means success and negative values are
        /// failures.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, ref uint pchEaten,
            out IntPtr ppidl, ref uint pdwAttributes);

        /// <summary>
        /// grfFlags chooses which kinds of item the returned enumerator lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumObjects(IntPtr hwnd, Int32 grfFlags, out IntPtr ppenumIDList);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToObject(IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToStorage(IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CompareIDs(Int32 lParam, IntPtr pidl1, IntPtr pidl2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateViewObject(IntPtr hwndOwner, Guid riid, out IntPtr ppv);

        /// <summary>
        /// SizeParamIndex = 0 makes the marshaller take the array length from cidl.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributesOf(UInt32 cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IntPtr[] apidl, ref uint rgfInOut);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUIObjectOf(IntPtr hwndOwner, UInt32 cidl, IntPtr[] apidl, Guid riid, ref uint rgfReserved, out IntPtr ppv);

        /// <summary>
        /// The display name comes back as a shell STRRET, which must be converted to a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDisplayNameOf(IntPtr pidl, UInt32 uFlags, out ShellApi.STRRET pName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, UInt32 uFlags, out IntPtr ppidlOut);
    }
}
