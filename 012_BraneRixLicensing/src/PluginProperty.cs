/*
 * Stores a named string property of a plugin, sorted by name then value, and persisted as a record
 * with name and value text fields. Two delegate types are declared outside the namespace; one
 * builds an AssemblyProperty from a name and value, the other a PluginProperty.
 */
using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

internal delegate BraneRix.Licensing.AssemblyProperty MakeAssemblyProperty( string name, string value );

internal delegate BraneRix.Licensing.PluginProperty IPluginInvoker( string name, string value );

namespace BraneRix.Licensing
{
  public class PluginProperty : IDbSerializable, IComparable<PluginProperty>
  {
    string name;
    string value;

    /// <summary>
    /// Leaves Name and Value null until ReadFrom fills them.
    /// </summary>
    public PluginProperty()
    {
    }

    public PluginProperty( string name, string value )
    {
      setName( name );
      setValue( value );
    }

    /// <summary>
    /// Name
    /// </summary>
    public string Name {
      get {
        return name;
      }
    }
    private void setName( string value )
    {
      name = value;
    }

    /// <summary>
    /// Value
    /// </summary>
    public string Value {
      get {
        return value;
      }
    }
    private void setValue( string value )
    {
      this.value = value;
    }

    #region IComparable<PluginProperty> Members

    /// <summary>
    /// Orders by Name, then by Value, using string CompareTo; a null Name or Value on this instance
    /// throws.
    /// </summary>
    public int CompareTo( PluginProperty other )
    {
      int compare = Name.CompareTo( other.Name );
      if ( compare != 0 )
        return compare;

      compare = Value.CompareTo( other.Value );

      return compare;
    }

    #endregion

    #region IDBSerializable Members

    public DbSchema GetSchema()
    {
      DbSchema s = new DbSchema( Schema.LicensingGroup, Schema.Xml.Property );

      s.AddField( Schema.Db.Name, FieldType.Text );
      s.AddField( Schema.Db.Value, FieldType.Text );

      return s;
    }

    public void WriteTo( Record record )
    {
      record[Schema.Db.Name] = Name;
      record[Schema.Db.Value] = Value;
    }

    /// <summary>
    /// Each field value goes through ToString, so a null field throws.
    /// </summary>
    public void ReadFrom( Record record )
    {
      setName( record[Schema.Db.Name].ToString() );
      setValue( record[Schema.Db.Value].ToString() );
    }

    #endregion
  }
}
