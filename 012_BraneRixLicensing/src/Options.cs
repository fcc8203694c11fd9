/*
 * Holds licensing options keyed by an integer id, each pairing a set of allowed plugins with a set
 * of keys. Option writes and reads itself both as an XML element and as a database record whose
 * plugin and key entries are child records. Options keeps a list of them and creates a missing one
 * when it is looked up by id. Options sorts a copy before writing XML so the stored order is kept,
 * while its CompareTo compares in stored order.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;
using System.Collections.Generic;

namespace BraneRix.Licensing
{
  public class Option : IDbSerializable, IComparable<Option>
  {
    int id;
    AllowedPlugins plugins;
    Keys keys;

    public Option()
    {
      Initialize( 0 );
    }

    public Option( int id )
    {
      Initialize( id );
    }

    /// <summary>
    /// Every constructor routes here, so Plugins and Keys are never null; plugins start from
    /// AllowedPlugins(false).
    /// </summary>
    private void Initialize( int id )
    {
      setId( id );
      setPlugins( new AllowedPlugins( false ) );
      setKeys( new Keys() );
    }

    /// <summary>
    /// Id
    /// </summary>
    public int Id {
      get {
        return id;
      }
    }
    private void setId( int value )
    {
      id = value;
    }
    /// <summary>
    /// Allowed Plugins
    /// </summary>
    public AllowedPlugins Plugins {
      get {
        return plugins;
      }
    }
    private void setPlugins( AllowedPlugins value )
    {
      plugins = value;
    }

    /// <summary>
    /// Keys
    /// </summary>
    public Keys Keys {
      get {
        return keys;
      }
    }
    private void setKeys( Keys value )
    {
      keys = value;
    }

    /// <summary>
    /// Orders by Id, then Plugins, then Keys, returning the first nonzero result; other must not be
    /// null.
    /// </summary>
    public int CompareTo( Option other )
    {
      int compare = Id.CompareTo( other.Id );

      if ( compare != 0 )
        return compare;

      compare = Plugins.CompareTo( other.Plugins );

      if ( compare != 0 )
        return compare;

      compare = Keys.CompareTo( other.Keys );

      return compare;
    }

    internal void WriteXml( XmlDocument xmlDoc, XmlElement parentElement )
    {
      XmlElement element = xmlDoc.CreateElement( Schema.Xml.Option );
      parentElement.AppendChild( element );

      XmlAttribute attributeId = xmlDoc.CreateAttribute( Schema.Xml.ID );
      attributeId.Value = Id.ToString();
      element.Attributes.Append( attributeId );

      Plugins.WriteXml( xmlDoc, element );
      Keys.WriteXml( xmlDoc, element );
    }

    /// <summary>
    /// The node must carry an id attribute, since a missing one makes the indexer return null and
    /// the Value access throw. Plugins and Keys are replaced with new instances before reading, so
    /// earlier contents are discarded.
    /// </summary>
    internal void ReadXml( XmlNode node )
    {
      setId( Convert.ToInt32( node.Attributes[Schema.Xml.ID].Value ) );

      setPlugins( new AllowedPlugins( false ) );
      Plugins.ReadXml( node );

      setKeys( new Keys() );
      Keys.ReadXml( node );
    }

    /// <summary>
    /// Wraps each plugin that Plugins enumerates in an AllowedPluginRecord so it can be written as
    /// a child record.
    /// </summary>
    private IEnumerable<AllowedPluginRecord> GetPluginRecords()
    {
      return Plugins.Select( p => new AllowedPluginRecord( p ) ).ToList();
    }

    #region IDBSerializable Members

    /// <summary>
    /// Describes a Long identifier field plus two child collections, plugin records and keys, under
    /// the licensing group.
    /// </summary>
    DbSchema IDbSerializable.GetSchema()
    {
      DbSchema s = new DbSchema( Schema.LicensingGroup, Schema.Xml.Option );

      s.AddField( Schema.Db.Identifier, FieldType.Long );

      s.HasMany<AllowedPluginRecord>();
      s.HasMany<Key>();

      return s;
    }

    void IDbSerializable.WriteTo( Record record )
    {
      record[Schema.Db.Identifier] = Id;

      record.WriteMany<AllowedPluginRecord>( GetPluginRecords() );
      record.WriteMany<Key>( this.Keys );
    }

    void IDbSerializable.ReadFrom( Record record )
    {
      // The Long identifier is narrowed with Convert.ToInt32, which throws when the value is
      // outside the int range.
      setId( Convert.ToInt32( record[Schema.Db.Identifier] ) );

      IEnumerable<AllowedPluginRecord> pluginRecords = record.ChildRecordsAsObjects<AllowedPluginRecord>();

      // Starts again from AllowedPlugins(false) and enables each plugin found in the child
      // records.
      setPlugins( new AllowedPlugins( false ) );
      foreach ( AllowedPluginRecord pluginRecord in pluginRecords )
      {
        Plugins.Enable( pluginRecord.GetPlugin() );
      }

      setKeys( new Keys( record.ChildRecordsAsObjects<Key>() ) );
    }

    #endregion
  }

  public class Options : IEnumerable<Option>, IComparable<Options>
  {
    List<Option> options;

    public Options()
    {
      options = new List<Option>();
    }

    /// <summary>
    /// Copies the list but not the Option objects, so both collections share the same Option
    /// instances.
    /// </summary>
    public Options( Options src )
    {
      options = new List<Option>( src.options );
    }

    public Options( IEnumerable<Option> options )
    {
      this.options = new List<Option>( options );
    }

    /// <summary>
    /// When no option has this id, a new Option with that id is appended, so reading an unknown id
    /// grows the collection.
    /// </summary>
    public Option this[int id] {
      get {
        Option option = options.Find( x => x.Id == id );
        if ( option == null )
        {
          option = new Option( id );
          options.Add( option );
        }
        return option;
      }
    }

    public void Add( Option option )
    {
      options.Add( option );
    }

    public int Count {
      get {
        return options.Count;
      }
    }

    internal void WriteXml( XmlDocument xmlDoc, XmlElement parentElement )
    {
      // With an empty list nothing is written, not even the options element.
      if ( options.Count > 0 )
      {
        // copy options to preserve order before sorting
        List<Option> sorted = new List<Option>( options );
        // sort options for better human reading
        sorted.Sort( ( a, b ) => a.CompareTo( b ) );

        // declare options
        XmlElement elementOptions = xmlDoc.CreateElement( Schema.Xml.Options );
        parentElement.AppendChild( elementOptions );

        // output each option
        foreach ( Option option in sorted )
        {
          option.WriteXml( xmlDoc, elementOptions );
        }
      }
    }

    internal void ReadXml( XmlNode node )
    {
      // fetch all options
      XmlNodeList nodes = node.SelectNodes( string.Format( "//{0}/{1}", Schema.Xml.Options, Schema.Xml.Option ) );

      if ( nodes != null )
      {
        foreach ( XmlNode optionNode in nodes )
        {
          Option option = new Option();
          option.ReadXml( optionNode );
          options.Add( option );
        }
      }
    }

    #region IEnumerable Members

    public IEnumerator<Option> GetEnumerator()
    {
      return options.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return options.GetEnumerator();
    }

    #endregion

    public int CompareTo( Options other )
    {
      // A list with fewer options sorts first. With equal counts, options are compared pairwise in
      // stored order until one pair differs, so two three-item lists whose second options differ
      // by id return that id comparison.
      int compare = options.Count.CompareTo( other.options.Count );
      if ( compare == 0 )
      {
        for ( int i = 0; i < options.Count; i++ )
        {
          compare = options[i].CompareTo( other.options[i] );
          if ( compare != 0 )
            break;
        }
      }
      return compare;
    }
  }
}
