/*
 * Holds a Bluetooth device's name, serial and identifier, keeping the identifier as a hex string
 * and converting it to and from bytes through LorvitorUtilities. The device writes itself as a
 * small XML element. It can be rebuilt from such an element or from a "serial;id" string, and each
 * factory returns null when the input fails its checks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using BraneRix.DataEngine;


namespace BraneRix.Devices.AlsaVia.T3
{
  public sealed class BluetoothDevice
  {
    private static class Schema
    {
      internal const string BluetoothDevice = "BluetoothDevice";
      internal const string Name = "Name";
      internal const string ID = "ID";
      internal const string Serial = "Serial";
    }

    public BluetoothDevice()
    {
      _name = string.Empty;
      _serial = string.Empty;
      _id = string.Empty;
      CanBeSaved = true;
    }

    public BluetoothDevice( string name, string serial, byte[] id )
    {
      _name = name;
      _serial = serial;
      _id = LorvitorUtilities.GetHexString( id );
      CanBeSaved = true;
    }

    /// <summary>
    /// Unlike the other two constructors, this one does not set CanBeSaved, so it stays false;
    /// FromString builds devices through it.
    /// </summary>
    public BluetoothDevice( string name, string serial, string id )
    {
      _name = name;
      _id = id;
      _serial = serial;
    }

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    public string Serial
    {
      get { return _serial; }
      set { _serial = value; }
    }

    public string ID
    {
      get { return _id; }
      set { _id = value; }
    }

    public bool CanBeSaved { get; set; }

    /// <summary>
    /// Converted from the hex string on every read.
    /// </summary>
    public byte[] IdArray
    {
      get { return LorvitorUtilities.GetByteArray( _id ); }
    }

    public override string ToString()
    {
      return _serial + ", " + _name;
    }

    string _name;
    string _serial;
    string _id;

    public string ToXml()
    {
      var stringWriter = new StringWriter();

      var xw = new XmlTextWriter( stringWriter );
      xw.WriteStartElement( Schema.BluetoothDevice );

      xw.WriteElementString( Schema.Name, _name );
      xw.WriteElementString( Schema.ID, _id );
      xw.WriteElementString( Schema.Serial, _serial );

      xw.WriteEndElement();

      return stringWriter.ToString();
    }

    public static BluetoothDevice FromXml( XmlNode node )
    {
      if( node.Name == Schema.BluetoothDevice )
      {
        var nd = new BluetoothDevice();
        if( node[Schema.Name] != null )
          nd.Name = node[Schema.Name].InnerText;
        if( node[Schema.ID] != null )
          nd.ID = node[Schema.ID].InnerText;
        if( node[Schema.Serial] != null )
          nd.Serial = node[Schema.Serial].InnerText;
        // Missing child elements leave empty strings, and a device is returned only when its
        // serial has at least two characters; otherwise the method returns null.
        if( !string.IsNullOrEmpty( nd.Serial ) && nd.Serial.Length > 1 )
          return nd;
      }

      return null;
    }

    /// <summary>
    /// Converts a bluetooth device item string of the form "serial;id" into a BluetoothDevice.
    /// </summary>
    public static BluetoothDevice FromString( string item, string name )
    {
      string[]  s = item.Split( new[] { ';' } );
      // Requires exactly one ';', a serial of six or more characters and an id of exactly 12
      // characters, as in "ABCDEF;001122334455".
      if(s.Length == 2 && s[0].Length >= 6  && s[1].Length == 12)
      {
          return new BluetoothDevice( name,s[0],s[1]);
      }

      return null;
    }
  }
}
