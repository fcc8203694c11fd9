/*
 * Collects many-to-many groups of serializable items for storage. AddManyToMany wraps each
 * non-empty group in a Many, where every item starts with id -1. SetIdsOfExisting copies ids from
 * matching records, and UnsavedItems then lists the items still at -1. SqlForMatchingAnyOf builds
 * an OR-joined condition matching any item of a group.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvitor.ComponentModel
{
  public class DbRelations
  {
    private List<Many> _many;

    public DbRelations()
    {
      _many = new List<Many>();
    }

    public IEnumerable<Many> ManyItems => _many;

    public class ItemWithId
    {
      private long _id;
      private IDbSerializable _item;

      public ItemWithId(IDbSerializable item)
      {
        _item = item;
        // -1 marks an item not yet linked to a stored record; UnsavedItems relies on it.
        _id = -1;
      }

      public long Id { get => _id; set => _id = value; }
      public IDbSerializable Value => _item;
    }

    public class Many
    {
      private DbSchema _schema;
      private Type _type;
      private List<ItemWithId> _items;

      internal Many(List<IDbSerializable> items, Type type)
      {
        // An empty group throws here; AddManyToMany checks the count first, so it never reaches
        // this.
        if (items.Count == 0)
        {
          throw new ArgumentException("Many to many should not be constructed with arguments of length 0");
        }

        _type = type;
        _items = new List<ItemWithId>();
        foreach (var i in items)
        {
          _items.Add(new ItemWithId(i));
        }
      }

      public DbSchema Schema {
        get {
          // The schema is read from the first item once and cached, so all items in a group are
          // taken to share it.
          if (_schema == null && _items.Count > 0)
          {
            _schema = _items[0].Value.GetSchema();
          }
          return _schema;
        }
      }

      public long[] Ids {
        get {          
          var list = new List<long>();
          foreach (var idAndItem in _items)
          {
            list.Add(idAndItem.Id);
          }
          return list.ToArray();
        }
      }

      public IEnumerable<IDbSerializable> Items {
        get {
          foreach (var ii in _items) yield return ii.Value;
        }
      }

      public void SetIdsOfExisting(IEnumerable<Record> records)
      {
        var indices = new List<int>(_items.Count);
        for (var i = 0; i < _items.Count; i++)
        {
          indices.Add(i);
        }
        // Serializes each item once up front, so the nested loop compares records instead of
        // writing items again for every record.
        var recordedItems = ItemsToRecords(); 
        foreach (var r in records)
        {
          foreach (var i in indices)
          {
            if (recordedItems[i].CompareTo(r) == 0)
            {
              _items[i].Id = r.Long("id");
              // Each item takes at most one record's id. Removing its index during the foreach is
              // allowed only because break follows at once; otherwise the next step of that loop
              // would throw.
              indices.Remove(i);
              break;
            }
          }
        }
      }

      public IEnumerable<ItemWithId> UnsavedItems {
        get {
          foreach (var ii in _items)
          {
            if (ii.Id == -1)
            {
              yield return ii;
            }
          }
        }
      }

      private List<Record> ItemsToRecords()
      {
        var list = new List<Record>(_items.Count);
        foreach (var c in _items)
        {
          var record = new Record();
          c.Value.WriteTo(record);
          list.Add(record);
        }
        return list;
      }

      public string SqlForMatchingAnyOf {
        get {
          var sql = new StringBuilder();
          var s = Schema;
          // One record is reused for every item and refilled by WriteTo before its condition is
          // built. Example: two items give "(c1 OR c2)", and no items give an empty string.
          var record = new Record(s);
          foreach (var i in Items)
          {
            i.WriteTo(record);
            sql.Append(sql.Length == 0
                       ? s.CreateSqlMatchCondition(record)
                       : " OR " + s.CreateSqlMatchCondition(record));
          }
          return sql.Length != 0 ? $"({sql})" : string.Empty;
        }
      }

    }

    internal void AddManyToMany<T>(IEnumerable<T> items) where T : IDbSerializable
    {
      var asList = new List<IDbSerializable>();
      foreach(var i in items)
      {
        var n = (IDbSerializable)i;
        asList.Add(n);
      }
      if (asList.Count > 0)
      {
        _many.Add(new Many(asList, typeof(T)));
      }
    }
  }
}
