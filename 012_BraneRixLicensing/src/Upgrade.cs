/*
 * Wraps an encrypted upgrade string and stores it as one text field in an upgrade record. The
 * string is either supplied directly or produced by encrypting an UpgradeInfo built from a
 * hardware value, an option id and an optional expiration date.
 */
using System;
using BraneRix.Cryptography;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing
{
  public class Upgrade : IDbSerializable
  {
    string content;

    public Upgrade()
    {
    }

    public Upgrade( SimpleAsymmetricKey key, string hardware, int optionId, DateTime? expirationDate = null )
    {
      // The key given here is passed on as the privateKey argument of UpgradeInfo.ToEncrypted.
      setContent( new UpgradeInfo( hardware, optionId, expirationDate ).ToEncrypted( key ) );
    }

    public Upgrade( string content )
    {
      setContent( content );
    }

    public string Content {
      get {
        return content;
      }
    }

    private void setContent( string value )
    {
      content = value;
    }

    #region IDBSerializable Members

    DbSchema IDbSerializable.GetSchema()
    {
      DbSchema s = new DbSchema( Schema.LicensingGroup, "upgrade" );

      s.AddField( Schema.Db.Content, FieldType.Text, true );

      return s;
    }

    void IDbSerializable.WriteTo( Record record )
    {
      record[Schema.Db.Content] = Content;
    }

    void IDbSerializable.ReadFrom( Record record )
    {
      // A null content field throws in ToString.
      setContent( record[Schema.Db.Content].ToString() );
    }

    #endregion
  }
}
