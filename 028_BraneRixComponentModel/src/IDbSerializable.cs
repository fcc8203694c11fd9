namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Objects that implement the IDbSerializable interface knows how to add/update themselves in a Record.
    /// </summary>
    public interface IDbSerializable
    {
        DbSchema GetSchema();

        /// <summary>
        /// WriteTo and ReadFrom must use the same column names so that an object read back matches
        /// what was written.
        /// </summary>
        void WriteTo(Record record);
        void ReadFrom(Record record);
    }
}
