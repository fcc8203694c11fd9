/*
 * Maps a legacy marker group record to and from a database row via IDbSerializable. The record
 * holds a name, a label, a description and the group's marker types as one string.
 */
#region Using Directives

using System;
using System.Text;

using Lorvitor.ComponentModel;

#endregion

namespace BraneRix.DataEngine.EventTypes.Legacy
{
 public class MarkerGroup
 {
  public MarkerGroup()
  {
  }

  public class Info : IDbSerializable
  {
   public Info()
   {
   }

   public string Name
   {
    get;
    set;
   }

   public string Label
   {
    get;
    set;
   }

   public string Description
   {
    get;
    set;
   }

   public string MarkerTypes
   {
    get;
    set;
   }


   #region IDbSerializable Members

   DbSchema IDbSerializable.GetSchema()
   {
    // The first DbSchema argument matches MarkerClass.Info's while the second differs, and the
    // first field again takes the extra true flag.
    var result = new DbSchema(StringTable.GetString(-1347873101), StringTable.GetString(-1347868360));

    result.AddField(StringTable.GetString(-1347873869), FieldType.String, true);
    result.AddField(StringTable.GetString(-1347872905), FieldType.String);
    result.AddField(StringTable.GetString(-1347866516), FieldType.String);
    result.AddField(StringTable.GetString(-1347868373), FieldType.String);

    return result;
   }

   void IDbSerializable.WriteTo(Record r)
   {
    r[StringTable.GetString(-1347873869)] = Name;
    r[StringTable.GetString(-1347872905)] = Label;
    r[StringTable.GetString(-1347866516)] = Description;
    r[StringTable.GetString(-1347868373)] = MarkerTypes;
   }

   void IDbSerializable.ReadFrom(Record r)
   {
    // Each value is read with as, so a non-string value, including null, leaves the property null
    // instead of throwing a cast exception.
    Name = r[StringTable.GetString(-1347873869)] as string;
    Label = r[StringTable.GetString(-1347872905)] as string;
    Description = r[StringTable.GetString(-1347866516)] as string;
    MarkerTypes = r[StringTable.GetString(-1347868373)] as string;
   }

   #endregion
  }
 }
}
