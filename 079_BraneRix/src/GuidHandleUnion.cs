/*
 * Pairs a 16-byte Guid with a pointer placed directly after it.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct GuidHandleUnion
{
    [FieldOffset(0)]
    public Guid Identifier;
    [FieldOffset(16)]
    public void* Reference;
}
