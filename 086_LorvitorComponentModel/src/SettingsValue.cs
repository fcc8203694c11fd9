/*
 * A single settings entry, identified by category, name and key, with a FieldType tag and a raw
 * value, stored as one row of the "general"/"property" schema. The raw value is kept exactly as it
 * was given or read, and the Value getter converts it according to Type on every read. Writes
 * through Value are ignored when the entry is Locked or the new value is null. Equality and
 * hashing go by Id and the identifying strings, never by the value.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Lorvitor.ComponentModel
{
    [DebuggerStepThrough]
    public class SettingsValue : IDbSerializable
    {
      private static readonly int _prime1 = 17;
      private static readonly int _prime2 = 23;

      private object _value;

      public SettingsValue() { }

      public SettingsValue (string category, string name, string key, FieldType type, object value, bool locked, string userName)
      {
        Category = category;
        Name = name;
        Key = key;
        UserName = userName;
        Type = type;
        _value = value;
        Locked = locked;
      }

      public int Id { get; set; }

      public string Category { get; set; }

      public string Name { get; set; }

      public string Key { get; set; }
	
	    public FieldType Type { get; set; }

      public bool Locked { get; set; }

      public string UserName { get; set; }

      /// <summary>
      /// Conversion happens on each read, so a row read as text comes back typed. Ticks are
      /// returned as a long, not a DateTime. Any Type without a case here reads as null.
      /// </summary>
      public object Value
      {
        get
        {
          if ( _value == null )
            return _value;

          object value;

          switch ( Type )
          {
            case FieldType.Byte:
              value = Convert.ToByte( _value );
              break;

            case FieldType.Long:
              value = Convert.ToInt64( _value );
              break;

            case FieldType.Double:
              // Commas become dots before the invariant parse, so "3,5" reads as 3.5. Text that
              // still cannot be parsed reads as NaN instead of throwing.
              try
              {
                value = _value;
                if ( value is string ) value = ( (string)value ).Replace( ",", "." );
                value = Convert.ToDouble( value, CultureInfo.InvariantCulture );
              }
              catch
              {
                value = double.NaN;
              }

              break;

            case FieldType.Ticks:
              value = Convert.ToInt64( _value );
              break;

            case FieldType.Text:
              value = _value;
              break;

            case FieldType.Bool:
              value = Convert.ToBoolean( _value );
              break;

            default:
              value = null;
              break;
          }
          return value;
        }

        set
        {
          if ( Locked )
            return;

          var v = value;
          if ( v == null )
            return;

          // The comparison is against the converted Value. For a Double entry that holds "3,5",
          // setting 3.5 therefore leaves the raw value untouched.
          if ( !v.Equals( Value ) )
            _value = v;
        }
      }

      #region IDbSerializable Member

      DbSchema IDbSerializable.GetSchema()
      {
        var schema = new DbSchema("general", "property");
        // The type and value columns are text, so every value goes through its string form when it
        // is stored.
        schema.AddField("category", FieldType.Text, true);
        schema.AddField("name", FieldType.Text, true);
        schema.AddField("key", FieldType.Text, true);
        schema.AddField("type", FieldType.Text);
        schema.AddField("value", FieldType.Text);
        schema.AddField("locked", FieldType.Bool);
        schema.AddField("username", FieldType.Text);
        return schema;
      }

      void IDbSerializable.WriteTo( Record record )
      {
        record["category"] = Category;
        record["name"] = Name;
        record["key"] = Key;
        // Type is saved by its enum name and parsed back by name in ReadFrom. Renaming a FieldType
        // member makes existing rows unreadable.
        record["type"] = Type.ToString();
        // The converted value is written in invariant culture, so a double 3.5 is stored as "3.5"
        // whatever the current culture is.
        record["value"] = Convert.ToString( Value, CultureInfo.InvariantCulture );
        record["locked"] = Locked;
        record["username"] = UserName;
  
      }

      void IDbSerializable.ReadFrom( Record record )
      {
        Category = (string)record["category"];
        Name = (string)record["name"];
        Key = (string)record["key"];
        Type = (FieldType)Enum.Parse( typeof ( FieldType ), (string)record["type"] );
        // The record value is kept unconverted, and the Value getter does the typing later.
        var val = record["value"];

        _value = val;
        // The locked column must arrive as a long. Any nonzero value means locked.
        Locked = (long)record["locked"] != 0;
        UserName = (string)record["username"];
      }

      #endregion

      public SettingsValue Clone()
      {
        // Copies the raw value rather than the converted one, and keeps the Id, so the clone is
        // Equal to the source.
        return new SettingsValue( Category, Name, Key, Type, _value, Locked, UserName ) { Id = Id };
      }

      public override string ToString()
      {
        return string.Format("{0} - {1} - {2} = {3} ({4})", Category, Name, Key, Value, Type);
      }

      public bool ValueEquals(SettingsValue other)
      {
        if ( Type != other.Type )
          return false;

        // Both values are converted to the native type before comparing. For example, raw "3,5"
        // and 3.5 in two Double entries both become 3.5 and compare equal.
        var type = Type.ToNativeType();
        var thisValue = Convert.ChangeType( Value, type );
        var otherValue = Convert.ChangeType( other.Value, type );

        return thisValue.Equals( otherValue );
      }

      public override bool Equals( object obj )
      {
        var other = obj as SettingsValue;

        if (other == null)
          return false;

        // GetDeletedSettingsValues relies on this identity through Except. Two entries with the
        // same Id, category, name and key count as the same even when their values differ.
        return Id == other.Id && Category == other.Category && Key == other.Key && Name == other.Name;
      }

      public override int GetHashCode()
      {
        // Only Id is hashed, which stays consistent with Equals because equal entries share an Id.
        return _prime1 + _prime2 * Id.GetHashCode();
      }
    }
}
