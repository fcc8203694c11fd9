/*
 * Holds signature bytes plus a master flag, built either from raw bytes or from the text of an XML
 * node. Text is parsed as Base16 unless it contains a dot; in that case it is the older list of
 * decimal byte values separated by dots. Both forms can be written back out. A null byte array
 * marks an empty signature, and comparison puts empty first, then orders by length, bytes and
 * master flag.
 */
using System;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using BraneRix.Cryptography;

namespace BraneRix.Licensing
{
  /// <summary>
  /// Signature
  /// </summary>
  public class Signature : IComparable<Signature>
  {
    bool masterSignature;
    byte[] signature;

    /// <summary>
    /// A node carries no master indicator, so IsMaster stays false; a null node gives an empty
    /// signature.
    /// </summary>
    public Signature( XmlNode signatureNode )
    {
      if ( signatureNode == null )
      {
        Initialize( null, false );
      }
      else
      {
        signature = FromString( signatureNode.InnerText );
      }
    }

    public Signature( byte[] content, bool master )
    {
      Initialize( content, master );
    }

    public static Signature Empty {
      get {
        return new Signature( null, false );
      }
    }

    private void Initialize( byte[] value, bool master )
    {
      masterSignature = master;
      signature = value;
    }

    public bool IsEmpty {
      get {
        return signature == null;
      }
    }

    public bool IsMaster {
      get {
        return masterSignature;
      }
    }

    public override string ToString()
    {
      return Base16.ToString( signature );
    }

    /// <summary>
    /// Writes each byte in decimal with dots between them, so bytes 1, 20 and 255 give 1.20.255.
    /// </summary>
    public string ToOldStyleString()
    {
      StringBuilder s = new StringBuilder();

      for ( int i = 0; i < signature.Length; i++ )
      {
        if ( i == 0 )
        {
          s.Append( signature[i] );
        }
        else
        {
          s.Append( string.Format( ".{0}", signature[i] ) );
        }
      }

      return s.ToString();
    }

    #region Static Members

    /// <summary>
    /// A single dot anywhere selects the old format; for example, 1.20.255 yields three bytes.
    /// </summary>
    public static byte[] FromString( string content )
    {
      // it is a sequence of int values if it contains '.' separator
      bool isOldFormat = Regex.IsMatch( content, "[.]" );

      if ( isOldFormat )
      {
        return FromOldStyleString( content );
      }

      return Base16.FromString( content );
    }

    private static byte[] FromOldStyleString( string content )
    {
      string[] parts = content.Split( '.' );
      byte[] bytes = new byte[parts.Length];

      for ( int i = 0; i < parts.Length; i++ )
      {
        // Convert.ToByte throws on values outside 0 to 255 and on empty parts, such as those left
        // by two adjacent dots.
        bytes[i] = Convert.ToByte( parts[i] );
      }

      return bytes;
    }
    #endregion Static Members

    #region IComparable<Signature> Members

    public int CompareTo( Signature other )
    {
      if ( signature == null && other.signature == null )
        return 0;

      if ( signature == null && other.signature != null )
        return -1;

      if ( signature != null && other.signature == null )
        return 1;

      // Shorter arrays sort first. Equal lengths are compared byte by byte, and the master flag
      // only breaks a full tie, with false before true.
      int compare = signature.Length.CompareTo( other.signature.Length );

      if ( compare == 0 )
      {
        for ( int i = 0; i < signature.Length; i++ )
        {
          compare = signature[i].CompareTo( other.signature[i] );
          if ( compare != 0 )
            break;
        }
      }

      if ( compare == 0 )
      {
        compare = masterSignature.CompareTo( other.masterSignature );
      }

      return compare;
    }

    #endregion
  }
}
