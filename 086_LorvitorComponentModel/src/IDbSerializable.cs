namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Defines the interface for serializable objects to store information in
    /// a sqlite database.
    /// </summary>
    public interface IDbSerializable
    {
        /// <summary>
        /// Returns the database schema of the object
        /// </summary>
        DbSchema GetSchema();

        /// <summary>
        /// Writes the object to a row of a database.
        /// </summary>
        void WriteTo(Record record);

        /// <summary>
        /// Reads the object from a row of a database.
        /// </summary>
        void ReadFrom(Record record);
    }
}
