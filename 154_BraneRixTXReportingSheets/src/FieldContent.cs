using System;
using System.Text;

using BraneRix.ComponentModel;

namespace BraneRix.TXReportingSheets
{
  /// <summary>
  /// Class to display in the ToolTip of a TXNET control 
  /// the Parameter description and Metadata information
  /// also allow to modify the contents of the tooltip
  /// </summary>
  public class FieldContent
  {
    private const string LorvitorField = "LorvitorField";
    /// <summary>
    /// Turns a null value into an empty string, while the string-based constructor passes null
    /// through.
    /// </summary>
    internal FieldContent(Lorvitor.ComponentModel.IParameter parameter, string value = null) : this(LorvitorField, parameter.Label, parameter.Description, parameter.Definition, value ?? string.Empty)
    {
    }

    internal FieldContent(string label, string description, string definition, string value = null)
      : this(LorvitorField, label, description, definition, value)
    {
    }

    private FieldContent(string type, string label, string description, string definition, string value)
    {
      Type = type;
      Label = label;
      Description = description;
      Definition = definition;
      Value = value;
    }
    public string Description { get; private set; }
    public string Type { get; private set; }
    public string Label { get; private set; }
    public string Definition { get; private set; }
    public string Value { get; set; }
    public string GetLabel(bool displayLabel, string defaultLabel)
    {
      // When labels are hidden, the caller's default is returned instead of Label.
      if (!displayLabel) return defaultLabel;
      return Label;
    }
    public string ToolTip
    {
      get
      {
        return string.Format("{0}\r\n{1}", Label, Description);
      }
    }
    /// <summary>
    /// Format is "Type-V1-label-desc-definition-value", with each part Base64 of its UTF-8 bytes.
    /// Base64 never contains '-', so the split on read stays aligned. Example: only Label "A" set
    /// gives "LorvitorField-V1-QQ==---".
    /// </summary>
    public override string ToString()
    {
      var text = string.Join("-", Type, "V1",
            EncodeTo64(Label),
            EncodeTo64(Description),
            EncodeTo64(Definition),
            EncodeTo64(Value)
            );
      return text;
    }
    /// <summary>
    /// Returns null for null input, too few parts or bad Base64. An unknown type gives a
    /// FieldContent with only the type set.
    /// </summary>
    internal static FieldContent FromEncodedString(string encoded)
    {
      try
      {
        var strings = encoded.Split(new[] { '-' });

        var type = strings[0];
        // V1 doesn't do anything here, it is just a marker for the current version format.
        if (type == LorvitorField)
        {
          // Index 1 is the version marker. Parts 2 and 3 must exist, and definition and value are
          // optional so shorter strings still read.
          _ = strings[1];
          var label = DecodeFrom64(strings[2]);
          var desc = DecodeFrom64(strings[3]);
          var definition = strings.Length > 4 ? DecodeFrom64(strings[4]) : string.Empty;
          var value = strings.Length > 5 ? DecodeFrom64(strings[5]) : string.Empty;

          return new FieldContent(type, label, desc, definition, value);
        }

        // We get here if the type is not the current format
        try
        {
          // The older format has no version segment, so its hex fields start at index 1.
          if (strings[0] == "4E6F784669656C64")
          {
            // This is the older version type
            var label = HexString.FromHexString(strings[1]);
            var desc = HexString.FromHexString(strings[2]);
            var definition = strings.Length > 3 ? HexString.FromHexString(strings[3]) : string.Empty;
            var value = strings.Length > 4 ? HexString.FromHexString(strings[4]) : string.Empty;

            return new FieldContent(LorvitorField, label, desc, definition, value);
          }
        }
        catch (Exception)
        {
          return null;
        }

        // An unknown type keeps its name with empty fields.
        return new FieldContent(type, "", "", "", "");
      }
      catch (Exception)
      {

        return null;
      }
    }
    /// <summary>
    /// Null and empty both encode to an empty part and decode back to an empty string, so null does
    /// not survive a round trip.
    /// </summary>
    public static string EncodeTo64(string toEncode)
    {
      if (string.IsNullOrEmpty(toEncode))
      {
        return string.Empty;
      }

      byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
      string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);

      return returnValue;
    }
    public static string DecodeFrom64(string encodedData)
    {
      if (string.IsNullOrEmpty(encodedData))
      {
        return string.Empty;
      }

      // Bad Base64 throws here, outside the try, and reaches the caller.
      byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
      string returnValue = string.Empty;
      try
      {
        returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
      }
      catch

      {
        returnValue = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
      }

      return returnValue;
    }
  }
}
