namespace BraneRix.ComponentModel
{
    /// <summary>
    /// One field of a <see cref="DbSchema"/>: its type, whether it identifies the row, and whether
    /// an index is made for it.
    /// </summary>
    internal sealed class DbField
    {
        public DbField(FieldType type, bool isIdentifier, bool isIndexed)
        {
            Type = type;
            IsIdentifier = isIdentifier;
            IsIndexed = isIndexed;
        }

        public FieldType Type { get; }
        public bool IsIdentifier { get; }
        public bool IsIndexed { get; }
    }
}
