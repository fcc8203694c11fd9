using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Data allows storing of a dynamic list of IDbSerializables (objects that persist to a key-value database).
    /// Objects can be fetched either by key (IFilteredCollection.GetAt()), or by some predefined column values (IFilteredCollection.GetByValues()).
    /// </summary>
    public interface IData : IDisposable
    {
        /// <summary>
        /// Returns a second data store beside this one, for content that is not meant to persist
        /// with the main store.
        /// </summary>
        IData Temporary { get; }

        /// <summary>
        /// CloseAll closes every open connection, while Close closes only this store.
        /// </summary>
        void CloseAll();

        void Close();

        bool TableExists(string tableName);

        bool ColumnExists(string tableName, string columnName);

        bool ContainsTable<T>() where T : IDbSerializable;

        bool Contains<T>(T item) where T : IDbSerializable;

        Records Search<T>(string searchText) where T : IDbSerializable;

        /// <summary>
        /// The condition takes parameter values separately from the text, so callers should pass
        /// values through the params array rather than splice them into the condition.
        /// </summary>
        Records Filtered<T>(string condition, params object[] values) where T : IDbSerializable;

        /// <summary>
        /// The query text is run as given, so the caller builds the whole statement.
        /// </summary>
        T[] RunQueryFiltered<T>(string query) where T : IDbSerializable;

        void RunNonQuery(string query);

        void Delete<T>(T item) where T : IDbSerializable;

        void DeleteAll<T>() where T : IDbSerializable;

        void Delete<T>(string condition, params object[] values) where T : IDbSerializable;

        long Count<T>() where T : IDbSerializable;

        long CountFiltered<T>(string filter) where T : IDbSerializable;

        long CountQuery<T>(string query) where T : IDbSerializable;

        /// <summary>
        /// Returns all items in table
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        Records All<T>() where T : IDbSerializable;

        /// <summary>
        /// Returns the stored records of type T that are not among the given items.
        /// </summary>
        Records NonMatching<T>(IEnumerable<T> items) where T : IDbSerializable;

        /// <summary>
        /// Returns all child objects of parentId
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parentId">
        /// A <see cref="System.Int64"/>
        /// </param>
        /// <returns></returns>
        Records Children<T>(long parentId) where T : IDbSerializable;

        /// <summary>
        /// Stores an items that has it's id set to -1 or an existing item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <param name="adder"></param>
        /// <returns></returns>
        long Write<T>(T item, AddRowInfoDelegate adder) where T : IDbSerializable;

        /// <summary>
        /// Stores an items that has it's id set to -1 or an existing item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        long Write<T>(T item) where T : IDbSerializable;

        /// <summary>
        /// Stores items that has their id set to -1 or existing items with their own ids
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="content"></param>
        List<Record> Write<T>(IEnumerable<T> content, AddRowInfoDelegate adder) where T : IDbSerializable;

        /// <summary>
        /// Stores items that has their id set to -1 or existing items with their own ids
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="content"></param>
        List<Record> Write<T>(IEnumerable<T> content) where T : IDbSerializable;

        /// <summary>
        /// Tags the beginning of a database transaction and lock the database until commit or cancel
        /// 
        /// This is preferable over using BeginTransaction/CommitTransaction in single threaded code
        /// To ensure that the database always can commit/cancel, avoid throwing exceptions inside a transaction
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Commits a running transaction and release the database lock
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Cancels a running transaction and release the database lock
        /// </summary>
        void CancelTransaction();
    }
}
