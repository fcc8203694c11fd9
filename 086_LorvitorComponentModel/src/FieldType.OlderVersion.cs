namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Custom field types
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Declaration order sets the stored value, so append new types only at the end.
        /// </summary>
        Bool,
        Byte,
        Long,
        Double,
        Ticks,
        Text,
        Blob
    }
}
