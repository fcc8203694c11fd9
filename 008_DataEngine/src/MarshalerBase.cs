/*
 * Base custom marshaler that gives native code a zeroed CoTaskMem buffer sized by the subclass,
 * and on the way back returns the managed object it stored rather than reading the buffer. The
 * object is kept in managedObject from MarshalManagedToNative until CleanUpManagedData clears it.
 */
using System;
using System.Runtime.InteropServices;

internal abstract class MarshalerBase : ICustomMarshaler
{
    protected string name;
    protected object managedObject;

    public abstract int GetNativeDataSize();

    public MarshalerBase(string name)
    {
        this.name = name;
    }

    public virtual IntPtr MarshalManagedToNative(object managedObj)
    {
        managedObject = managedObj;
        // Adding 3 before the division by 4 rounds up: a size of 10 gives 13, so three Int32
        // writes zero bytes 0 to 11 and cover all 10.
        int size = GetNativeDataSize() + 3;
        IntPtr buffer = Marshal.AllocCoTaskMem(size);
        for (int i = 0; i < size / 4; i++)
        {
            Marshal.WriteInt32(buffer, i * 4, 0);
        }
        return buffer;
    }

    public virtual object MarshalNativeToManaged(IntPtr nativeData)
    {
        return managedObject;
    }

    public virtual void CleanUpNativeData(IntPtr nativeData)
    {
        if (nativeData != IntPtr.Zero)
        {
            Marshal.FreeCoTaskMem(nativeData);
        }
    }

    public virtual void CleanUpManagedData(object managedObj)
    {
        managedObject = null;
    }
}
