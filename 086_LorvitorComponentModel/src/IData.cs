using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for storing dbSerializable objects
    /// </summary>
    public interface IData : IDisposable
    {
        /// <summary>
        /// Gets whether a table exists
        /// </summary>
        /// <typeparam name="T">Object type analogous table name</typeparam>
        /// <returns></returns>
        bool TableExists<T>()  where T: IDbSerializable;


        /// <summary>
        /// Gets whether a table exists
        /// </summary>
        /// <param name="tableName">string analogous to the table name</param>
        bool TableExists(string tableName);

        /// <summary>
        /// Gets whether a table contains a certain column
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="columnName">Name of the wanted column</param>
        bool ColumnExists(string tableName, string columnName);
        
        /// <summary>
        /// Get a handle to a temporary data store
        /// </summary>
        /// <returns></returns>
        IData Temporary { get; }

        /// <summary>
        /// Gets whether a table stores instances a certain type of IDbSerializable
        /// </summary>
        bool ContainsTable<T>() where T : IDbSerializable;

        /// <summary>
        /// Gets whether a certain object exists in storage.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <returns>True if it exists in the storage.</returns>
        bool Contains<T>(T item) where T : IDbSerializable;
        
        /// <summary>
        /// Loads a dbSerializeable query based on a search term
        /// </summary>
        Records Search<T>(string searchText) where T : IDbSerializable;
        /// <summary>
        /// Loads a filtered records of a type.
        /// Filtering starts from 0.
        /// </summary>
        Records Filtered<T>(string condition, params object[] values) where T : IDbSerializable;

        /// <summary>
        /// Runs a full query text and maps each returned row to a new T; values fill the query's
        /// parameter placeholders in order.
        /// </summary>
        T[] RunQueryFiltered<T>(string query, params object[] values) where T : IDbSerializable;
        /// <summary>
        /// Runs a statement that returns no rows; values fill the statement's parameter
        /// placeholders in order.
        /// </summary>
        void RunNonQuery(string query, params object[] values);
        
        /// <summary>
        /// Removes an object from the storage.
        /// </summary>
        /// <typeparam name="T">Type of the item.</typeparam>
        /// <param name="item">Item instance to remove.</param>
        void Delete<T>(T item) where T : IDbSerializable;

        /// <summary>
        /// Removes every stored item of type T, leaving the table itself in place.
        /// </summary>
        void DeleteAll<T>() where T : IDbSerializable;
        /// <summary>
        /// Deletes items that match specific condition
        /// </summary>
        void Delete<T>(string condition, params object[] values) where T : IDbSerializable;

        /// <summary>
        /// Gets the number of items of specific type in the storage.
        /// </summary>
        long Count<T>() where T : IDbSerializable;

        /// <summary>
        /// Counts items of type T that match the condition; values fill the condition's
        /// placeholders in order.
        /// </summary>
        long CountFiltered<T>(string condition, params object[] values) where T : IDbSerializable;
        /// <summary>
        /// Counts items of type T using a complete query text instead of a condition.
        /// </summary>
        long CountQuery<T>(string query) where T : IDbSerializable;

        /// <summary>
        /// Loads all recordings of a certain type.
        /// Filtering starts from 0.
        /// </summary>
        /// <typeparam name="T">Type of the recordings to query.</typeparam>
        /// <returns>Records matching the criteria</returns>
        Records All<T>() where T : IDbSerializable;

        /// <summary>
        /// Gets whether the storage has any item of specific type
        /// </summary>
        /// <typeparam name="T">Type of the item.</typeparam>
        /// <returns></returns>
        bool Any<T>() where T : IDbSerializable;

        /// <summary>
        /// Loads all items of a certain type in the storage that are differencing between 
        /// the given items and current storage T content.
        /// </summary>
        Records NonMatching<T>(IEnumerable<T> items) where T : IDbSerializable;

        /// <summary>
        /// Loads the records of type T whose parent identifier equals parentId.
        /// </summary>
        Records Children<T>(long parentId) where T : IDbSerializable;

        /// <summary>
        /// Adds given item to the storage.
        /// </summary>
        /// <typeparam name="T">Type of the item.</typeparam>
        /// <param name="item">Type of the items</param>
        /// <param name="adder">Callback to call for each created instance when it's added to the storage.</param>
        /// <returns>The identifier of the written row.</returns>
        long Write<T>(T item, AddRowInfoDelegate adder) where T : IDbSerializable;

        /// <summary>
        /// Adds given item to the storage.
        /// </summary>
        /// <typeparam name="T">Type of the item.</typeparam>
        /// <param name="item">Type of the items</param>
        long Write<T>(T item) where T : IDbSerializable;

        /// <summary>
        /// Adds given items to the storage.
        /// </summary>
        /// <typeparam name="T">Type of the items.</typeparam>
        /// <param name="content">Items to add.</param>
        /// <param name="adder">Callback to call for each created instance when it's added to the storage.</param>
        /// <returns>The list of added Records.</returns>
        List<Record> Write<T>(IEnumerable<T> content, AddRowInfoDelegate adder) where T : IDbSerializable;

        /// <summary>
        /// Adds given items to the storage.
        /// </summary>
        /// <typeparam name="T">Type of the items.</typeparam>
        /// <param name="content">Items to add.</param>
        /// <returns>The list of added Records.</returns>
        List<Record> Write<T>(IEnumerable<T> content) where T : IDbSerializable;

        /// <summary>
        /// Runs the action inside one transaction, so its writes are kept or dropped together.
        /// </summary>
        void ExecuteInTransaction(Action action);
        /// <summary>
        /// Begin, Commit and Cancel must be paired by the caller; each begun transaction ends with
        /// exactly one commit or cancel.
        /// </summary>
        void BeginTransaction();
        void CommitTransaction();
        void CancelTransaction();
        /// <summary>
        /// Copies the current database to the destination path.
        /// </summary>
        void BackupDatabase(string destination);
    }

    /// <summary>
    /// Interface for data decrypter configuration.
    /// </summary>
    public interface IDataDecrypter
    {
        /// <summary>
        /// Decryption method number, matching the method passed to the plugin factory.
        /// </summary>
        int Method { get; }
        /// <summary>
        /// Key bytes used by the decrypter.
        /// </summary>
        byte[] Key { get; }

        /// <summary>
        /// If a vendor specific identifier is needed for decryption (like the session guid), it is provided here. 
        /// This allows decrypters to dynamically load keys or similar actions as needed. When database is created
        /// the implementation class should take one-time content from this and store it. For example, if key is
        /// loaded from the network resource, the SqliteSignalWriter will store the data that identifies the key and other
        /// possibly needed additional restore id in the "Pragma" column.
        /// </summary>
        string VendorId { get; }

        /// <summary>
        /// Decrypts given data in place
        /// </summary>
        /// <param name="data">Data to decrypt</param>
        void DecryptData(byte[] data);

        /// <summary>
        /// Resets the decrypter state corresponding from the last usage.
        /// E.g. decrypter based on a block cipher should reset the IV to it's initial value.
        /// </summary>
        void Reset();
    }

    /// <summary>
    /// Interface for plugins that implement data decrypting factory.
    /// </summary>
    public interface IDataDecrypterPlugin : IPlugin
    {
        /// <summary>
        /// Creates a decrypter for the vendor identifier and method number stored with the data.
        /// </summary>
        IDataDecrypter CreateDataDecrypter(string vendorID, int method);
    }
}
