/*
 * Packs a hardware string, an option id and an optional expiration date into an encrypted upgrade
 * string, and unpacks it again. ToEncrypted joins the parts with dashes, hex-encodes the option
 * and date, and encrypts with SimpleAsymmetric; when a date is present it appends a type suffix.
 * FromEncrypted splits off that suffix, decrypts, and slices fixed-length hex fields from the end.
 * IsValid checks the hardware against this PC's MAC addresses and the date against the current
 * time.
 */
using System;
using BraneRix.Cryptography;
using System.Globalization;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
  public class UpgradeInfo
  {
    /// <summary>
    /// Fixed hex widths that FromEncrypted cuts from the end of the decrypted text.
    /// </summary>
    public const int DateAsHexStringLength = 5;
    public const int OptionAsHexStringLength = 4;

    public UpgradeInfo( string hardware, int optionId, DateTime? expirationDate = null )
    {
      setHardware( hardware );
      setOptionId( optionId );
      setExpirationDate( expirationDate );
    }

    private string hardware;
    public string Hardware {
      get {
        return hardware;
      }
    }

    private void setHardware( string value )
    {
      hardware = value;
    }

    private int optionId;
    public int OptionId {
      get {
        return optionId;
      }
    }

    private void setOptionId( int value )
    {
      optionId = value;
    }

    private DateTime? expirationDate;
    public DateTime? ExpirationDate {
      get {
        return expirationDate;
      }
    }

    private void setExpirationDate( DateTime? value )
    {
      expirationDate = value;
    }

    public static UpgradeInfo FromEncrypted( string encrypted, SimpleAsymmetricKey publicKey )
    {
      UpgradeInfo info;

      try
      {
        string[] parts = encrypted.Split( '-' );

        // A date is expected only when one dash splits the string into two parts and the suffix
        // parses to WithExpirationDate; an unparsable suffix throws and ends in null.
        bool hasExpirationDate = parts.Length == 2 && (UpgradeType)Enum.Parse( typeof( UpgradeType ), parts[1] ) == UpgradeType.WithExpirationDate;

        string dencrypted = SimpleAsymmetric.EncryptDecryptAsPadded( parts[0], publicKey );

        DateTime? date = null;

        if ( hasExpirationDate )
        {
          // The date is cut from the end first, then the option id from what remains, in the
          // reverse of the order ToEncrypted appends them.
          date = ParseDateAsHexString( dencrypted.Substring( dencrypted.Length - DateAsHexStringLength ) );
          dencrypted = dencrypted.Substring( 0, dencrypted.Length - DateAsHexStringLength );
        }

        string hardware = dencrypted.Substring( 0, dencrypted.Length - OptionAsHexStringLength );
        int optionId = int.Parse( dencrypted.Substring( dencrypted.Length - OptionAsHexStringLength ), NumberStyles.HexNumber );

        info = new UpgradeInfo( hardware, optionId, date );
      }
      catch
      {
        // Any failure in splitting, decryption or parsing returns null instead of throwing.
        info = null;
      }

      return info;
    }

    public string ToEncrypted( SimpleAsymmetricKey privateKey )
    {
      // Writes uppercase hex padded to four digits, so option 26 gives 001A; ids above 0xFFFF give
      // more than four digits.
      string sOptionId = OptionId.ToString( "X" ).PadLeft( 4, '0' );

      string content = string.Format( "{0}-{1}", Hardware, sOptionId );

      UpgradeType type = UpgradeType.Standard;

      if ( ExpirationDate != null )
      {
        type |= UpgradeType.WithExpirationDate;
        content = string.Format( "{0}-{1}", content, DateAsHexString( ExpirationDate.Value ) );
      }

      string encrypted = SimpleAsymmetric.EncryptDecryptAsPadded( content, privateKey );

      // Standard is zero, so undated upgrades carry no suffix and dated ones end with -1.
      if ( type != 0 )
        encrypted = string.Format( "{0}-{1}", encrypted, (int)type );

      return encrypted;
    }

    // YYMMDD
    private string DateAsHexString( DateTime value )
    {
      // Builds the decimal number YYMMDD and writes it in hex. Numbers from 0x10000 to 0xFFFFF
      // give the five digits that ParseDateAsHexString requires.
      int result = ( ( value.Year - 2000 ) * 10000 ) + ( value.Month * 100 ) + value.Day;
      return result.ToString( "X" );
    }

    // YYMMDD
    private static DateTime ParseDateAsHexString( string value )
    {
      if ( value.Length != DateAsHexStringLength )
        throw new ArgumentException( "Invalid date format" );

      // Splits the decimal value back into year, month and day; new DateTime throws on an
      // impossible month or day, which FromEncrypted turns into null.
      int result = Convert.ToInt32( value, 16 );

      int year = result / 10000;
      result -= year * 10000;

      year = year + 2000;

      int month = result / 100;
      result -= month * 100;

      int day = result;

      return new DateTime( year, month, day );
    }

    [Flags]
    enum UpgradeType
    {
      Standard             = 0x0,
      WithExpirationDate   = 0x1
    }

    /// <summary>
    /// Valid only when Hardware matches a MAC address of this PC and the date is absent or later
    /// than now; any exception, such as from a null Hardware, counts as invalid.
    /// </summary>
    public bool IsValid {
      get {
        try
        {
          // MAC address does not match with this PC
          if ( !ThisPC.HasMACAddress( this.Hardware ) )
            return false;

          // there is no expiration date or expiration has not reached yet
          return ( this.ExpirationDate == null || this.ExpirationDate.Value > DateTime.Now );
        }
        catch ( Exception )
        {
          return false;
        }
      }
    }
  }
}
