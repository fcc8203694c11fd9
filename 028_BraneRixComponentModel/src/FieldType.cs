/*
 * Storage types for fields. String, CurrentString and Integer are aliases that share the values of
 * Text and Long.
 */
using System;

namespace BraneRix.ComponentModel
{
    public enum FieldType
    {
        Bool,
        Byte,
        Long,
        Double,
        Ticks,
        Text,
        Blob,
        String = Text, CurrentString = Text, Integer = Long
    }
}
