using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Text;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Content of a report field that can be encoded to and decoded from a string.
    /// </summary>
    /// <remarks>
    /// Representation: Type-V1-Base64(Label)-Base64(Description)-Base64(Definition)-Base64(Value)
    /// Type V1 reserved for validating the content format
    /// </remarks>
    public class FieldContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldContent"/> class using the specified parameter and value.
        /// </summary>
        /// <param name="parameter">A parameter.</param>
        /// <param name="value">An optional value. If none is given, an empty string will be used.</param>
        public FieldContent(IParameter parameter, string value = null) : this("LorvitorField", parameter.Label,
            parameter.Description, parameter.Definition, value ?? string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldContent"/> class using the specified information and an optional value.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="description">The description.</param>
        /// <param name="definition">The definition.</param>
        /// <param name="value">An optional value.</param>
        public FieldContent(string label, string description, string definition, string value = null) : this("LorvitorField",
            label, description, definition, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldContent"/> class per various values.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="label">The label.</param>
        /// <param name="description">The description.</param>
        /// <param name="definition">The definition.</param>
        /// <param name="value">The value.</param>
        private FieldContent(string type, string label, string description, string definition, string value)
        {
            Type = type;
            Label = label;
            Description = description;
            Definition = definition;
            Value = value;
        }

        /// <summary>
        /// Gets the field content's description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the field content's type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the field content's label.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// Gets the field content's definition.
        /// </summary>
        public string Definition { get; private set; }

        /// <summary>
        /// Gets or sets the field content's value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Returns an appropriate label to be used in various user controls, given the specified flag
        /// indicating whether to show or bypass the field's label. If <paramref name="displayLabel"/>
        /// is true, the field's <see cref="Label"/> is chosen, otherwise the <paramref name="defaultLabel"/> is used.
        /// </summary>
        /// <param name="displayLabel">Indicates whether or not to return the label.</param>
        /// <param name="defaultLabel">A default label used if <paramref name="displayLabel"/> is false.</param>
        public string GetLabel(bool displayLabel, string defaultLabel)
        {
            if (!displayLabel)
            {
                return defaultLabel;
            }
            return Label;
        }

        /// <summary>
        /// Gets the tool tip as a string combining its label and description
        /// </summary>
        public string ToolTip
        {
            get
            {
                // Bookmark fields show a fixed localised tooltip instead of their label.
                if (Type == "BKM")
                    return Lorvitor.CommonStrings.Strings.Bookmarks;
                return Label + "\r\n" + Description;
            }
        }

        /// <summary>
        /// Gets a string representation of the field content.
        /// </summary>
        public override string ToString()
        {
            // The fields are Base64-encoded so that any dash inside them cannot break the split on
            // '-'. An empty or null field becomes an empty segment.
            return string.Join("-", new[]
            {
                Type,
                "V1",
                EncodeTo64(Label),
                EncodeTo64(Description),
                EncodeTo64(Definition),
                EncodeTo64(Value)
            });
        }

        /// <summary>
        /// Instanciates a FieldContent object from an encoded string, such as a ToString() result.
        /// </summary>
        /// <param name="encoded">The encoded representation of a FieldContent object.</param>
        /// <returns>A new instance of FieldContent if the encoded string could be parsed, null otherwise.</returns>
        public static FieldContent FromEncodedString(string encoded)
        {
            // Any malformed input, including null or invalid Base64, returns null instead of
            // throwing.
            try
            {
                string[] split = encoded.Split(new char[] { '-' });
                string encodedType = split[0];
                if (encodedType == "LorvitorField")
                {
                    // The version segment is read but not checked.
                    string version = split[1]; // Note: Parsing this string is not mandatory as we WILL ONLY have a V1 representation.
                    string label = FieldContent.DecodeFrom64(split[2]);
                    string description = FieldContent.DecodeFrom64(split[3]);
                    // Definition and value may be missing in shorter strings. Missing parts become
                    // empty strings.
                    string definition = split.Length > 4 ? FieldContent.DecodeFrom64(split[4]) : string.Empty;
                    string value = split.Length > 5 ? FieldContent.DecodeFrom64(split[5]) : string.Empty;

                    return new FieldContent(encodedType, label, description, definition, value);
                }
                // An unknown type is kept with empty fields, so callers can still test Type, for
                // example "BKM".
                return new FieldContent(encodedType, "", "", "", "");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Encodes a given plain string in Base64.
        /// </summary>
        /// <param name="toEncode">The plain string to encode.</param>
        /// <returns>The result of the encoding, in Base64.</returns>
        public static string EncodeTo64(string toEncode)
        {
            // Null and empty input both encode to an empty string, so a null field reads back as
            // an empty string.
            if (string.IsNullOrEmpty(toEncode))
            {
                return string.Empty;
            }
            return System.Convert.ToBase64String(
                System.Text.Encoding.UTF8.GetBytes(toEncode));
        }

        /// <summary>
        /// Decodes a given Base64-encoded string.
        /// </summary>
        /// <param name="encodedData">The Base64-encoded data to decode, converted into plain text.</param>
        /// <returns>The plain text result of the decoding, or an empty string if <paramref name="encodedData"/> was empty.</returns>
        public static string DecodeFrom64(string encodedData)
        {
            if (string.IsNullOrEmpty(encodedData))
            {
                return string.Empty;
            }
            // Invalid Base64 throws here, before the fallback below.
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
