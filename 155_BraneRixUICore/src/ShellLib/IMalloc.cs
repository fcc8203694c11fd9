using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// Provides the methods that comprise the entry points into a task allocator depending on which methods called it.
    /// </summary>
    [ComImport, Guid("00000002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        /// <summary>
        /// Task allocator binding; the member order must follow the native vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        IntPtr Alloc(UInt32 cb);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        IntPtr Realloc(IntPtr pv, UInt32 cb);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Free(IntPtr pv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        UInt32 GetSize(IntPtr pv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        Int16 DidAlloc(IntPtr pv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        void HeapMinimize();
    } 
}
