/*
 * Sample encodings, from µ-law bytes through signed and unsigned integers of 8 to 64 bits, to
 * float and double.
 */
using System;

namespace BraneRix.ComponentModel
{
    public enum DataFormat
    {
        ByteMuLaw,
        Byte,
        UByte,
        Int16,
        UInt16,
        Int24,
        UInt24,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Float,
        Double
    }
}
