/*
 * Builds and checks strings of hex tokens joined by '-', ending with a checksum token: the
 * upper-case hex sum of every digit's value. ToString writes that form, and ParseFrom reads it
 * back, returning null unless the last token matches the recomputed checksum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Lorvitor.ComponentModel
{
   public class HexNumberSeries
   {
      private const char Delimiter = '-';

      private readonly List<string> _series;

      public HexNumberSeries()
      {
         _series = new List<string>();
      }

      public static HexNumberSeries ParseFrom(string content)
      {
         try
         {
            var split = content.Trim().Split(Delimiter);

            // Returns null when there is no delimiter. Any exception, such as from null content or
            // a non-hex character reaching CheckSumSignature, also yields null.
            if (split.Length <= 1)
            {
               return null;
            }

            var returnValue = new HexNumberSeries();
            for (int i = 0; i < split.Length - 1; i++)
            {
               returnValue.Add(split[i]);
            }

            // The comparison is ordinal. "1A-2B-18" passes (1+10+2+11=24, hex 18), but a
            // lower-case letter in the checksum token fails.
            if (returnValue.CheckSumSignature != split[split.Length - 1])
            {
               return null;
            }

            return returnValue;
         }
         catch (Exception)
         {
            return null;
         }
      }

      public string this[int index]
      {
         get { return _series[index]; }
      }

      public override string ToString()
      {
         var returnValue = new StringBuilder();

         foreach (var digit in _series)
         {
            if (returnValue.Length > 0)
            {
               returnValue.Append(Delimiter);
            }

            returnValue.Append(digit);
         }

         returnValue.Append(Delimiter);
         returnValue.Append(CheckSumSignature);

         return returnValue.ToString();
      }

      public void Add(string hex)
      {
         _series.Add(hex);
      }

      public void Add(long number)
      {
         // Writes upper-case hex; a negative number gives its 16-digit two's-complement form.
         _series.Add(number.ToString("X", CultureInfo.InvariantCulture));
      }

      public string CheckSumSignature
      {
         get
         {
            var checkSum = 0;
            for (int i = 0; i < _series.Count; i++)
            {
               for (int j = 0; j < _series[i].Length; j++)
               {
                  checkSum += int.Parse(_series[i][j].ToString(CultureInfo.InvariantCulture), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
               }
            }

            // A zero sum gives an empty checksum token.
            if (checkSum != 0)
            {
               return checkSum.ToString("X", CultureInfo.InvariantCulture);
            }

            return string.Empty;
         }
      }
   }
}
