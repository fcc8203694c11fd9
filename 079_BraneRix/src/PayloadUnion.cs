/*
 * Two overlays: a 16-bit word with its record view at offset 0, and a 32-bit value at offset 4.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct PayloadUnion
{
    [FieldOffset(0)]
    public UInt16 WordValue;
    [FieldOffset(0)]
    public ByteOrShortValue WordRecordView;
    [FieldOffset(4)]
    public UInt32 DwordValue;
    [FieldOffset(4)]
    public ULongOrLowHighPair DwordRecordView;
}
