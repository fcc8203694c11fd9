/*
 * Low-level readers that walk the shared buffer from readPos, each consuming its field's bytes and
 * advancing the cursor. Parse must therefore call them in exact file order. Strings are ASCII,
 * integers are four ASCII digits, and dates are raw four-byte values.
 */
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Text;

internal sealed partial class PatientRecordReader
{
    private const string MaleMarker = "GENDER_MARKER_MALE";
    private const string FemaleMarker = "GENDER_MARKER_FEMALE";

    /// <summary>
    /// Case-insensitive prefix match against the two markers; any other text, including empty,
    /// gives Unknown.
    /// </summary>
    private GenderType ParseGender(string value)
    {
        if (value.ToUpper().StartsWith(MaleMarker))
            return GenderType.Male;
        if (value.ToUpper().StartsWith(FemaleMarker))
            return GenderType.Female;
        return GenderType.Unknown;
    }

    private DateTime ParseDateTime()
    {
        var dateParts = GetBytes(12);
        var day = BitConverter.ToInt32(dateParts.Take(4).ToArray(), 0);
        var month = BitConverter.ToInt32(dateParts.Skip(4).Take(4).ToArray(), 0);
        var year = BitConverter.ToInt32(dateParts.Skip(8).Take(4).ToArray(), 0);

        // A zero part yields the default DateTime (1 January of year 1) instead of throwing, but
        // other out-of-range values such as month 13 still throw.
        if (day == 0 || month == 0 || year == 0)
            return new DateTime();

        return new DateTime(year, month, day);
    }

    private string GetString(int length)
    {
        char[] nulChars = { '\0' };
        var text = Encoding.ASCII.GetString(buffer.Skip(readPos).Take(length).ToArray());
        text = text.TrimEnd(nulChars);
        // The extra 1 skips one byte after every field, so GetString(11) consumes 12 bytes.
        readPos += (length + 1);
        return text;
    }

    private int GetInteger()
    {
        var length = 4;
        var digits = Encoding.ASCII.GetString(buffer.Skip(readPos).Take(length).ToArray());
        readPos += length;
        // Unparsable text, such as four NUL bytes, returns 0, and the cursor has already moved
        // past it either way.
        if (int.TryParse(digits, out var value))
        {
            return value;
        }
        else
        {
            return 0;
        }
    }

    private byte[] GetBytes(int length)
    {
        var bytes = buffer.Skip(readPos).Take(length).ToArray();
        readPos += length;
        return bytes;
    }
}
