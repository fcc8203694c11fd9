using System;
using System.Collections.Generic;
using System.Text;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides simple relational capabilities between objects that
    /// implement <see cref="IDbSerializable"/>.
    /// </summary>
    public class DbRelations
    {
        /// <summary>
        /// Encapsulates an item with a id that will
        /// be specified during save process
        /// </summary>
        public class ItemWithId
        {
        long _id;
        IDbSerializable _value;



            /// <summary>
            /// Initializes a new instance of the <see cref="ItemWithId"/> class.
            /// </summary>
            /// <param name="item">The item to encapsulate</param>
            public ItemWithId(IDbSerializable item)
            {
                _value = item;
                // -1 marks an item not yet saved. UnsavedItems relies on this sentinel.
                _id = -1;
            }



            /// <summary>
            /// Gets or sets the relations database record id, that
            /// is, the id of the record that references this item.
            /// </summary>
            public long Id
            {
                get { return _id; }
                set { _id = value; }
            }


            /// <summary>
            /// Gets the value of this entry
            /// </summary>
            public IDbSerializable Value
            {
                get { return _value; }
            }
        }

        /// <summary>
        /// Contains a collection of <see cref="IDbSerializable"/>
        /// objects that has a common <see cref="GetSchema"/> object.
        /// </summary>
        public class Many
        {
        DbSchema _schema;
        /// <summary>
        /// Stored but not read by any code here.
        /// </summary>
        Type _type;
        List<ItemWithId> _items;



            internal Many(List<IDbSerializable> items, Type type)
            {
                // A group can never be empty. This lets Schema take its schema from the first
                // item.
                if (items.Count == 0)
                    throw new ArgumentException(DbEntity.Strings.EmptyRelations);

                _type = type;
                _items = new List<ItemWithId>();
                foreach (IDbSerializable it in items)
                    _items.Add(new ItemWithId(it));
            }



            /// <summary>
            /// Gets the schema of the database that will be created
            /// or amended to hold the objects in this item
            /// </summary>
            public DbSchema Schema
            {
                get
                {
                    if (_schema == null && _items.Count > 0)
                    {
                        // Assumes every item shares the first item's schema, and the schema is
                        // cached after first use.
                        _schema = _items[0].Value.GetSchema();
                    }

                    return _schema;
                }
            }


            /// <summary>
            /// Gets the ids of the items in this relations group
            /// </summary>
            public long[] Ids
            {
                get
                {
                    var ids = new List<long>();

                    foreach (var item in _items)
                        ids.Add(item.Id);

                    return ids.ToArray();
                }
            }


            /// <summary>
            /// Gets an enumerator of all the items in this relations group
            /// </summary>
            public IEnumerable<IDbSerializable> Items
            {
                get
                {
                    foreach (var item in _items)
                        yield return item.Value;
                }
            }



            /// <summary>
            /// Sets the ids of already existing relations records
            /// in this relations group
            /// </summary>
            public void SetIdsOfExisting(IEnumerable<Record> records)
            {
                // Each item index can be matched only once, so duplicate records take distinct
                // items in order.
                List<int> indexes = new List<int>(_items.Count);
                for (int i = 0; i < _items.Count; i++)
                    indexes.Add(i);

                // Records are rebuilt from the values each call so they can be compared with
                // stored ones by CompareTo.
                List<Record> itemRecords = CreateRecords();

                foreach (var record in records)
                {
                    foreach (int i in indexes)
                    {
                        if (itemRecords[i].CompareTo(record) == 0)
                        {
                            _items[i].Id = record.Long(DbEntity.RelationsIdColumnName);
                            // Removing inside the foreach is allowed only because the break leaves
                            // the loop at once; without the break the list would throw on the
                            // change.
                            indexes.Remove(i);
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Gets all items in the list that has previously not
            /// been saved to the database
            /// </summary>
            public IEnumerable<ItemWithId> UnsavedItems
            {
                get
                {
                    foreach (var item in _items)
                        if (item.Id == -1L)
                            yield return item;
                }
            }



            List<Record> CreateRecords()
            {
                List<Record> records = new List<Record>(_items.Count);

                foreach (var item in _items)
                {
                    Record record = new Record();
                    item.Value.WriteTo(record);
                    records.Add(record);
                }

                return records;
            }

            /// <summary>
            /// Gets an SQL snippet intended as part of a WHERE clause
            /// that will match any of the items in this relations group
            /// </summary>
            public string SqlForMatchingAnyOf
            {
                get
                {
                    StringBuilder sql = new StringBuilder();

                    DbSchema schema = this.Schema;
                    // One record is reused for every item, so each WriteTo must overwrite all the
                    // columns the match condition reads.
                    Record record = new Record(schema);
                    
                    foreach (var item in this.Items)
                    {
                        // Each item's condition is joined with OR. For two items the result is "
                        // AND (c1 OR (c2))", and the leading AND means it must follow an existing
                        // WHERE condition.
                        item.WriteTo(record);

                        if (sql.Length == 0)
                            sql.Append(schema.CreateSqlMatchCondition(record));
                        else
                            sql.Append(string.Format(" OR ({0})", schema.CreateSqlMatchCondition(record)));
                    }

                    // Not reached in practice, because a group always has at least one item.
                    if (sql.Length == 0) return string.Empty;

                    return string.Format(" AND ({0})", sql.ToString());
                }
            }
        }



    List<Many> _one;



        /// <summary>
        /// Creates a new <see cref="DbRelations"/> instance
        /// </summary>
        public DbRelations()
        {
            _one = new List<Many>();
        }



        /// <summary>
        /// Gets an enrumeration of all the groups of objects for
        /// which relations are set
        /// </summary>
        public IEnumerable<Many> ManyItems
        {
            get { return _one; }
        }

        
        
        /// <summary>
        /// Creates a relationship between a set of objects that implement
        /// the <see cref="IDbSerializable"/> interface.
        /// </summary>
        /// <typeparam name="T">The type of objects to create relations for</typeparam>
        /// <param name="items">The items that are related</param>
        /// <remarks>
        /// The <paramref name="items"/> must not be empty or they will not be
        /// added as selection options to the current query.
        /// </remarks>
        internal void One<T>(IEnumerable<T> items) where T : IDbSerializable
        {
            List<IDbSerializable> objects = new List<IDbSerializable>();
            foreach (T i in items)
            {
                // The cast just boxes T to the interface, and a value type is copied into the box.
                IDbSerializable io = (IDbSerializable)i;
                objects.Add(io);
            }

            // Empty inputs are dropped quietly, since Many would throw on them.
            if (objects.Count > 0)
                _one.Add(new Many(objects, typeof(T)));
        }
    }
}
