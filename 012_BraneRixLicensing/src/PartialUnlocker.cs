/*
 * Reads a masked integer from a .dat file named by the assembly revision under the program data
 * folder, then unmasks it into a date. It returns sixty days past that date, and caches a found
 * result.
 */
using System;
using System.IO;
using BraneRix.ComponentModel;
using PathInfo = Lorvitor.ApplicationModel.PathInfo;
using System.Reflection;

namespace BraneRix.Licensing
{
  public class PartialUnlocker
  {
    public const string Guid = "27622E8E-D471-4D3C-A0EC-A8717955A347";

    public const int Mask = 85234560;

    private static DateTime? unlockedTill;

    public PartialUnlocker()
    {
    }

    internal static DateTime? GetExpirationDate()
    {
      // A null result is not cached, so each call reads the file again until a date is found.
      return unlockedTill ?? (unlockedTill = InternalGetUnlockedDate());
    }

    private static DateTime? InternalGetUnlockedDate()
    {
      try
      {
        string fileName = Path.Combine( PathInfo.ProgramDataPath, Guid, string.Format( "{0}.dat", Assembly.GetExecutingAssembly().GetName().Version.Revision ) );
        if ( File.Exists( fileName ) == false )
          return null;

        using ( StreamReader r = new StreamReader( fileName ) )
        {
          int value = Convert.ToInt32( r.ReadToEnd().Trim() );

          // After the XOR, the decimal digits hold the year above the last four digits, then two
          // digits for the month and two for the day.
          value = value ^ Mask;

          int year = value / 10 / 1000;
          value -= year * 10 * 1000;

          int month = value / 100;
          value -= month * 100;

          int day = value;

          return new DateTime( year, month, day ) + TimeSpan.FromDays( 60 );
        }
      }
      catch
      {
      }

      // Reached when the file is missing or when reading, parsing or date construction throws; the
      // exception is discarded.
      return null;
    }
  }
}
