/*
 * Represents a unit such as volts together with a power-of-ten SI prefix, and turns free-text unit
 * strings into that pair. Parse looks prefixes up in static tables that the static constructor
 * fills once, then builds an instance. ScaleFactor, ScaleUnit and ToString derive the multiplier
 * and the display text from the stored exponent. ZoomOut is the only member that changes an
 * instance after it is built.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

// ReSharper disable once CheckNamespace

namespace Lorvitor.ComponentModel {
  public class SIUnit {
    /// <summary>
    /// Each value is the base-ten exponent of its prefix, so casting it to int gives the power that
    /// Scaling uses; for example kilo is 3 and milli is -3.
    /// </summary>
    public enum Scale {
      yocto = -24,
      zepto = -21,
      atto = -18,
      femto = -15,
      pico = -12,
      nano = -9,
      micro = -6,
      milli = -3,
      none = 0,
      kilo = 3,
      mega = 6,
      giga = 9,
      tera = 12,
      peta = 15,
      exa = 18,
      zetta = 21,
      yotta = 24
    }

    private Scale _scaleUnit;

    #region Parse method

    /// <summary>
    /// Maps prefix text, both symbols and spelled-out forms, to a scale; keys compare
    /// case-sensitively, so "m" is milli and "M" is mega.
    /// </summary>
    private static readonly SortedList<string, Scale> _scaleMapping = new SortedList<string, Scale>();
    /// <summary>
    /// Lower-cased single-word units whose prefix gets split off; any other single word keeps scale
    /// none and stays whole, so "kV" becomes unit "kV" with no prefix.
    /// </summary>
    private static readonly List<string> _commonUnits = new List<string>();

    static SIUnit() {
      _scaleMapping.Add("y", Scale.yocto);
      _scaleMapping.Add("z", Scale.zepto);
      _scaleMapping.Add("a", Scale.atto);
      _scaleMapping.Add("f", Scale.femto);
      _scaleMapping.Add("p", Scale.pico);
      _scaleMapping.Add("n", Scale.nano);
      _scaleMapping.Add("µ", Scale.micro);
      _scaleMapping.Add("u", Scale.micro);
      _scaleMapping.Add("mu", Scale.micro);
      _scaleMapping.Add("m", Scale.milli);
      _scaleMapping.Add("milli", Scale.milli);
      _scaleMapping.Add("k", Scale.kilo);
      _scaleMapping.Add("kilo", Scale.kilo);
      _scaleMapping.Add("M", Scale.mega);
      _scaleMapping.Add("Mega", Scale.mega);
      _scaleMapping.Add("G", Scale.giga);
      _scaleMapping.Add("Giga", Scale.giga);
      _scaleMapping.Add("T", Scale.tera);
      _scaleMapping.Add("Tera", Scale.tera);
      _scaleMapping.Add("P", Scale.peta);
      _scaleMapping.Add("E", Scale.exa);
      _scaleMapping.Add("Z", Scale.zetta);
      _scaleMapping.Add("Y", Scale.yotta);

      _commonUnits.Add("mv");
      _commonUnits.Add("uv");
      _commonUnits.Add("µv");
      _commonUnits.Add("muv");
      _commonUnits.Add("volt");
    }

    /// <summary>
    /// Null or blank input gives scale none with an empty unit. With several words, the first word
    /// must exactly equal a table key: "k Ohm" gives kilo and "Ohm", while "kiloish Ohm" stays none
    /// and keeps the whole trimmed text as its unit.
    /// </summary>
    public static SIUnit Parse(string unit) {
      if (unit == null) {
        unit = string.Empty;
      }

      var scaleUnit = Scale.none;


      unit = unit.Trim();
      var parts = unit.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
      var rest = unit;

      if (parts.Length == 1) {
        // Membership is tested on the lower-cased word, but the prefix match below is
        // case-sensitive, so "MV" passes this test and then matches "M", which gives mega with
        // unit "V".
        if (_commonUnits.Contains(unit.ToLower())) {
          // Keys are tried longest first and the first prefix match wins. For "mV" only "m"
          // matches, so the result is milli with unit "V"; for "muV" the key "mu" wins over "m".
          foreach (var pair in _scaleMapping.OrderByDescending(p => p.Key.Length)) {
            var prefix = pair.Key;
            if (parts[0].StartsWith(prefix)) {
              scaleUnit = pair.Value;
              rest = parts[0].Substring(prefix.Length);
              break;
            }
          }
        }
      }
      else if (parts.Length > 1) {
        /* if there are spaces, assume that first part must be scale! */
        scaleUnit = Scale.none;
        if (_scaleMapping.Keys.Contains(parts[0])) {
          scaleUnit = _scaleMapping[parts[0]];
        }

        if (scaleUnit == Scale.none) {
          rest = unit; /* no suitable scale unit, use all! */
        }
        else {
          // Skips the first word plus one separating space, so "Mega Volt" leaves "Volt".
          rest = unit.Substring(parts[0].Length + 1);
        }
      }
      else {
        rest = string.Empty;
      }

      return new SIUnit(scaleUnit, rest);
    }

    #endregion

    public SIUnit(Scale scale) : this(scale, "") {
    }

    public SIUnit(Scale scale, string unit) {
      _scaleUnit = scale;
      Unit = unit;
    }

    public double ScaleFactor {
      get { return Scaling(_scaleUnit); }
    }

    public string Unit { get; }

    public string ScaleUnit {
      get { return Prefix(_scaleUnit); }
    }

    /// <summary>
    /// Raises ten to the exponent: kilo gives 1000, pico gives 1e-12 and none gives 1.
    /// </summary>
    public static double Scaling(Scale scale) {
      return Math.Pow(10, (int) scale);
    }

    /// <summary>
    /// Steps the exponent up by 3, for example from milli to none. Past yotta the value 27 has no
    /// enum name, so Prefix returns an empty string while ScaleFactor gives 1e27.
    /// </summary>
    public void ZoomOut() {
      _scaleUnit = _scaleUnit + 3;
    }

    public static string Prefix(Scale scale) {
      /* returns the prefix and empty string if scale equals Scale.none */
      switch (scale) {
        case Scale.yocto:
          return "y";
        case Scale.zepto:
          return "z";
        case Scale.atto:
          return "a";
        case Scale.femto:
          return "f";
        case Scale.pico:
          return "p";
        case Scale.nano:
          return "n";
        case Scale.micro:
          return "\u00b5";
        case Scale.milli:
          return "m";
        case Scale.kilo:
          return "k";
        case Scale.mega:
          return "M";
        case Scale.giga:
          return "G";
        case Scale.tera:
          return "T";
        case Scale.peta:
          return "P";
        case Scale.exa:
          return "E";
        case Scale.zetta:
          return "Z";
        case Scale.yotta:
          return "Y";
        default:
          return string.Empty;
      }
    }

    public override string ToString() {
      return UnitWithScale;
    }

    /// <summary>
    /// Joins prefix and unit with no space, so "m V" parsed and printed comes back as "mV".
    /// </summary>
    public string UnitWithScale {
      get { return ScaleUnit + Unit; }
    }
  }
}
