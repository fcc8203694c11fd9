/*
 * Declares the COM enumerator over STATSTG records, bound by its interface ID, so managed code can
 * step through the elements of a structured storage.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
    [ComImport,Guid("0000000D-0000-0000-C000-000000000046"),InterfaceType(ComInterfaceType.InterfaceIsIUnknown),SuppressUnmanagedCodeSecurity]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// PreserveSig methods return the raw HRESULT as an int; Clone does not, so its failures
        /// surface as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Next(
            int celt,
            [Out] out System.Runtime.InteropServices.ComTypes.STATSTG rgVar,
            out int pceltFetched
            );

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Skip(
            [In] int celt
            );

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Reset();

        int Clone(
            out IEnumSTATSTG newEnum
            );
    }
}
