/*
 * Moves PROPVARIANT values between the PortableDeviceApiLib interop type and a 16-byte
 * explicit-layout union whose type tag and payload fields can be read directly. Both conversions
 * copy the struct through a temporary unmanaged buffer: write one layout into it, read it back as
 * the other, then free it. FormatValue switches on VarType to pick the payload field to format.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A 16-byte size with the payload at offset 8 follows the PROPVARIANT layout: a 2-byte type tag,
/// padding, then the value.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct PropVariantUnion
{
    /// <summary>
    /// Every payload field overlaps at offset 8, so only the one matching VarType holds meaningful
    /// data.
    /// </summary>
    [FieldOffset(0)] public short VarType; [FieldOffset(8)] public IntPtr PointerValue;
    [FieldOffset(8)] public byte ByteValue; [FieldOffset(8)] public long Int64Value;
    [FieldOffset(8)] public long UInt64Value; [FieldOffset(8)] public double DateValue;
    [FieldOffset(8)] public short BoolValue;
    #region Get PROPVARIANT
    /// <summary>
    /// Convert PortableDeviceApiLib.tag_inner_PROPVARIANT to PropVariantUnion
    /// </summary>
    /// <param name="propVariant">PortableDeviceApiLib.tag_inner_PROPVARIANT</param>
    /// <returns>PropVariantUnion</returns>
    public static PropVariantUnion FromNative(PortableDeviceApiLib.tag_inner_PROPVARIANT propVariant)
    {
        IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(propVariant));
        try
        {
            // The buffer is freshly allocated, so passing false skips freeing old contents that do
            // not exist.
            Marshal.StructureToPtr(propVariant, data, false);
            return (PropVariantUnion)Marshal.PtrToStructure(data, typeof(PropVariantUnion));
        }
        finally
        {
            // Runs even if marshalling throws, so the temporary buffer is always released.
            Marshal.FreeHGlobal(data);
        }

    }
    #endregion
    #region Get value
    public string FormatValue()
    {
        switch (VarType)
        {
            case (short)VarEnum.VT_LPWSTR:

                // For VT_LPWSTR the payload is a pointer to a null-terminated UTF-16 string.
                return Marshal.PtrToStringUni(PointerValue);

            case (short)VarEnum.VT_CLSID:

                return GetGuid().ToString();

            case (short)VarEnum.VT_DATE:

                return GetDate().ToString();

            case (short)VarEnum.VT_BOOL:

                return GetBool().ToString();

            case (short)VarEnum.VT_UI4:
                return Int64Value.ToString();

            case (short)VarEnum.VT_UI8:

                return UInt64Value.ToString();

            default:

                return VarType.ToString();
        }
    }

    public Guid GetGuid()
    {
        // For VT_CLSID the payload is a pointer, so the GUID is read from that address.
        return (Guid)Marshal.PtrToStructure(PointerValue, typeof(Guid));
    }

    public DateTime GetDate()
    {
        // The payload is an OLE Automation date, where the fractional part is the time of day, so
        // .5 is noon.
        return DateTime.FromOADate(DateValue);
    }
    public bool GetBool()
    {
        // A VARIANT_BOOL holds -1 for true and 0 for false, and any nonzero value converts to
        // true.
        return Convert.ToBoolean(BoolValue);
    }
    #endregion

    #region "Set value"
    /// <summary>
    /// Set Key into PortableDeviceApiLib.tag_inner_PROPVARIANT
    /// </summary>
    /// <param name="key">string</param>
    /// <returns>PortableDeviceApiLib.tag_inner_PROPVARIANT</returns>
    public static PortableDeviceApiLib.tag_inner_PROPVARIANT FromString(string key)
    {
        // The string is copied into COM task memory as UTF-16, and that pointer becomes the
        // payload.
        PropVariantUnion variant = new PropVariantUnion { VarType = (short)VarEnum.VT_LPWSTR, PointerValue = Marshal.StringToCoTaskMemUni(key) };
        IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(variant));
        try
        {
            Marshal.StructureToPtr(variant, data, false);
            return (PortableDeviceApiLib.tag_inner_PROPVARIANT)Marshal.PtrToStructure(data, typeof(PortableDeviceApiLib.tag_inner_PROPVARIANT));
        }
        finally
        {
            Marshal.FreeHGlobal(data);
        }
    }
    #endregion

}
