/*
 * Maps a legacy marker class record to and from a database row through explicitly implemented
 * IDbSerializable members, which can be reached only through that interface.
 */
#region Using Directives

using System;
using System.Text;

using Lorvitor.ComponentModel;

#endregion

namespace BraneRix.DataEngine.EventTypes.Legacy
{
 public class MarkerClass
 {
  public MarkerClass()
  {
  }

  public class Info : IDbSerializable
  {
   public Info()
   {
   }

   public string ClassName
   {
    get;
    set;
   }


   public bool IsScoring
   {
    get;
    set;
   }

   public string Properties
   {
    get;
    set;
   }

   #region IDbSerializable Members

   DbSchema IDbSerializable.GetSchema()
   {
    var result = new DbSchema(StringTable.GetString(-1347873101), StringTable.GetString(-1347868317));

    // The first field is added with an extra true argument, and the same key is also the first
    // field in MarkerGroup.Info's schema.
    result.AddField(StringTable.GetString(-1347873869), FieldType.String, true);
    result.AddField(StringTable.GetString(-1347868330), FieldType.Long);
    result.AddField(StringTable.GetString(-1347868345), FieldType.String);

    return result;
   }

   void IDbSerializable.WriteTo(Record r)
   {
    r[StringTable.GetString(-1347873869)] = ClassName;
    r[StringTable.GetString(-1347868330)] = IsScoring ? 1L : 0L;
    r[StringTable.GetString(-1347868345)] = Properties;
   }

   void IDbSerializable.ReadFrom(Record r)
   {
    ClassName = r[StringTable.GetString(-1347873869)] as string;
    var scoring = r.Long(StringTable.GetString(-1347868330));
    // Any nonzero value reads as true, so a stored 2 becomes true and is written back as 1.
    // WriteTo only ever stores 1 or 0.
    IsScoring = scoring == 0 ? false : true;
    Properties = r[StringTable.GetString(-1347868345)] as string;
   }

   #endregion
  }
 }

}
