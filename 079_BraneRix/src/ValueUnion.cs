/*
 * Holds one value at a time in overlapping storage. Every field starts at offset 0, so the struct
 * is as large as its biggest member, and writing any field changes what all the others read. The
 * struct keeps no marker of which view was last written, so readers must already know it. Reading
 * through a different view reinterprets the same bits rather than converting them.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct ValueUnion
{
    /// <summary>
    /// Signed and unsigned views share the same low bytes: storing SignedByteValue = -1 makes
    /// ByteValue read 255, and storing Int32Value = -1 makes UInt32Value read 4294967295.
    /// </summary>
    [FieldOffset(0)]
    public SByte SignedByteValue;
    [FieldOffset(0)]
    public Byte ByteValue;
    [FieldOffset(0)]
    public Int16 Int16Value;
    [FieldOffset(0)]
    public UInt16 UInt16Value;
    [FieldOffset(0)]
    public Int32 Int32Value;
    [FieldOffset(0)]
    public UInt32 UInt32Value;
    /// <summary>
    /// IntegerCell and UnsignedCell repeat the 32-bit views above, so IntegerCell always equals
    /// Int32Value, and IntCell further down does too.
    /// </summary>
    [FieldOffset(0)]
    public Int32 IntegerCell;
    [FieldOffset(0)]
    public UInt32 UnsignedCell;
    [FieldOffset(0)]
    public Int64 Int64Value;
    [FieldOffset(0)]
    public UInt64 UInt64Value;
    [FieldOffset(0)]
    public Single SingleValue;
    /// <summary>
    /// Floating-point views share bits with the integers: storing DoubleValue = 1.0 makes
    /// UInt64Value read 0x3FF0000000000000, not 1.
    /// </summary>
    [FieldOffset(0)]
    public Double DoubleValue;
    [FieldOffset(0)]
    public Int16 ShortCell;
    [FieldOffset(0)]
    public Int32 IntCell;
    [FieldOffset(0)]
    public LongOrNumericPair CvPart;
    [FieldOffset(0)]
    public Double DoubleCell;
    [FieldOffset(0)]
    public UIntPair DmPart;
    /// <summary>
    /// Pointer views take 4 or 8 bytes depending on process bitness, so in a 64-bit process a
    /// stored address fully overwrites Int64Value.
    /// </summary>
    [FieldOffset(0)]
    public Guid* GuidPointer;
    [FieldOffset(0)]
    public TaggedBytePointerWithInt* BrPointer;
    [FieldOffset(0)]
    public char* CharPointer;
    /// <summary>
    /// Record views such as AzPart cover as many bytes as their own layout takes, which can make
    /// the whole union larger than 8 bytes.
    /// </summary>
    [FieldOffset(0)]
    public AzRecord AzPart;
    [FieldOffset(0)]
    public AiRecord AiPart;
    [FieldOffset(0)]
    public SByte* SBytePointer;
    [FieldOffset(0)]
    public char* CharPointerAlt;
    [FieldOffset(0)]
    public void* VoidPointer1;
    [FieldOffset(0)]
    public void* VoidPointer2;
    [FieldOffset(0)]
    public void* VoidPointer3;
    [FieldOffset(0)]
    public void* VoidPointer4;
    [FieldOffset(0)]
    public GuidHandleUnion* DaPointer;
    [FieldOffset(0)]
    public ExtendedHeaderRecord* ApPointer;
    [FieldOffset(0)]
    public DjRecord DjPart;
    [FieldOffset(0)]
    public TaggedBytePointer WPart;
    [FieldOffset(0)]
    public TaggedShortPointer AkPart;
    [FieldOffset(0)]
    public TaggedUShortPointer BcPart;
    [FieldOffset(0)]
    public TaggedIntPointer BbPart;
    [FieldOffset(0)]
    public TaggedUIntPointer CgPart;
    [FieldOffset(0)]
    public TaggedLongPointer VPart;
    [FieldOffset(0)]
    public TaggedULongPointer AlPart;
    [FieldOffset(0)]
    public TaggedFloatPointer DkPart;
    [FieldOffset(0)]
    public TaggedDoublePointer BpPart;
    [FieldOffset(0)]
    public CdRecord CdPart;
    [FieldOffset(0)]
    public TaggedIntBuffer DlPart;
    [FieldOffset(0)]
    public TaggedCvPointer BaPart;
    [FieldOffset(0)]
    public TaggedDoubleRef CePart;
    [FieldOffset(0)]
    public TaggedDmPointer CtPart;
    [FieldOffset(0)]
    public AjRecord AjPart;
    [FieldOffset(0)]
    public URecord UPart;
    [FieldOffset(0)]
    public BoRecord BoPart;
    [FieldOffset(0)]
    public CsRecord CsPart;
    [FieldOffset(0)]
    public TaggedSBytePointerPointer CfPart;
    [FieldOffset(0)]
    public TaggedCharPointerPointer BqPart;
    [FieldOffset(0)]
    public TaggedAaPointer CuPart;
    [FieldOffset(0)]
    public SByte* SBytePointerAlt;
    [FieldOffset(0)]
    public Byte* BytePointer;
    [FieldOffset(0)]
    public Int16* Int16Pointer;
    [FieldOffset(0)]
    public UInt16* UInt16Pointer;
    [FieldOffset(0)]
    public Int32* Int32Pointer;
    [FieldOffset(0)]
    public UInt32* UInt32Pointer;
    [FieldOffset(0)]
    public Int32* Int32PointerAlt;
    [FieldOffset(0)]
    public UInt32* UInt32PointerAlt;
    [FieldOffset(0)]
    public Single* SinglePointer;
    [FieldOffset(0)]
    public Double* DoublePointer;
    [FieldOffset(0)]
    public Int16* Int16PointerAlt;
    /// <summary>
    /// BwPointer targets a PayloadUnion, so one stored address can be read through that struct's
    /// word and double-word overlays.
    /// </summary>
    [FieldOffset(0)]
    public PayloadUnion* BwPointer;
    [FieldOffset(0)]
    public Int32* Int32PointerB;
    [FieldOffset(0)]
    public LongOrNumericPair* CvPointer;
    [FieldOffset(0)]
    public Double* DoublePointerAlt;
    /// <summary>
    /// Pointer-to-pointer views also take pointer size and read the same address bits as the single
    /// pointers.
    /// </summary>
    [FieldOffset(0)]
    public char** CharPointerPointer;
    [FieldOffset(0)]
    public void** VoidPointerPointer1;
    [FieldOffset(0)]
    public void** VoidPointerPointer2;
    [FieldOffset(0)]
    public ExtendedHeaderRecord** ApPointerPointer;
    [FieldOffset(0)]
    public ItemWrapper* AaPointer;
}
