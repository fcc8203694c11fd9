namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Available data formats
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Declaration order sets the numeric values, so insert new formats only at the end.
        /// </summary>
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
        Double,
        /// <summary>
        /// Non-numeric payload, used for video samples.
        /// </summary>
        Struct, // Used mainly for video data
        Device, Descriptive,
        float32 = Float,
        Float32 = Float, DataFormatSingle = Float,
        I16Sample = Int16
    }
}
