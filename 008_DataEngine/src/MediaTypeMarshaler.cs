/*
 * Custom marshaler that turns a native array of AMMediaType pointers into the managed array held
 * by its base class.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;

internal sealed class MediaTypeMarshaler : MarshalerBase {
    public MediaTypeMarshaler(string cookie) : base(cookie) {
    }

    public override object MarshalNativeToManaged(IntPtr pNativeData) {
        AMMediaType[] mediaTypes = managedObject as AMMediaType[];

        for (int i = 0; i < mediaTypes.Length; i++) {
            // Each slot is one pointer wide. A non-null entry is copied and its native block
            // freed, and a null entry gives a null element. The results go into the existing
            // array.
            IntPtr item = Marshal.ReadIntPtr(pNativeData, i * IntPtr.Size);
            if (item != IntPtr.Zero) {
                mediaTypes[i] = (AMMediaType)Marshal.PtrToStructure(item, typeof(AMMediaType));
                Marshal.FreeCoTaskMem(item);
            }
            else {
                mediaTypes[i] = null;
            }
        }

        return null;
    }

    public override int GetNativeDataSize() {
        int count = ((Array)managedObject).Length;
        // For example, four entries in a 64-bit process give 32 bytes.
        int size = count * IntPtr.Size;
        return size;
    }

    public static ICustomMarshaler GetInstance(string cookie) {
        return new MediaTypeMarshaler(cookie);
    }
}
