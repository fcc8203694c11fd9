/*
 * Custom marshaler for an SBE2_StreamDesc array filled by native code. Going out, it only
 * allocates an uninitialized buffer sized to the array. Coming back, it copies each structure into
 * that same managed array.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib.SBE;

internal sealed class StreamDescMarshaler : ICustomMarshaler {
    private SBE2_StreamDesc[] streamDescs;

    public void CleanUpManagedData(object managedObj) {
        streamDescs = null;
    }

    public void CleanUpNativeData(IntPtr pNativeData) {
        if (pNativeData != IntPtr.Zero) {
            Marshal.FreeCoTaskMem(pNativeData);
        }
    }

    public int GetNativeDataSize() {
        return 0;
    }

    public IntPtr MarshalManagedToNative(object managedObj) {
        streamDescs = managedObj as SBE2_StreamDesc[];
        // The array is kept because MarshalNativeToManaged needs it, so that call must follow this
        // one on the same instance.
        int size = streamDescs.Length * Marshal.SizeOf(typeof(SBE2_StreamDesc));
        return Marshal.AllocCoTaskMem(size);
    }

    public object MarshalNativeToManaged(IntPtr pNativeData) {
        IntPtr current = pNativeData;

        for (int i = 0; i < streamDescs.Length; i++) {
            streamDescs[i] = (SBE2_StreamDesc)Marshal.PtrToStructure(current, typeof(SBE2_StreamDesc));
            // Steps by the struct size, so three items of size S are read at offsets 0, S and 2S.
            current = new IntPtr(current.ToInt64() + Marshal.SizeOf(typeof(SBE2_StreamDesc)));
        }

        return null;
    }

    public static ICustomMarshaler GetInstance(string cookie) {
        return new StreamDescMarshaler();
    }
}
