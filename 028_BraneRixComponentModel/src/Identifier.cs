/*
 * Generates and round-trips compact 8-byte identifiers. The public constructor takes the first 8
 * bytes of a fresh Guid, ToString renders them as four dash-separated groups of four hex digits
 * plus a 3-digit hex checksum, and ParseFrom checks and rebuilds that text form. Both directions
 * share _computeChecksum, so text parses only if its checksum suffix matches its bytes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace BraneRix.ComponentModel {

  public class Identifier {
    /// <summary>
    /// Null marks the Empty identifier; otherwise holds exactly 8 bytes.
    /// </summary>
    private byte[] _values;

    public Identifier() {
      Guid g = Guid.NewGuid();
      byte[] b = g.ToByteArray();
      _values = new byte[8];
      for (int i = 0; i < _values.Length; i++) _values[i] = b[i];
    }
    private Identifier(byte[] values) {
      _values = values;
    }
    public static Identifier Empty {
      get { return new Identifier(null); }
    }
    /// <summary>
    /// Returns null, not Empty, for null or empty input, a wrong group count or group length, bad
    /// hex, or a checksum mismatch; every exception is swallowed.
    /// </summary>
    public static Identifier ParseFrom(string input) {
      int i;
      Identifier id = null;
      try {
        if (!string.IsNullOrEmpty(input)) {
          string[] compo = Regex.Split(input, @"-");
          byte[] b = new byte[8];
          string str;
          bool good = compo.Length == 5;
          if (good) {
            for (i = 0; i < 4; i++) {
              good = compo[i].Length == 4;
              if (!good) break;
              for (int j = 0; j < 2; j++) {
                str = compo[i].Substring(2 * j, 2);
                b[2 * i + j] = Byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
              }
            }
            if (good) {
              try {
                if (compo[4].Length == 3) {
                  int check = Int32.Parse(compo[4], System.Globalization.NumberStyles.HexNumber);
                  if (_computeChecksum(b) == check)
                    id = new Identifier(b);
                }
              } catch (Exception) {
                // Absorb
              }
            }
          }
        }
      } catch (Exception) {
        // Absorb
      }
      return id;
    }
    public bool IsEmpty {
      get { return _values == null; }
    }
    public override string ToString() {
      if (_values == null) return string.Empty;
      int checksum = _computeChecksum(_values);
      StringBuilder s = new StringBuilder();
      for (int i = 0; i < _values.Length; i++) {
        // A dash goes before bytes 2, 4 and 6, so eight bytes become four groups of four hex
        // digits.
        if ((s.Length > 0) && ((i & 1) == 0)) s.Append('-');
        s.Append(_values[i].ToString("X").PadLeft(2, '0'));
      }
      s.Append(String.Format("-{0}", checksum.ToString("X").PadLeft(3, '0')));
      return s.ToString();
    }
    /// <summary>
    /// The checksum is 0x1000 minus the byte sum. Eight bytes sum to at most 2040, so results fall
    /// between 0x808 and 0x1000; a sum of 100 gives 3996, written F9C.
    /// </summary>
    private static int _computeChecksum(byte[] values) {
      int s = 0;
      foreach (byte b in values)
        s += (int)b;
      return _computeChecksum(s);
    }
    private static int _computeChecksum(int s) {
      return 0x1000 - s;
    }
  }
}
